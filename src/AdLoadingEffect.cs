/*
 * Spins a loading image in 30-degree steps about every 0.05 seconds of unscaled time, so it keeps
 * turning while timeScale pauses the game.
 */
using UnityEngine;

public class AdLoadingEffect : MonoBehaviour
{
    public GameObject loadingImage;

    private float rotateTimer;

    private float angle = 30f;

    public AdLoadingEffect()
    {
    }

    private void Update()
    {
        this.rotateTimer -= Time.unscaledDeltaTime;
        if (this.rotateTimer < 0f)
        {
            this.rotateTimer = 0.05f;
            this.loadingImage.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.loadingImage.gameObject.transform.eulerAngles.z + this.angle);
        }
    }
}
