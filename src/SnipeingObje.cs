/*
 * A target area on the table for the sniping drill. SnipeingSet must be called first: it stores
 * the controller that Update reads, sizes the target from per-level X and Z tables and places it
 * at a random spot. The collider is enabled once a shot is flagged while the ball's noHit is true,
 * and disabled when the shot flag clears. A ball or bound mark entering it plays a sound, asks the
 * checker for the next target, destroys this one and clears the shot flag.
 */
using System;
using UnityEngine;

public class SnipeingObje : MonoBehaviour
{
    public TrainingCheck check;

    public BallMove ball;
    private bool collision = false;
    private bool ballHit = false;

    [SerializeField]
    float[] levelSizex;

    [SerializeField]
    float[] levelSizez;

    /// <summary>
    /// Assigned only by SnipeingSet, which has to run before the first Update reads it.
    /// </summary>
    GameControllerBase gameControllerBase;

    // Update is called once per frame
    void Update()
    {

        // Without a ball, ballHit stays false, so the collider is never enabled.
        if(ball == null)
        {
            ballHit = false;
        }
        else
        {
            ballHit = ball.noHit;
        }
        bool shot = gameControllerBase.PlayerShot;

        if (!collision && shot && ballHit)
        {
            collision = true;
            GetComponent<Collider>().enabled = true;
        }
        else if (collision && !shot)
        {
            collision = false;
            GetComponent<Collider>().enabled = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Ball" || other.tag == "BoundMark")
        {
            // Destroy takes effect at the end of the frame, so the collider is turned off first to
            // stop further trigger calls from this target.
            GetComponent<Collider>().enabled = false;
            SoundManager.PlaySe(SoundName.Se.SE_AreaBound.ToString());
            check.NextSnipeingObjeSet();
            Destroy(gameObject);
            gameControllerBase.PlayerShot = false;

        }
    }

    public void SnipeingSet(GameControllerBase gameControllerBase)
    {
        this.gameControllerBase = gameControllerBase;

        float nowTableSizeX = 0.7f;
        float nowTableSizeZ = 0.65f;

        // A smaller target widens the spawn range. For example, levelSizex 0.3 gives sizeX (0.7 -
        // 0.3) / 2 = 0.2, so X ranges from -0.56 to 0.56.
        float sizeX = (nowTableSizeX - levelSizex[TrainingGameController.trainingLevel]) / 2f;
        float sizeZ = (nowTableSizeZ - levelSizez[TrainingGameController.trainingLevel]) / 2f;

        float nextPositionX = UnityEngine.Random.Range(-0.36f - sizeX, 0.36f + sizeX);
        // Likewise, levelSizez 0.25 gives sizeZ 0.2, so Z ranges from 0.5 to 1.2.
        float nextPositionZ = UnityEngine.Random.Range(0.7f - sizeZ, 1f + sizeZ);

        transform.localScale = new Vector3(levelSizex[TrainingGameController.trainingLevel], 1, levelSizez[TrainingGameController.trainingLevel]);
        // The height is fixed at 0.78, and only X and Z are random.
        transform.position = new Vector3(nextPositionX, 0.78f, nextPositionZ);
    }


}
