/*
 * Plays the configured SE when the object is clicked through the EventSystem; with _once set, only
 * the first click plays it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TapSeCall : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private SoundName.Se _se;

    [SerializeField]
    private bool _reset;

    [SerializeField]
    private bool _once;

    private bool called;

    private void OnValidate()
    {
        if (_reset)
        {
            _reset = false;
            _once = false;
            // The enum's ToString then yields the number itself, so PlaySe looks for a clip with
            // that name.
            _se = (SoundName.Se)int.MinValue;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_once && called)
        {
            return;
        }
        SoundManager.PlaySe(_se.ToString());
        called = true;
    }
}
