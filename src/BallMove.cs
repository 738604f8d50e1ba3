/*
 * Moves the ball with its own step in FixedUpdate instead of Rigidbody physics. Each step clears
 * the Rigidbody's velocity, adds gravity and the spin forces the rackets set, and moves the
 * transform, while contacts still arrive through OnCollisionEnter. A point passes through hold at
 * ServePosition, a toss after a double tap, and flight after Hit. Bound and NetHit change the
 * velocity on contact, BoundJudge and Dead decide the point, and RallyEndSet passes it to
 * whichever game controller Awake found; StartSet puts everything back for the next serve.
 */
using UnityEngine;

/// <summary>
/// The ball. It waits at the server's spot, flies by its own steps under gravity with the spin the
/// rackets give it, bounces on the table (the table halves, tiles and net are the scene's
/// colliders; a net tagged "Net"), shows the BoundMark where it lands and judges each rally.
/// </summary>
public class BallMove : BallBase
{
    public float grabity = -9.81f;                              // 重力（RigidBodyChengeが切り替える）
    [SerializeField] private float gravityScale = 0.5f;         // ラケットの打つ力に合わせた重力の倍率
    [SerializeField] private float bound = 0.55f;               // 台での跳ね返り
    [SerializeField] private float netBound = 0.2f;             // ネットや台の上の物での跳ね返り
    [SerializeField] private float downForceScale = 4.5f;       // downForceの効き（1ステップ毎。スマッシュの前進回転で台に収まる強さ）
    [SerializeField] private float cutForceScale = 2f;          // cutForceの効き（1ステップ毎）
    [SerializeField] private float curveScale = 20f;            // curvePowerの効き（1ステップ毎）
    [SerializeField] private float boundCutScale = 3f;          // BoundCutPowerの効き（バウンド時）
    [SerializeField] private float irregularBound = 1f;         // 坂での不規則なバウンドの横の力
    [SerializeField] private float tossPower = 2.5f;            // トスの高さ
    [SerializeField] private float doubleTapTime = 0.3f;        // ダブルタップとみなす間隔
    [SerializeField] private float deadHeight = 0.05f;          // 床に落ちたとみなす高さ
    [SerializeField] private float maxFlightTime = 6f;          // これ以上決まらないラリーは終わり
    [SerializeField] private Judge judge;
    [SerializeField] private BoundMark boundMark;

    private GameControllerBase gameController;
    private PlayGameController playGameController;
    private OffLineGameController offLineGameController;
    private TrainingGameController trainingGameController;
    private EnemyRacket enemy;
    private Rigidbody rigidBody;
    private Collider ballCollider;
    private TrailRenderer trail;

    private Vector3 velocity = Vector3.zero;
    private Vector3 rotateSpeed = Vector3.zero;
    private bool hold = true;           // サーブ待ち
    private bool toss;                  // トスを上げている
    private bool hitterIsPlayer1;
    private bool serveShot;             // このボールはサーブ
    private bool serveBound;            // サーブが自分の側でバウンドした
    private int receiveBound;           // 相手側でのバウンド数
    private bool netTouch;
    private bool firstBound;            // 打たれてからバウンドした
    private float flightTime;
    private float tapTime;
    private int colliderReset;          // 当たり判定を入れ直すまでのステップ数

    /// <summary>
    /// A positive magnitude: -(-9.81) × 0.5 = 4.905, which FixedUpdate subtracts from velocity.y
    /// per second.
    /// </summary>
    public float Gravity { get => -grabity * gravityScale; }

    /// <summary>
    /// Turns a per-step downForce into a per-second acceleration: at a 0.02 s step, a force of 0.1
    /// gives 0.1 × 4.5 / 0.02 = 22.5.
    /// </summary>
    public float DownForceAcceleration(float force)
    {
        return force * downForceScale / Time.fixedDeltaTime;
    }

    private void Awake()
    {
        // The match scene builds the ball without a Rigidbody, so one is added here. Its gravity
        // is off because FixedUpdate applies its own.
        rigidBody = GetComponent<Rigidbody>();
        if (rigidBody == null)
        {
            rigidBody = gameObject.AddComponent<Rigidbody>();
        }
        rigidBody.useGravity = false;
        ballCollider = GetComponent<Collider>();
        trail = GetComponent<TrailRenderer>();
        // These are looked up only once, so the controller and the enemy racket must already exist
        // when the ball wakes.
        gameController = FindObjectOfType<GameControllerBase>();
        playGameController = gameController as PlayGameController;
        offLineGameController = gameController as OffLineGameController;
        trainingGameController = gameController as TrainingGameController;
        enemy = FindObjectOfType<EnemyRacket>();
    }

    private void Start()
    {
        StartSet();
    }

