/*
 * Runs the tutorial demo in the training scene. Awake turns the demo, its UI and the blur off
 * unless the selected menu is Tutorial. OnEnable uses TutorialNumber to pick the demo racket
 * animation, camera position and button text. It then hides the pause button, starts a serve one
 * frame later and fades the blur in. Disable resets the player racket and runs BlurOff, which
 * fades the blur out, swaps to the play UI, sets the controller's Pause, resets the ball and
 * deactivates this object. NextDemoPlay replays the demo step for the current tutorial number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemoController : MonoBehaviour
{

    [SerializeField]
    PlayerRacket playerRacket;

    [SerializeField]
    DemoPlayerRacket demoPlayerRacket;

    [SerializeField]
    Blur cameraBlur;

    [SerializeField]
    GameObject demoCamera;

    [SerializeField]
    TrainingGameController trainingGameController;

    [SerializeField]
    BallMove ball;

    [SerializeField]
    DemoPlayText demoPlayText;

    [SerializeField]
    GameObject demoUis;

    [SerializeField]
    GameObject playDemoUis;

    [SerializeField]
    GameObject nonPlayDemoUis;

    [SerializeField]
    Animator playerAnimator;

    [SerializeField]
    GameObject pauseButton;

    [SerializeField]
    Text nextTutorialText;

    private void Awake()
    {
        if(TrainingSelectManager.menu != TrainingGameController.TrainingMenu.Tutorial)
        {
            // Deactivating here in Awake stops OnEnable from running for non-tutorial menus.
            gameObject.SetActive(false);
            demoUis.SetActive(false);
            demoPlayText.gameObject.SetActive(false);
            cameraBlur.enabled = false;
        }
        // The menu is copied for every menu, not only Tutorial.
        trainingGameController.menu = TrainingSelectManager.menu;
    }

    private void OnEnable()
    {

        //チュートリアルによって、Animatorをセット
        switch (TrainingGameController.TutorialNumber)
        {
            case 0:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_6";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));//つぎ
                demoPlayerRacket.StartSet();
                break;
            case 1:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_1";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 2:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_7";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));//Next
                break;
            case 3:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_2";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 4:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_5";
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 5:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_3";
                // Steps 5 and 6 move the demo camera; other steps leave it where it was.
                demoCamera.transform.localPosition = new Vector3(0, 2, -2.5f);
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("139"));
                break;
            case 6:
                demoPlayerRacket.SetAnimatorName = "DemoRacket_4";
                demoCamera.transform.localPosition = new Vector3(0, 1.6f, -2.3f);
                NextTutorialTextWrite(nextTutorialText, Localization.GetText("145"));//つづける
                TutorialCheck.ServeTutorial = true;
                break;
        }

        // A tutorial opened from the select dialog always shows the "continue" text, overriding
        // the step's own text.
        if(TutorialCheck.OnceTutorial)
        {
            NextTutorialTextWrite(nextTutorialText, Localization.GetText("145"));//つづける
        }



        pauseButton.SetActive(false);
        StartCoroutine(DemoStart());
        trainingGameController.DemoCheck();

        trainingGameController.Pause = false;
        playerAnimator.enabled = true;
        playDemoUis.SetActive(true);
        nonPlayDemoUis.SetActive(false);
        gameObject.SetActive(true);
        demoUis.SetActive(true);
        demoPlayText.gameObject.SetActive(true);
        demoPlayText.DemoTextCheck(TrainingGameController.TutorialNumber);
        StartCoroutine(BlurOn());
    }

    IEnumerator BlurOn()
    {
        // The blur rises from 1 by 0.5 every 0.03 s and stops at 4, which takes 6 steps, about
        // 0.18 s.
        cameraBlur._iteration = 1f;
        cameraBlur.enabled = true;
        while (cameraBlur._iteration < 4f)
        {
            yield return new WaitForSeconds(0.03f);
            cameraBlur._iteration += 0.5f;
        }
    }

    public IEnumerator BlurOff()
    {
        // From 4, stepping down by 0.5 reaches 0 after 8 steps. The value is forced to 0
        // afterwards in case it overshoots.
        while (cameraBlur._iteration > 0f)
        {
            yield return new WaitForSeconds(0.03f);
            cameraBlur._iteration -= 0.5f;
        }
        cameraBlur.enabled = false;
        cameraBlur._iteration = 0f;
        demoPlayText.gameObject.SetActive(false);
        playerAnimator.enabled = false;
        playDemoUis.SetActive(false);
        nonPlayDemoUis.SetActive(true);
        trainingGameController.Pause = true;

        // The ball is reset only if it is active in the scene.
        if (ball.gameObject.activeSelf)
        {
            ball.StartSet();
        }

        gameObject.SetActive(false);

        // The pause button comes back only in stage games.
        if (GameControllerBase.StageGame)
        {
            pauseButton.SetActive(true);
        }
    }

    public void Disable()
    { 
        // Both the transform and the stored NowRacketPosition return to the start position.
        playerRacket.transform.position = playerRacket.startRacketPosition;
        playerRacket.NowRacketPosition = playerRacket.startRacketPosition;
        StartCoroutine(BlurOff());
    }

    void NextTutorialTextWrite(Text text, string message)
    {
        // A missing Text reference is skipped, so steps work without a next button label.
        if (text == null) { return; }
        text.text = message;
    }

    IEnumerator DemoStart()
    {
        // Waits one frame, so the serve begins after OnEnable has finished.
        yield return null;
        if (ball.gameObject.activeSelf)
        {
            StartCoroutine(trainingGameController.BallServeSet());
        }
    }
    public void NextDemoPlay()
    {
        // The animator is off while DemoCheck runs and the caption is rewritten, then turned back
        // on. serveInterval is cleared last.
        playerAnimator.enabled = false;
        trainingGameController.DemoCheck();
        demoPlayText.DemoTextCheck(TrainingGameController.TutorialNumber);
        playerAnimator.enabled = true;
        trainingGameController.serveInterval = false;

    }
}
