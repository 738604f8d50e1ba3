using UnityEngine;

/// <summary>
/// A horizontal list shown one page at a time. A swipe or the arrow buttons turn the page and the
/// content slides to it.
/// </summary>
public class PageController : MonoBehaviour
{
    [SerializeField]
    private RectTransform content;

    [SerializeField]
    private int pageCount = 4;

    [SerializeField]
    private float pageWidth = 1080f;

    /// <summary>
    /// A drag shorter than this (pixels) is a tap, not a swipe.
    /// </summary>
    [SerializeField]
    private float swipeDistance = 100f;

    [SerializeField]
    private float moveSpeed = 10f;

    private int page;
    private float pressX;

    /// <summary>
    /// The page shown, from 0.
    /// </summary>
    public int GetPage
    {
        get { return page; }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressX = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            float drag = Input.mousePosition.x - pressX;
            if (drag <= -swipeDistance)
            {
                NextPage();
            }
            else if (drag >= swipeDistance)
            {
                BackPage();
            }
        }

        Vector2 position = content.anchoredPosition;
        position.x = Mathf.Lerp(position.x, -page * pageWidth, Mathf.Clamp01(Time.deltaTime * moveSpeed));
        content.anchoredPosition = position;
    }

    public void NextPage()
    {
        PageSet(page + 1);
    }

    public void BackPage()
    {
        PageSet(page - 1);
    }

    public void PageSet(int number)
    {
        page = Mathf.Clamp(number, 0, pageCount - 1);
    }
}