    private void Update()
    {
        if (hold && !toss)
        {
            // A waiting ball is pinned to the serve spot every frame, so it follows the CPU
            // racket's x.
            transform.position = ServePosition();
            TossCheck();
        }
        if (play)
        {
            // The spin is only visual: rotateSpeed is in degrees per 1/60 s, scaled by deltaTime ×
            // 60 so it turns at the same rate at any frame rate.
            transform.Rotate(rotateSpeed * Time.deltaTime * 60f);
        }
    }

    private void FixedUpdate()
    {
        // After BoundJudge sets this to 2 with the collider off, the next step counts down to 1
        // and keeps it off, and the one after counts down to 0 and turns it back on.
        if (colliderReset > 0)
        {
            colliderReset--;
            ballCollider.enabled = colliderReset == 0;
        }
        // The Rigidbody's own velocity is cleared every step, so contacts never move the ball; the
        // transform is its only position.
        rigidBody.velocity = Vector3.zero;
        if (hold && !toss)
        {
            return;
        }

        // Gravity is scaled by the step but downForce is applied per step: at 0.02 s, Gravity
        // 4.905 takes 0.0981 off velocity.y and a downForce of 0.01 takes another 0.045.
        velocity.y += -Gravity * Time.fixedDeltaTime - downForce * downForceScale;
        if (!firstBound)
        {
            velocity.z += cutForce * cutForceScale;
        }
        velocity.x += curvePower * curveScale;
        Vector3 from = transform.position;
        Vector3 to = from + velocity * Time.fixedDeltaTime;
        transform.position = to;

        if (toss)
        {
            // 打たれずに落ちてきたトスは手元に戻す
            if (velocity.y < 0f && to.y <= ServeHeight)
            {
                // Falling back to ServeHeight ends the toss. Because hold is still true, Update
                // pins the ball again.
                toss = false;
                serveThrow = false;
                velocity = Vector3.zero;
            }
            return;
        }

        // flightTime counts only during flight and Hit resets it, so a rally with no decision ends
        // after maxFlightTime.
        flightTime += Time.fixedDeltaTime;
        if (rallyEnd)
        {
            // After the point, the ball keeps falling until it rests at y = BallRadius.
            if (to.y < BallRadius)
            {
                transform.position = new Vector3(to.x, BallRadius, to.z);
                velocity = Vector3.zero;
            }
            return;
        }

        // ネットのコライダーを通り抜けた場合もネットに当てる
        if (!netTouch && from.z * to.z <= 0f && from.z != to.z && to.y > TableHeight && to.y < NetHeight + BallRadius && Mathf.Abs(to.x) < NetHalfWidth)
        {
            // from.z × to.z <= 0 with different z values means this step crossed or reached z 0;
            // for example, moving from 0.05 to -0.03 gives a negative product.
            NetHit();
            if (velocity.z * from.z > 0f)
            {
                // When NetHit has turned the ball back toward its own side, it is put two radii
                // back on that side.
                transform.position = new Vector3(to.x, to.y, Mathf.Sign(from.z) * BallRadius * 2f);
            }
        }

        // 練習で相手が返さないボールは、相手側で正しくバウンドして台の端を越えたら決まり
        bool letGo = receiveBound > 0 && hitterIsPlayer1 && Mathf.Abs(to.z) > TableHalfLength && trainingGameController != null && trainingGameController.menu != TrainingGameController.TrainingMenu.Rally;
        // A ball beyond |z| 6 or |x| 4, lower than deadHeight, or flying longer than maxFlightTime
        // is dead, and Dead decides whose point it is.
        if (letGo || to.y < deadHeight || Mathf.Abs(to.z) > 6f || Mathf.Abs(to.x) > 4f || flightTime > maxFlightTime)
        {
            Dead();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // hold stays true through the toss, so a held or tossed ball ignores contacts.
        if (hold)
        {
            return;
        }
        // This includes NetWide's clear net, which is also tagged Net.
        if (collision.gameObject.CompareTag("Net"))
        {
            if (!netTouch && !rallyEnd)
            {
                NetHit();
            }
            return;
        }

        Vector3 position = transform.position;
        if (position.y < TableHeight - 0.1f)
        {
            // 台の側面や床
            if (!rallyEnd)
            {
                Dead();
            }
            return;
        }
        // Higher than a ball resting on the top plus 0.06 means something standing on the table,
        // which sends the ball back in z, damped by netBound.
        if (position.y > TableHeight + BallRadius + 0.06f)
        {
            // 台の上に立つ物
            velocity.z = -velocity.z * netBound;
            return;
        }
        // A rising ball is already leaving the surface, so its contact is not counted as a bounce.
        if (velocity.y > 0f)
        {
            return;
        }
        Bound(collision.gameObject);
    }

    public override void Hit(Vector3 power)
    {
        // The point's first hit marks the serve as taken, and the match controller is told.
        if (gameController != null && !gameController.Serve)
        {
            gameController.Serve = true;
            if (playGameController != null)
            {
                playGameController.ServeHit();
            }
        }
        // Power toward +z is a shot at the enemy's half, so its hitter is player 1. The CPU's
        // servePower (0, -3, -3) on the first hit gives hitterIsPlayer1 false and serveShot true.
        hitterIsPlayer1 = power.z > 0f;
        hitIsPlayer1 = hitterIsPlayer1;
        serveShot = rallyCount == 0 && power.y < 0f;
        // プレイヤーのカーブは打った後で決まる（CPUのカーブは打つ前に決まっている）
        if (hitterIsPlayer1 || enemy == null)
        {
            curvePower = 0f;
        }
        // Counted after serveShot is set, so the first hit reads 0.
        rallyCount++;
        BoundCutPower = Vector3.zero;
        velocity = power;
        hold = false;
        toss = false;
        play = true;
        noHit = true;
        serveBound = false;
        receiveBound = 0;
        netTouch = false;
        firstBound = false;
        flightTime = 0f;
    }

    public override void TrailSet(bool on, float value, int kind)
    {
        if (trail != null)
        {
            trail.enabled = on;
        }
    }

    public override void StartSet()
    {
        rallyEnd = false;
        noHit = false;
        play = false;
        hold = true;
        toss = false;
        rallyCount = 0;
        curvePower = 0f;
        downForce = 0f;
        cutForce = 0f;
        smashCheck = false;
        serveThrow = false;
        doubleTap = 0;
        BoundCutPower = Vector3.zero;
        velocity = Vector3.zero;
        rotateSpeed = Vector3.zero;
        TrailSet(false, 0f, 1);
        // 練習では相手は毎回狙って打ち出す (a ball put back starts a new serve)
        if (trainingGameController != null)
        {
            trainingGameController.Serve = true;
            trainingGameController.ballServe = false;
        }
        else if (gameController != null)
        {
            // Outside training, Serve false lets the next Hit count as the point's serve.
            gameController.Serve = false;
        }
        colliderReset = 0;
        if (ballCollider != null)
        {
            ballCollider.enabled = true;
        }
        transform.position = ServePosition();
    }

    public override void RotateChenge(Vector3 spin)
    {
        rotateSpeed = spin;
    }

    private bool ServerIsPlayer1()
    {
        if (playGameController != null)
        {
            return playGameController.ServerIsPlayer;
        }
        if (offLineGameController != null)
        {
            return offLineGameController.ServerIsPlayer;
        }
        // Without a match or offline controller, the serving side comes from
        // TutorialCheck.ServeTutorial.
        return TutorialCheck.ServeTutorial;
    }

    /// <summary>
    /// Player 1 serves from a fixed spot; the CPU's ball stays in front of its racket, which walks
    /// into it.
    /// </summary>
    private Vector3 ServePosition()
    {
        if (ServerIsPlayer1())
        {
            return new Vector3(0f, ServeHeight, -ServePositionZ);
        }
        float x = 0f;
        // With the offline controller, the CPU side serves from x 0.
        if (enemy != null && offLineGameController == null)
        {
            x = enemy.transform.position.x;
        }
        return new Vector3(x, ServeHeight, ServePositionZ);
    }

    /// <summary>
    /// A double tap while the player may serve tosses the ball up.
    /// </summary>
    private void TossCheck()
    {
        // Nothing happens while paused, during the serve interval, or without a new press this
        // frame.
        if (gameController == null || gameController.Pause || gameController.serveInterval || !Input.GetMouseButtonDown(0))
        {
            return;
        }
        // The offline controller lets either side toss; otherwise only player 1's serve can be
        // tossed.
        if (offLineGameController == null && !ServerIsPlayer1())
        {
            return;
        }
        // Presses within doubleTapTime count up, and any later press starts again at 1. For
        // example, presses at 1.00 s and 1.25 s make 2 and toss the ball up at tossPower.
        doubleTap = Time.time - tapTime <= doubleTapTime ? doubleTap + 1 : 1;
        tapTime = Time.time;
        if (doubleTap >= 2)
        {
            doubleTap = 0;
            toss = true;
            serveThrow = true;
            velocity = new Vector3(0f, tossPower, 0f);
        }
    }

    private void NetHit()
    {
        netTouch = true;
        // A ball whose centre is within one radius of the top catches the tape and goes on with
        // its z halved. Lower down it rebounds, so (0, -1, 6) becomes (0, -0.5, -1.2).
        if (transform.position.y >= NetHeight - BallRadius)
        {
            // 白帯に当たって越える
            velocity = new Vector3(velocity.x, Mathf.Abs(velocity.y) * 0.5f, velocity.z * 0.5f);
            return;
        }
        velocity = new Vector3(velocity.x * 0.5f, velocity.y * 0.5f, -velocity.z * netBound);
    }

    private void Bound(GameObject table)
    {
        Vector3 position = transform.position;
        // The ball is snapped 0.001 above resting height so it can't sink into the top. The
        // rebound keeps 55%: falling at 4, it leaves at 2.2.
        position.y = TableHeight + BallRadius + 0.001f;
        transform.position = position;
        velocity.y = -velocity.y * bound;
        if (!firstBound)
        {
            firstBound = true;
            // Only the first bounce after a hit adds BoundCutPower, three times over.
            velocity += BoundCutPower * boundCutScale;
        }
        if (table.GetComponent<SlopeGimmick>() != null)
        {
            // Any collider with SlopeGimmick adds a random sideways push of up to ±1.
            velocity.x += Random.Range(-irregularBound, irregularBound);
        }
        if (boundMark != null)
        {
            boundMark.MarkSet(new Vector3(position.x, TableHeight, position.z));
        }
        if (!rallyEnd)
        {
            BoundJudge(position.z < 0f);
        }
    }

    /// <summary>
    /// A serve bounces first on the server's half, every ball then on the receiver's half, once.
    /// </summary>
    private void BoundJudge(bool player1Side)
    {
        // The checks run in order. A bounce after a good one is the hitter's point, and a serve's
        // first bounce must land on the server's half or the receiver scores. A later bounce on
        // the hitter's half is the receiver's point, and a serve that touched the net and landed
        // right is a let with no point. Anything else is a good ball.
        bool hitterSide = player1Side == hitterIsPlayer1;
        if (receiveBound > 0)
        {
            RallyEndSet(hitterIsPlayer1, Judge.BallJugle.TwoBounds);
            return;
        }
        if (serveShot && !serveBound)
        {
            if (hitterSide)
            {
                serveBound = true;
            }
            else
            {
                RallyEndSet(!hitterIsPlayer1, Judge.BallJugle.ZeroBounce);
            }
            return;
        }
        if (hitterSide)
        {
            RallyEndSet(!hitterIsPlayer1, netTouch ? Judge.BallJugle.Net : Judge.BallJugle.Out);
            return;
        }
        if (serveShot && netTouch)
        {
            RallyEndSet(hitterIsPlayer1, Judge.BallJugle.Let, true);
            return;
        }
        // A good ball, which the receiver may now hit.
        receiveBound = 1;
        noHit = false;
        // 相手のラケットに入ったままでも打てるように当たり判定を入れ直す
        if (ballCollider != null)
        {
            // 1ステップ外してから戻すと、重なっている相手にもう一度入ったことになる
            ballCollider.enabled = false;
            colliderReset = 2;
        }
    }

    /// <summary>
    /// The ball reached the floor or left the play: the receiver missed a good ball, or the hitter's
    /// ball never landed on the other half.
    /// </summary>
    private void Dead()
    {
        // Once the ball has bounced well on the receiver's half, any dead ball is the hitter's
        // point.
        if (receiveBound > 0)
        {
            RallyEndSet(hitterIsPlayer1, Judge.BallJugle.TwoBounds);
            return;
        }
        // (z < 0) != hitterIsPlayer1 is true when the ball ended on the far side from the hitter.
        // The receiver scores, and the call is shown as Net only if the net was touched and the
        // ball stayed on the hitter's side.
        bool crossed = transform.position.z < 0f != hitterIsPlayer1;
        RallyEndSet(!hitterIsPlayer1, netTouch && !crossed ? Judge.BallJugle.Net : Judge.BallJugle.Out);
    }

    private void RallyEndSet(bool player1Point, Judge.BallJugle judgeKind, bool let = false)
    {
        // In training no point is scored and BallServeSet sets up the next ball. In a match the
        // scorer is stored unless it is a let, and RallyEnd gets the judge banner as a callback.
        rallyEnd = true;
        noHit = true;
        if (trainingGameController != null)
        {
            trainingGameController.ballServe = false;
            trainingGameController.serveInterval = true;
            trainingGameController.StartCoroutine(trainingGameController.BallServeSet());
        }
        else if (playGameController != null)
        {
            if (!let)
            {
                playGameController.pointIsPlayer = player1Point;
            }
            playGameController.StartCoroutine(playGameController.RallyEnd(let, () => JudgeShow(judgeKind)));
        }
        else if (offLineGameController != null)
        {
            if (!let)
            {
                offLineGameController.pointIsPlayer = player1Point;
            }
            offLineGameController.StartCoroutine(offLineGameController.RallyEnd(let, () => JudgeShow(judgeKind)));
        }
    }

    private void JudgeShow(Judge.BallJugle judgeKind)
    {
        if (judge == null)
        {
            return;
        }
        judge.JudgeAnim(judgeKind);
    }
}
