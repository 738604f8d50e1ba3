/*
 * Counts rally shots. Each time the controller's PlayerShot flag turns from false to true, it
 * calls RallyCount once. countCheck remembers the flag, so a shot that stays true over many frames
 * counts only once.
 */
using UnityEngine;

public class RallyCheck : MonoBehaviour
{

     bool countCheck;

    [SerializeField]
    TrainingCheck check;

    [SerializeField]
    GameControllerBase gameControllerBase;
    
    public int maxCount;

    private void Update()
    {
        bool shot = gameControllerBase.PlayerShot;

        if (!countCheck && shot)
        {
            countCheck = true;
            check.RallyCount();
        }
        else if (countCheck && !shot)
        {
            countCheck = false;
        }

    }
}
