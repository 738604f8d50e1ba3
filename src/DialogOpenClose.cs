/*
 * Plays the open and close animations for a dialog that has child objects "Frame" and "Back
 * Filter", then deactivates the dialog once the close has had time to run. Each enable resets the
 * flags, finds both children and adds an Animator where one is missing. It then loads the
 * animation assets from Resources and assigns the open controllers, so activating the object plays
 * the open. Close and Tap both go through End, which swaps in the close controllers and starts a
 * countdown. Update runs the countdown down before calling SetActive(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogOpenClose : MonoBehaviour
{
    GameObject frame = null;
    GameObject backFilter = null;
    Animator frameAnim = null;
    Animator backFilterAnim = null;

    Animator dialogFrameOpenAnim = null;
    Animator dialogFrameCloseAnim = null;
    Animator dialogFilterOpenAnim = null;
    Animator dialogFilterCloseAnim = null;

    /// <summary>
    /// True while the close countdown in Update is running.
    /// </summary>
    private bool closeFlg = false;  
    /// <summary>
    /// Set by End so that repeated taps or Close calls during closing do not restart the close. It
    /// is cleared on each enable.
    /// </summary>
    private bool tapedFlg = false;
    /// <summary>
    /// When true, both animators run at 1.5 speed and the close countdown is shortened to match.
    /// </summary>
    [SerializeField]
    private bool fast = false;

    /// <summary>
    /// Seconds left before the dialog hides. End sets it to its real value.
    /// </summary>
    float closeTimer = 1.0F;

    private void OnEnable()
    {
        tapedFlg = false;
        closeFlg = false;
        frame = this.gameObject.transform.Find("Frame").gameObject;
        frameAnim = frame.GetComponent<Animator>();
        if (frameAnim == null)
        {
            frameAnim = frame.AddComponent<Animator>();
        }

        backFilter = this.gameObject.transform.Find("Back Filter").gameObject;
        backFilterAnim = backFilter.GetComponent<Animator>();
        if (backFilterAnim == null)
        {
            backFilterAnim = backFilter.AddComponent<Animator>();
        }

        string dialogFrameOpenAnimPath = "Animation/DialogFrameOpenAnimation";
        // Only the runtimeAnimatorController of each loaded Animator is used; it is copied onto
        // the child animators.
        dialogFrameOpenAnim = Resources.Load<Animator>(dialogFrameOpenAnimPath);
        string dialogFilterOpenAnimPath = "Animation/DialogFilterOpenAnimation";
        dialogFilterOpenAnim = Resources.Load<Animator>(dialogFilterOpenAnimPath);
        string dialogFrameCloseAnimPath = "Animation/DialogFrameCloseAnimation";
        dialogFrameCloseAnim = Resources.Load<Animator>(dialogFrameCloseAnimPath);
        string dialogFilterCloseAnimPath = "Animation/DialogFilterCloseAnimation";
        dialogFilterCloseAnim = Resources.Load<Animator>(dialogFilterCloseAnimPath);

        frameAnim.runtimeAnimatorController = dialogFrameOpenAnim.runtimeAnimatorController;
        backFilterAnim.runtimeAnimatorController = dialogFilterOpenAnim.runtimeAnimatorController;

        if (fast)
        {
            frameAnim.speed = 1.5f;
            backFilterAnim.speed = 1.5f;
        }
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        End();
    }

    public void Tap()
    {
        End();
    }

    void End()
    {
        // Makes End take effect once per enable.
        if(tapedFlg) return;

        frameAnim.runtimeAnimatorController = null;
        frameAnim.runtimeAnimatorController = dialogFrameCloseAnim.runtimeAnimatorController;
        frameAnim.gameObject.SetActive(true);
        backFilterAnim.runtimeAnimatorController = null;
        backFilterAnim.runtimeAnimatorController = dialogFilterCloseAnim.runtimeAnimatorController;
        backFilterAnim.gameObject.SetActive(true);

        closeFlg = true;
        closeTimer = 0.5f;
        if (fast)
        {
            // For example, 0.5 / 1.5 gives about 0.333 seconds, matching the faster animators.
            closeTimer = closeTimer / 1.5f;
        }
        tapedFlg = true;
    }

    private void Update()
    {
        if (closeFlg)
        {
            // When the frame delta is zero, a fixed 0.015 is subtracted per frame so the dialog
            // still closes. At that rate 0.5 takes 34 frames to drop below zero.
            if (Time.deltaTime == 0f)
            {
                closeTimer -= 0.015f;
            }
            else
            {
	            closeTimer -= Time.deltaTime;
            }
	        

            // Strictly below zero, so a timer that lands exactly on 0 waits one more frame.
            if (closeTimer < 0f)
            {
                this.gameObject.SetActive(false);
                closeFlg = false;
            }
        }
    }
}
