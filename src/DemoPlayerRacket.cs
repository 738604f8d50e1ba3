/*
 * Drives a demo player racket in the training scene: Start seeds its positions and power, spin,
 * stamina and control ranks from the first racket model entry before base setup, Update tracks
 * last and current position before recomputing rotation, power and curve, and FixedUpdate hits the
 * ball whenever the base collision check passes.
 */
using UnityEngine;

public class DemoPlayerRacket : PlayerRacket
{
    [SerializeField]
    private TrainingGameController trainingGameController;

    [SerializeField]
    private Animator playerAnimator;

    [SerializeField]
    private string animatorName = "DemoRacket_1";

    public string SetAnimatorName
    {
        set { animatorName = value; }
    }

    protected override void Start ()
    {
        racketPosition = this.transform.position;
        // Seeded from startRacketPosition shifted 0.1 on z, not from the current position, so the
        // first frame already has a nonzero movement.
        oldPosition = startRacketPosition + new Vector3(0.0f, 0.0f, 0.1f);
        gameControllerBase = trainingGameController;

        powerRank = RacketData.racketModlData[0].power;
        spinRank = RacketData.racketModlData[0].spin;
        staminaRank = RacketData.racketModlData[0].stamina;
        controlRank = RacketData.racketModlData[0].control;

        playerRacketNumber = SaveData.PlayerSelectRacket;

        base.Start();
    }

    // Update is called once per frame
    protected override void Update ()
    {
        // Copying before overwriting keeps oldPosition one frame behind racketPosition when
        // base.Update and the calculations read them.
        oldPosition = racketPosition;
        racketPosition = transform.position;
        base.Update();
        RacketRotation(transform.localPosition);
        PowerCalculation();
        CurveCalculation();
    }

    // 当たり判定の関数
    protected void FixedUpdate()
    {
        if (BallCollisionCheck())
        {
            Hit();
        }
    }

    // 打ち返す処理関数
    private void Hit()
    {
        // A ball flagged noHit is left alone, so no shot is made.
        if (ball.noHit)
        {
            return;
        }

        // Serve is true except during the serve tutorial.
        bool serve = true;

        if (TutorialCheck.ServeTutorial)
        {
            serve = false;
        }

        // Tutorial 2 forces addPower.z to 1.6 just before the shot is computed.
        if (TrainingGameController.TutorialNumber == 2)
        {
            addPower.z = 1.6f;
        }
        PlayerRacketHit(serve);
    }

    public override void StartSet()
    {
        // Turning the object off and on runs its disable and enable callbacks before the animator
        // trigger fires.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        playerAnimator.SetTrigger(animatorName);
        base.StartSet();
    }
}
