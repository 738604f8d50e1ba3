/*
 * Debug screen for previewing a sprite plane: a dropdown picks its sprite, a slider scales it, and
 * a button returns to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneDebug : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer plane;

    [SerializeField]
    private Sprite[] planesprite;

    [SerializeField]
    private Slider slider;

    [SerializeField]
    private Text text;

    public PlaneDebug()
    {
    }

    public void PlaneChenge(Dropdown dropdown)
    {
        // The dropdown index is used directly as the sprite array index, so the option order must
        // match planesprite.
        this.plane.sprite = this.planesprite[dropdown.value];
    }

    public void PlaneSizeChenge(Slider slider)
    {
        this.plane.transform.localScale = new Vector3(slider.value, slider.value, 0.1f);
        this.text.text = slider.value.ToString();
    }

    private void Start()
    {
        this.text.text = this.slider.value.ToString();
    }

    private void Update()
    {
    }

    public void Title()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }
}
