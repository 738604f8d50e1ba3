/*
 * Lets the player adjust the racket grip offset with two sliders, previewing it on an image and
 * writing it to SaveData only when SaveModelPos is called. A slider value v maps to posX = v / 100
 * and posY = 0.09 + v * 0.011, so v 10 gives 0.1 and 0.2. Start applies the inverse so the sliders
 * show the saved offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacketModelPosSet : MonoBehaviour
{
    [SerializeField] private Transform racketImage;
    [SerializeField] private Slider posXSlider;
    [SerializeField] private Slider posYSlider;
    private float posX;
    private float posY;

    // Start is called before the first frame update
    void Start()
    {
        posX = SaveData.RacketGripPosX;
        posY = SaveData.RacketGripPosY;
        posXSlider.value = posX / 0.1f * 10;
        posYSlider.value = (posY - 0.09f) / 0.11f * 10;
    }

    public void RacketGripPosXSet(Slider slider)
    {
        float value = slider.value / 10;
        posX = value * 0.1f;
        racketImage.localPosition = new Vector2(value * 22.5f, racketImage.localPosition.y);
    }

    public void RacketGripPosYSet(Slider slider)
    {
        float value = slider.value / 10;
        posY = 0.09f + value * 0.11f;
        racketImage.localPosition = new Vector2(racketImage.localPosition.x, value * 45);
    }

    public void SaveModelPos()
    {
        SaveData.RacketGripPosX = posX;
        SaveData.RacketGripPosY = posY;
    }

    public void SetDefault()
    {
        // Resets the preview to X 0 and Y 0.09; nothing is stored until SaveModelPos runs.
        posXSlider.value = 0f;
        posYSlider.value = 0f;
        RacketGripPosXSet(posXSlider);
        RacketGripPosYSet(posYSlider);
    }
}
