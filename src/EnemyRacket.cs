/*
 * Runs the computer opponent's racket. Start and Initialize choose an AI parameter set, place the
 * racket and let AISet copy speeds, ranks and the racket model. Update moves it by game phase:
 * during the player's serve it tracks half the ball's x; on its own serve it slides toward
 * serveHitPosX for 0.5 s, then steps along z; in a rally RallyMove lerps toward the target that
 * MoveCheck computed from the player's shot. A ball entering the trigger calls EnemyRacketHit,
 * which asks EnemyAI for a shot, adds slide, curve and a miss roll, hits the ball and starts the
 * swing that ModelRotation plays in three phases. LateUpdate then reports the ball's direction to
 * the player racket and camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyRacket : RacketBase
{
    [SerializeField]
    [Header("----------EnemyRacket----------")]
    private PlayGameController gameController;

    //ゲームコンストローラーベース
    protected GameControllerBase gameControllerBase;

    [SerializeField]
    private BoundMark boundMark;

    //ラケットの角度
    private float zAngle;

    //AIのスクリプト
    public EnemyAI aI;

    // 使用するAIスクリプトの番号
    [SerializeField]
    private int aiNumber;

    // AIの番号を固定するかどうか
    public static bool aiNumberSet;

    [SpaceAttribute(10)]
    //プレイヤーのラケット
    [SerializeField]
    private PlayerRacket player;

    //AIの狙っている場所
    protected GameObject aimObje;

    //画面揺らすスクリプト
    [SerializeField]
    private CameraMove mainCamera;

    //逆サイドに打ったらtrue
    private bool moveBack = false;

    //不規則なバウンドで飛んで来たらtrue
    private bool irregularBound;

    //ボールを打たない時間
    private float intervalWaitTime;

    //モデルの子
    private GameObject modelChild;

    //ラケットの開始アニメ
    private bool hitRotationBefore;

    //ラケットを振る動き
    private bool hitRotation;

    //ラケットの終了アニメ
    private bool hitRotationAfter;

    //開始時の角度
    private float startAngle;

    //モデルの子の開始角度
    private float childStartAngle;

    //終了時の角度
    private float endAngle;

    //モデルの子の終了時角度
    private float childEndAngle;

    //回転時間
    private float angleTime;

    //ラケットの向きの曲線調整
    [SerializeField]
    private AnimationCurve curveMoveAnim;

    //AIのレベル
    private int level;

    //カーブが来る確率
    private int curvePercent;

    //移動時間
    private float moveTime;

    //打ち捨てる範囲
    private float distanceGiveUp;

    //打ち捨てる移動したらtrue
    private bool moveGive;

    //カーブ移動したらtrue
    private bool curveMove;

    //移動を開始したかどうか
    private bool moveStartCheck;

    /// <summary>
    /// X position the racket slides to before serving; StartSet fills it from aI.ServeMovePosX.
    /// </summary>
    private float serveHitPosX = 0.0f;

    //練習モードの打ち返しのみの機能
    protected bool trainingEnemy = false;

    //ラリー中の練習
    protected bool rallyTraining = false;

    [Header("Debag用")]
    //AIの変更
    [SerializeField]
    private Dropdown aiNumberDropDown;

    [SerializeField]
    private Text aiStyleText;
    /// <summary>
    /// Dropdown selection kept static, so it outlives this instance.
    /// </summary>
    private static int aiNumberCheck;

    // ボールの方向の情報
    public EnemyAI.EnemyStyle enemyStyle = EnemyAI.EnemyStyle.CenterAim;

    //サーブ時ヒット力
    [SerializeField]
    private Vector3 servePower = Vector3.zero;

    //打ち合い時ヒット力
    [SerializeField]
    protected Vector3 hitPower = new Vector3(0, 3, -3);

    //ラケットの回転速度（伏角）
    private float rotationSpeed = 1.0f;

    //ラケットの揺れの強さ
    private float shakeWidth = 40.0f;

    /// <summary>
    /// Model local position captured in Start; the return phase of the swing goes back to its x and
    /// z.
    /// </summary>
    private Vector3 modelDefaultPos = Vector3.zero;

    private Vector3 shakeStartPos = Vector3.zero;

    private Vector3 shakeEndPos = Vector3.zero;

    [Space(20)]
    public int powerMathf = 100;
    public int smashMathf = 500;
    public int fastAddMathf = 100;
    /// <summary>
    /// True when the last shot has no curve; LateUpdate hands its inverse to the camera and
    /// HitRotationSet adds no sideways offset.
    /// </summary>
    private bool nonCurve = true;

    //移動開始位置X
    private Vector3 moveFromPos = Vector3.zero;

    //移動先位置X
    private Vector3 moveToPos = Vector3.zero;

    //移動速度（倍率）
    public float moveSpeed = 1.0f;
    /// <summary>
    /// AISet sets this to moveSpeed * level / 2: moveSpeed 1 gives 0.5 at level 1 and 2 at level 4,
    /// and 0 at level 0 because 2/0 is infinite.
    /// </summary>
    private float moveSpeedhalf = 0.5f;

    [SerializeField]
    private float speedMathf = 0.7f;
    /// <summary>
    /// Reset to 1 by MoveCheck; RallyMove lowers it by 0.1 each frame the ball is at or below 0.7
    /// high.
    /// </summary>
    private float moveSpeedChenge = 1.0f;

    /// <summary>
    /// Last curve target, only drawn by OnDrawGizmos.
    /// </summary>
    private Vector3 checkpos = Vector3.zero;

    //カーブ考慮の移動開始位置
    private Vector3 curveFromPos = Vector3.zero;

    //カーブ考慮の移動終了位置
    private Vector3 curveToPos = Vector3.zero;

    //AIの番号
    public int AINumber
    {
        // Setting only stores the number; parameters reload only when AISet is called with it, as
        // Initialize and AIChenge do.
        get{ return aiNumber; }
        set
        {
            aiNumber = value;
        }
    }

    public bool IrregularBound
    {
        get { return irregularBound; }
        set { irregularBound = value; }
    }

    private void Awake()
    {
        // The EnemyAI must sit on the same GameObject; Initialize and AISet use it right away.
        aI = GetComponent<EnemyAI>();
    }

    //打ち合い開始
    protected override void Start ()
    {
        // With trainingEnemy set, gameControllerBase and aimObje are not assigned here.
        if (!trainingEnemy)
        {
            gameControllerBase = gameController;
            aimObje = player.gameObject;
        }

        //開始処理
        Initialize();
        // Read after Initialize, because AISet builds the racket model inside RacketModel.
        modelDefaultPos = RacketModel.transform.localPosition;
    }

    protected void Initialize()
    {
        // Once aiNumberSet is true, every new instance takes the static setNumber instead of its
        // inspector value.
        if (aiNumberSet)
        {
            aiNumber = setNumber;
            aiNumberCheck = aiNumber;
        }

        this.transform.position = startRacketPosition;

        if (GameControllerBase.IsDebug)
        {
            // In debug, the first run records the inspector AI number in the statics so later
            // instances reuse it.
            if (!GameControllerBase.firstChenge)
            {
                aiNumberCheck = aiNumber;
                setNumber = aiNumber;
                aiNumberSet = true;
            }

            if (aiNumberDropDown != null)
            {
                // Adds one option per AI parameter set, labelled level and aim.
                for (int i = 0; i < aI.AIParaCount; i++)
                {
                    //リストに各Levelの名前を設定
                    aiNumberDropDown.options.Add(new Dropdown.OptionData() { text = EnemyAI.LevelText(i) + ":" + EnemyAI.AimText(i) });
                }

                aiNumberDropDown.value = aiNumberCheck;
                aiNumberDropDown.captionText.text = aiNumberDropDown.options[aiNumberCheck].text;
            }
        }
        // Starting ballHitPos at the racket gives LateUpdate and the gizmos a defined origin.
        ballHitPos = this.transform.position;
        AISet(aiNumber);

        // Base setup runs only after AISet has loaded ranks and model.
        base.Start();
    }

    // Update is called once per frame
    private void Update ()
    {
        //ポーズ中
        if (gameControllerBase.Pause || GameControllerBase.gameEnd)
        {
            return;
        }

        //サーブ時リセット中
        if (gameControllerBase.serveInterval)
        {
            // Held at the start position for as long as the serve reset lasts.
            this.transform.position = startRacketPosition;
            return;
        }

        //ボールが打たれた時のデフォルトの位置
        if (gameController != null)
        {
            // Serve false is the serve phase: the rally branch of EnemyRacketHit runs only while
            // it is true.
            if (!gameController.Serve)
            {
                if (gameController.ServerIsPlayer)
                {
                    ServeReturnMove();
                }
                else
                {
                    // intervalWaitTime is cleared in StartSet, so for the first 0.5 s the racket
                    // slides toward serveHitPosX, then ServeMove takes over.
                    intervalWaitTime += Time.deltaTime;

                    if (intervalWaitTime >= 0.5f)
                    {
                        ServeMove();                        
                    }
                    else
                    {
                        ServeHitMove();
                    }
                }
            }
        }


        //打ち合い中にボールが打たれた時の動き
        if (gameController != null)
        {
            // Chasing happens only mid-rally after the player's shot, and not after MoveCheck
            // chose to give up.
            if (gameController.Serve && !ball.rallyEnd && gameController.PlayerShot && !moveGive)
            {
                RallyMove();
            }
        }
        //モデルの回転処理
        ModelRotation();
    }

    private void LateUpdate()
    {
        // Armed by EnemyRacketHit; the report waits until the ball has left ballHitPos, tested by
        // the sum of the offset's components being nonzero.
        if (ballHitCheck)
        {
            ballPosCheck = ball.transform.position - ballHitPos;

            if (ballPosCheck.x + ballPosCheck.y + ballPosCheck.z != 0.0f)
            {
                // Passes the player racket the direction and origin of the enemy's shot.
                player.AIMoveCheck(ballPosCheck, ballHitPos);

                ballHitCheck = false;

                // Angle from the origin to the shot power, for the camera.
                float agnle = GetAgnle(Vector3.zero, resultPower);
                if (mainCamera != null)
                {
                    mainCamera.MoveCheck(ballPosCheck, ballHitPos, resultPower, agnle, !nonCurve);
                }

                ballHitCheck = false;
            }
        }
    }

    //ボールが打たれた時のデフォルトの位置に移動
    protected void ServeMove()
    {
        //zに移動し続ける
        float addAxisZ = this.transform.position.z - 0.1f;

        //移動
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, addAxisZ);
    }

    protected void ServeHitMove()
    {
        // Step of 0.01 * moveSpeed / 0.5 per frame: moveSpeed 1 moves 0.02 per frame.
        this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(serveHitPosX, this.transform.position.y, this.transform.position.z), 0.01f * (moveSpeed / 0.5f));
    }

    protected void ServeReturnMove()
    {
        // Aims at half the ball's x: a ball at x 0.6 sends the racket toward 0.3.
        float posX = ball.transform.position.x;
        this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(posX / 2.0f, this.transform.position.y, this.transform.position.z), 0.01f * (moveSpeed / 0.5f));
    }

    //ラリー中の移動
    protected void RallyMove()
    {
        // Set only by MoveCheck when it decides to chase, and cleared on each hit and in StartSet.
        if (!moveStartCheck)
            return;

        float speedCheck = moveSpeed;

        // A target more than 1 further in z halves the speed and sets moveBack, which later raises
        // the miss chance.
        if (moveFromPos.z + 1.0f < moveToPos.z)
        {
            speedCheck = moveSpeedhalf;
            moveBack = true;
        }

        if (ball.transform.position.y <= 0.7f)
        {
            // Ten low frames bring this factor to 0, which freezes the chase.
            moveSpeedChenge -= 0.1f;
            moveSpeedChenge = Mathf.Clamp(moveSpeedChenge, 0.0f, 1.0f);
        }

        // moveTime is the lerp fraction: moveSpeed 1, speedMathf 0.7 and factor 1 at 60 fps add
        // about 0.0117 per frame, reaching 1 after about 86 frames.
        moveTime += Time.deltaTime * speedCheck * speedMathf * moveSpeedChenge;

        // curveFromPos is the ball position stored at the end of the last call, so addPos is the
        // ball's movement over one frame.
        if (ball.curvePower != 0.0f)
        {
            Vector3 move = Vector3.zero;
            //ボールが移動した場所座標
            curveToPos = ball.transform.position;

            //移動終了座標-移動開始位置
            Vector3 addPos = curveToPos - curveFromPos;

            if (addPos.x + addPos.y + addPos.z != 0.0f)
            {
                curveMove = true;

                float curveMoveCalc = moveTime;

                //プレイヤーのラケットの位置からボールの位置の高さを引いたものを移動方向で割る
                float inCourse = (this.transform.position.z - ball.transform.position.z) / addPos.z;
                // Number of one-frame ball steps until the ball reaches the racket's z, clamped to
                // 0..10: racket z 2.0, ball z 1.5 and step z 0.1 give 5, so a step x of 0.02 moves
                // the projected x by 0.1.
                inCourse = Mathf.Clamp(inCourse, 0.0f, 10.0f);

                //移動開始X位置＋移動X増加値＊調整した値
                float moveFromPosX = curveFromPos.x + addPos.x * inCourse;
                Vector3 moveVec = new Vector3(moveFromPosX, 0.0f, transform.position.z);

                float calc = 0.0f;

                //方向先の距離割り出し
                calc = (moveFromPos.x - moveToPos.x) / (moveFromPos.x - moveFromPosX);

                //移動先位置（ポジション，高さ，移動先Z位置）
                move = new Vector3(moveVec.x, transform.position.y, moveToPos.z);

                //絶対値にして符号をとる
                calc = Mathf.Abs(calc);

                //デバグ用移動先位置格納
                checkpos = move;

                //3マス以上離れてているとカーブを掛ける
                if (Mathf.Abs(moveFromPos.x - moveToPos.x) > 0.3f)
                {
                    //移動量を置き換える
                    curveMoveCalc *= calc;
                }

                // Height stays at defaultRacketPosition.y; Lerp clamps the scaled fraction at 1.
                this.transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, move.x, curveMoveCalc), defaultRacketPosition.y, Mathf.Lerp(moveFromPos.z, move.z, curveMoveCalc));
            }
        }

        //カーブ移動が終わったらチェンジ
        if (!curveMove)
            this.transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, moveToPos.x, moveTime), defaultRacketPosition.y, Mathf.Lerp(moveFromPos.z, moveToPos.z, moveTime));

        //カーブ移動のために現在の位置から座標を保存
        curveFromPos = ball.transform.position;
    }

    //モデルの回転処理
    protected void ModelRotation()
    {
        //回転判定を取る
        RacketRotation(transform.localPosition);

        // Phases in order: hitRotationBefore is the wind-up set by MoveCheck, hitRotation the
        // swing set by HitRotationSet, hitRotationAfter the return to rest.
        if (hitRotationBefore || hitRotation|| hitRotationAfter)
        {
            // At 2.5 * rotationSpeed per second a phase lasts 0.4 s; Speed shots (2.5) take 0.16 s
            // and drop shots (0.5) 0.8 s.
            if (hitRotationBefore)
                angleTime += Time.deltaTime * 2.5f * rotationSpeed;
            else if (hitRotation)
            {
                angleTime += Time.deltaTime * 2.5f * rotationSpeed;//インスペクター上で加えたアニメーション曲線適用
                // The curve shapes only the sideways x; z moves linearly with angleTime.
                float evaluate = curveMoveAnim.Evaluate(angleTime);
                RacketModel.transform.localPosition = new Vector3(Mathf.Lerp(shakeStartPos.x, shakeEndPos.x, evaluate), RacketModel.transform.localPosition.y, Mathf.Lerp(shakeStartPos.z, shakeEndPos.z, angleTime));
            }
            else if (hitRotationAfter)
            {
                // The return phase always lasts 0.2 s.
                angleTime += Time.deltaTime * 5.0f;
                RacketModel.transform.localPosition = Vector3.Lerp(shakeStartPos, shakeEndPos, angleTime);
            }

            // Model keeps its current z roll; the child uses zAngle, 180 for pen-type rackets.
            RacketModel.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(startAngle, 0.0f, RacketModel.transform.eulerAngles.z)),
                                             Quaternion.Euler(new Vector3(endAngle, 0.0f, RacketModel.transform.eulerAngles.z)), angleTime);
            modelChild.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(childStartAngle, 0.0f, zAngle)),
                                                 Quaternion.Euler(new Vector3(childEndAngle, 0.0f, zAngle)), angleTime);

            // Lerp clamps, so overshooting 1 only ends the phase.
            if (angleTime > 1.0f)
            {
                //判定が終わったら
                if (hitRotationBefore)
                {
                    // The wind-up snaps the model to local x and z 0 and sets start equal to end,
                    // so it holds that pose until HitRotationSet starts the swing.
                    hitRotationBefore = false;
                    RacketModel.transform.localPosition = new Vector3(0,RacketModel.transform.localPosition.y,0);
                    shakeStartPos = RacketModel.transform.localPosition;
                    shakeEndPos = RacketModel.transform.localPosition;
                    RacketModel.transform.localRotation = Quaternion.Euler(new Vector3(endAngle, 0.0f, RacketModel.transform.eulerAngles.z));
                    startAngle = RacketModel.transform.eulerAngles.x;
                    endAngle = RacketModel.transform.eulerAngles.x;
                    modelChild.transform.localRotation = Quaternion.Euler(new Vector3(childEndAngle, 0.0f, zAngle));
                    childStartAngle = modelChild.transform.eulerAngles.x;
                    childEndAngle = modelChild.transform.eulerAngles.x;
                }
                else if (hitRotation)
                {
                    // After the swing, return to angle 0 and modelDefaultPos, and rotationSpeed
                    // goes back to 1.
                    hitRotation = false;
                    hitRotationAfter = true;
                    startAngle = RacketModel.transform.eulerAngles.x;
                    childStartAngle = modelChild.transform.eulerAngles.x;
                    endAngle = 0.0f;
                    childEndAngle = 0.0f;
                    shakeStartPos = RacketModel.transform.localPosition;
                    shakeEndPos = new Vector3(modelDefaultPos.x, RacketModel.transform.localPosition.y, modelDefaultPos.z);
                    rotationSpeed = 1.0f;
                }
                else
                    hitRotationAfter = false;

                // Each phase starts from 0.
                angleTime = 0.0f;
            }
        }
    }

    //当たり判定
    private void OnTriggerEnter(Collider other)
    {
        // A training enemy never returns the ball through this trigger.
        if (trainingEnemy)
            return;

        if (other.tag == "Ball")
        {
            gameControllerBase.PlayerShot = false;
            EnemyRacketHit();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ball")
        {
            // Fires on exit even for a training enemy.
            other.GetComponent<BallMove>().RotateChenge(new Vector3(0.0f, 0.0f, -0.5f));
        }
    }
    
    public void AISet(int number)
    {
        // EnemyNumber must be set before AIInstance, which fills aI.para from it.
        aI.EnemyNumber = number;
        aI.AIInstance();

        moveSpeed = aI.para.moveSpeed;
        curvePercent = aI.para.curvePercent;

        // Training mode turns curve shots off.
        if (GameControllerBase.Training)
            curvePercent = 0;

        distanceGiveUp = aI.para.distanceGiveUp;
        level = aI.para.level;
        staminaRank = aI.para.stamina;
        powerRank = aI.para.power;
        spinRank = aI.para.spin;
        controlRank = aI.para.control;

        if (GameControllerBase.LevelSelectGame)
        {
            // Difficulty 0 weakens the AI, 2 strengthens it, and 1 or any other value leaves it as
            // is: moveSpeed 1.0 becomes 0.8 or 1.2.
            switch (LevelSelectManager.GetDifficulty)
            {
                case 0:
                    moveSpeed *= 0.8f;
                    staminaRank += -3;
                    powerRank += -5;
                    spinRank *= 0.8f;
                    controlRank += -3;
                    distanceGiveUp += -0.5f;
                    break;
                case 1:
                    break;
                case 2:
                    moveSpeed *= 1.2f;
                    staminaRank += 5;
                    powerRank += 10;
                    spinRank *= 1.2f;
                    controlRank += 3;
                    distanceGiveUp += 0.5f;
                    break;
            }
        }

        // Uses the moveSpeed already scaled by difficulty.
        moveSpeedhalf = moveSpeed / (2.0f / (level * 1.0f));

        int materialType = RacketData.racketModlData[aI.para.materialNumber].racketModelNumber;
        // RacketModelSet hands back the model's child through modelChild, which every rotation
        // step uses.
        RacketModelManager.Instance.RacketModelSet(materialType,aI.para.materialNumber, RacketModel,out modelChild);

        // Pen-type models get zAngle 180, which flips the child and the sign of its swing angle.
        if (RacketData.PenRacketCheck(materialType))
        {
            isRacketPen = true;
            zAngle = 180.0f;
        }
    }

    public void EnemyRacketHit()
    {
        // Balls flagged noHit and ended games get no return and use no stamina.
        if (ball.noHit || GameControllerBase.gameEnd)
        {
            return;
        }

        //学習
        if (operationMonitor != null)
        {
            operationMonitor.SpinCheck();
            operationMonitor.CrossCheck(ball.transform.position.x);
            operationMonitor.NonAce();
        }

        // ボールを打ったのはプレイヤーではなく、カウントをストップ
        gameControllerBase.PlayerShot = false;

        bool smash = false;
        // Read now because ball.smashCheck is overwritten with this shot's value below.
        bool noCountDown = ball.smashCheck;

        // Trail style: 1 for normal shots, 0 for Speed smashes.
        int actionNumber = 1;

        string seNmae = SoundName.Se.SE_RacketHit.ToString();

        //サーブ時とそれ以外で入力に使用するものを変更
        if (gameControllerBase.Serve)
        {
            rotationSpeed = 1.0f;

            StartCoroutine(boundMark.MarkLost());

            //調整する値
            float addPowerY = 0.0f;

            if (1.7 > ball.transform.position.z)
            {
                addPowerY += Mathf.Clamp(Mathf.Abs(1.5f - ball.transform.position.z), -0.2f, 0.0f);
            }
            // A ball below 0.95 gets extra lift of 3 times the shortfall: at y 0.8 that is 0.45.
            if (0.95f >= ball.transform.position.y)
            {
                addPowerY += (0.95f - ball.transform.position.y) * 3.0f;
            }

            //ヒット力をaddPowerの値を使って作る
            Vector3 hitPowerY = new Vector3(hitPower.x, hitPower.y + addPowerY, hitPower.z);
            // AIThink returns the shot vector and reports the chosen style through enemyStyle.
            resultPower = aI.AIThink(ball.rallyCount, nonSmashCount, moveSpeed, hitPowerY, ball.transform.position, aimObje.transform.position, ball.transform.position, out enemyStyle);

            // Random value between -slide and slide, divided by 100, added to x.
            float slideCalc = Random.Range(-slide, slide) / 100.0f;

            // AimPlayer gets no random side slide.
            if (enemyStyle == EnemyAI.EnemyStyle.AimPlayer)
                slideCalc = 0.0f;

            // Racket power is taken off z.
            resultPower = new Vector3(resultPower.x + slideCalc, resultPower.y, resultPower.z - power);

            //打つ力によってバウンドさせる
            float powerStack = 1.0f / (powerMathf / power);
            float smashPowerStack = 0.0f;

            float smashMathfA = 1.0f;
            // A racket beyond z 1.5 scales the position part by 0.9, and otherwise by 1.
            if (2.0f < transform.position.z)
            {
                smashMathfA = 0.9f;
            }
            else if (1.5f < transform.position.z)
            {
                smashMathfA = 0.9f;
            }
            //スマッシュ力（手前ほど）
            smashPowerStack += ((1.5f - this.transform.position.z) / (smashMathf * 1.0f)) * smashMathfA;

            if(1.0f < ball.transform.position.y)
            {
                smashMathfA = 3.0f;
            }
            else
            {
                smashMathfA = 2.0f;
            }
            // With smashMathf 500, a racket at z 1.0 adds 0.5/500 = 0.001, and a ball at y 1.2
            // adds 0.2/500*3 = 0.0012; balls below 1 subtract.
            smashPowerStack += ((ball.transform.position.y - 1.0f) / (smashMathf * 1.0f)) * smashMathfA;

            ball.downForce = smashPowerStack + powerStack;

            // ボールを打つスタイル
            if (enemyStyle == EnemyAI.EnemyStyle.Speed)
            {
                // With fastAddMathf 100, Speed adds 0.01 more down force; nonSmashCount goes to 0
                // here and becomes 1 after the increment below.
                ball.downForce += 1.0f / (fastAddMathf * 1.0f);
                smash = true;

                seNmae = SoundName.Se.SE_RacketHitSmash.ToString();

                nonSmashCount = 0;
                rotationSpeed = 2.5f;

                actionNumber = 0;
            }
            else if(enemyStyle == EnemyAI.EnemyStyle.DropShot)
            {
                rotationSpeed = 0.5f;
            }

            // Runs after x is final, since CurveCheck estimates the landing x from resultPower.x.
            CurveCheck();

            // Close to z 0.8 the shot becomes a lift of 1, or (x, 3, -1.5) when the ball is at or
            // below 1.
            if (this.transform.position.z < 0.8f)
            {
                resultPower.y = 1.0f;
                if (ball.transform.position.y <= 1.0f)
                {
                    resultPower.z = -1.5f;
                    resultPower.y = 3.0f;
                }
            }

            // Miss roll: 0..80, minus 5 per level, plus 20 after a long move or a smash, plus
            // 80-(level-1)*5 after an irregular bounce, capped at 90; it misses when above sta,
            // which is at least 20.
            int random = Random.Range(0, 81);
            int sta = (int)((stamina / maxStamina) * 100);

            // At level 3 with sta 50 the roll spans -15..65, so 15 of 81 outcomes miss.
            random -= level * 5;

            if (moveBack || noCountDown)
                random += 20;
            if (IrregularBound)
            {
                random += 80 - (level - 1) * 5;
                IrregularBound = false;
            }

            if (random > 90)
                random = 90;

            if (sta < 20)
                sta = 20;

            if (random > sta)
            {
                Debug.Log("打ち損じた");
                miss = true;
                int shake = Random.Range(0, 2);

                // A miss shifts the shot's height by +1 or -1 at random.
                addPowerY = shake == 0 ? 1.0f : -1.0f;
                resultPower.y += addPowerY;
            }
        }
        else
        {
            rotationSpeed = 1.0f;

            //サーブ時
            resultPower = servePower;

            if(level >= 3)
            {
                // From level 3 the serve aims at a random x inside the AI's side limits, stored as
                // an offset from the racket's x.
                float posX = Random.Range(-aI.AimSidePositionLeft, aI.AimSidePositionRight);

                resultPower = new Vector3(posX - transform.position.x, resultPower.y, resultPower.z);
            }

            // Serves never curve.
            nonCurve = true;
            ball.curvePower = 0.0f;

            if(!trainingEnemy)
            {
                if(operationMonitor != null)
                {
                    operationMonitor.EnemyServeCheck();
                }
            }
        }

        nonSmashCount++;

        //ラケット回転
        HitRotationSet(enemyStyle);

        if (!trainingEnemy)
        {
            //スタミナ消費
            float sutaminaMinus = ball.smashCheck ? 20.0f : 1.0f;

            StaminaDown(sutaminaMinus);

            if(operationMonitor != null)
            {
                operationMonitor.RallyAdd();
            }
        }

        ball.smashCheck = smash;
        ball.hitIsPlayer1 = false;
        ball.cutForce = 0.0f;

        // Arms LateUpdate to report the shot once the ball moves.
        ballHitPos = ball.transform.position;
        ballHitCheck = true;
        //玉を打ち返す
        ball.Hit(resultPower);
        // Trail width is a twentieth of the shot's z speed.
        ball.TrailSet(true, Mathf.Abs(resultPower.z / 20.0f), actionNumber);
        SoundManager.PlaySe(seNmae);

        // Chasing stops until the next MoveCheck.
        moveStartCheck = false;
        player.ChaseMoveCheck = false;
    }

    //ラケットの回転（伏角）
    private void HitRotationSet(EnemyAI.EnemyStyle style)
    {
        // A swing already playing is not restarted.
        if (hitRotation)
            return;

        float addPos = 0.0f;

        //カーブ回転
        if (!nonCurve)
        {
            // A curved shot moves the swing 0.3 sideways, opposite to the curve's sign.
            addPos = ball.curvePower > 0.0f ? -0.3f : 0.3f;
        }

        shakeStartPos = RacketModel.transform.localPosition;

        // The swing pushes the model 0.7 forward in local z.
        shakeEndPos = new Vector3(RacketModel.transform.localPosition.x + addPos, RacketModel.transform.localPosition.y, RacketModel.transform.localPosition.z + 0.7f);
        angleTime = 0.0f;
        hitRotation = true;
        hitRotationBefore = false;
        startAngle = RacketModel.transform.eulerAngles.x;
        childStartAngle = modelChild.transform.eulerAngles.x;

        switch (style)
        {
            // All listed styles except DropShot swing to +shakeWidth; DropShot swings to
            // -shakeWidth without moving, and an unlisted style keeps the previous end angles.
            case EnemyAI.EnemyStyle.AimPlayer:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth;
                break;
            case EnemyAI.EnemyStyle.OppositeSide:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth;
                break;
            case EnemyAI.EnemyStyle.CenterAim:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth;
                break;
            case EnemyAI.EnemyStyle.EdgeAim:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth;
                break;
            case EnemyAI.EnemyStyle.Speed:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth; 
                break;
            case EnemyAI.EnemyStyle.Lob:
                childEndAngle = shakeWidth;
                endAngle = shakeWidth;
                break;
            case EnemyAI.EnemyStyle.DropShot:
                childEndAngle = -shakeWidth;
                endAngle = -shakeWidth;
                shakeEndPos = shakeStartPos;
                break;
        }

        if (isRacketPen)
        {
            childEndAngle = -childEndAngle;
        }
        // Within 0.3 of the centre the model's x angle stays as it is.
        if (Mathf.Abs(transform.position.x) < 0.3f)
        {
            endAngle = RacketModel.transform.eulerAngles.x;
        }
    }

    //カーブのかかるボールかどうか
    private void CurveCheck()
    {
        // With curves switched off globally, every shot is straight.
        if (!GameControllerBase.CurveCheck)
        {
            nonCurve = true;
            ball.curvePower = 0.0f;
            return;
        }

        // Rolls 0..99: with curvePercent 40, 0..19 curve negative and 20..39 positive, each only
        // if the estimated landing x stays 0.3 inside that side's limit; anything else stays
        // straight.
        int random = Random.Range(0, 100);
        float outLineLeft = -aI.AimSidePositionLeft + 0.3f;
        float outLineRight = aI.AimSidePositionRight - 0.3f;

        if (random >= 0 && random < curvePercent / 2 && outLineLeft < ball.transform.position.x + resultPower.x)
        {
            nonCurve = false;
            // Curve strength is 0.0005 times the spin rank.
            ball.curvePower = -0.0005f * spin;
        }
        else if(random >= curvePercent / 2 && random < curvePercent && ball.transform.position.x + resultPower.x < outLineRight)
        {
            nonCurve = false;
            ball.curvePower = 0.0005f * spin;
        }
        else
        {
            nonCurve = true;
            ball.curvePower = 0.0f;
        }
    }

    public void MoveCheck(Vector3 movePos, Vector3 hitPos, Vector3 hitPower, int hitNumber, bool cutCheck = false)
    {
        //モデルが取れなかったり練習で返球しかしない条件を満たしていないときは実行しない
        if (modelChild == null || (trainingEnemy && ! rallyTraining))
            return;

        moveGive = false;

        //押し出し
        float pushA = hitPower.z - (0.0f - hitPos.z);
        // Target depth grows with the player's shot: hitPower.z 2.5 from z 0 gives 0.2 + 2.5/2.5 =
        // 1.2, and hitPower.y 3 from y 0.4 adds 3/13, about 1.43 in all.
        float moveZ = 0.2f + pushA / 2.5f;

        float pushB = Mathf.Abs(hitPower.y) - (0.4f - hitPos.y);
        moveZ += pushB / 13f;
        //打ち合い中のレシーブ時はオフセット消す
        if (cutCheck)
        {
            moveZ += 0.3f;
        }

        // Shot type shifts the depth: 1 adds 0.2, 2 adds 0.8 (1.1 with cut), 3 takes 0.2 off, and
        // other values add nothing.
        switch (hitNumber)
        {
            case 0:
                break;

            //フォア
            case 1: 
                moveZ += 0.2f;
                break;
            //バック
            case 2: 
                moveZ += 0.8f;
                if (ball.cutForce != 0.0f)
                {
                    moveZ += 0.3f;
                }
                break;
            //バックサーブレシーブ
            case 3:
                moveZ -= 0.2f;
                break;
        }

        //移動先割り出し
        float t = (moveZ - ball.transform.position.z) / movePos.z;
        float x = hitPos.x + movePos.x * t;

        //打ち返す場所
        float z = hitPos.z + movePos.z * t;

        Vector3 pos = new Vector3(x, 0.0f, z);

        angleTime = 0.0f;

        //自分のスタート位置から打ち返す場所までの距離
        if (Mathf.Abs(x - transform.position.x) > distanceGiveUp)
        {
            //打ち捨てるモード発動
            moveGive = true;
            hitRotationBefore = false;
            hitRotationAfter = true;
            startAngle = RacketModel.transform.eulerAngles.x;
            childStartAngle = modelChild.transform.eulerAngles.x;
            endAngle = 0.0f;
            childEndAngle = 0.0f;
            shakeStartPos = RacketModel.transform.localPosition;
            shakeEndPos = new Vector3(modelDefaultPos.x, RacketModel.transform.localPosition.y, modelDefaultPos.z);
        }
        else
        {
            //ラケットを振る
            hitRotationBefore = true;
            // The wind-up turns only the child to -shakeWidth; the model's own angle stays put.
            startAngle = RacketModel.transform.eulerAngles.x;
            childStartAngle = modelChild.transform.eulerAngles.x;
            childEndAngle = -shakeWidth;
            endAngle = RacketModel.transform.eulerAngles.x;
            //カーブ座標保存
            moveToPos = new Vector3(pos.x, moveToPos.y, moveZ);
            //移動開始位置
            moveFromPos = transform.position;
            //移動時間
            moveTime = 0.0f;
            curveMove = false;
            moveSpeedChenge = 1.0f;

            //逆サイドの場合
            if (moveFromPos.z + 1.0f < moveToPos.z)
            {
                moveBack = true;
            }
            else
            {
                moveBack = false;
            }

            //移動開始できるように
            moveStartCheck = true;
        }
    }

    //ゲーム開始前に実行処理
    public void StartSet()
    {
        // Resets the chase, swing and movement state before each point.
        chaseStartPos = Vector3.zero;
        ChaseMoveCheck = false;

        //打たれたかどうか
        if (gameControllerBase != null)
        {
            gameControllerBase.PlayerShot = false;
        }

        moveStartCheck = false;

        //指定の位置に行く
        this.transform.position = startRacketPosition;

        //移動時間
        moveTime = 0.0f;
        intervalWaitTime = 0.0f;
        //逆サイド移動したら
        moveBack = false;
        //不規則バウンドした時
        IrregularBound = false;
        //移動開始位置
        moveFromPos = defaultRacketPosition;
        //移動先位置
        moveToPos = defaultRacketPosition;

        RacketRotation(transform.localPosition);
        nonSmashCount = 0;

        //モデルの回転の初期化
        if (modelChild != null)
            modelChild.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, zAngle));

        // The serve slide target depends on where the player stands, and is only set when
        // parameters are loaded and not training.
        if (aI.para != null && !trainingEnemy)
        {
            serveHitPosX = aI.ServeMovePosX(player.transform.position);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Red line shows the last shot's horizontal direction stretched 50 times from where it was
        // hit.
        Gizmos.DrawLine(ballHitPos, ballHitPos + new Vector3(ballPosCheck.x, 0.0f, ballPosCheck.z) * 50.0f);

        Gizmos.color = Color.yellow;
        if (curveMove)
        {
            // Yellow line joins the chase target and the latest curve target while curving.
            Gizmos.DrawLine(moveToPos, checkpos);
        }
    }

    // Levelの設定(デバグ用）
    public void AIChenge(Dropdown dropdown)
    {
        int catchvalue = dropdown.value;

        // Out-of-range picks are clamped, and the dropdown is moved to match.
        if (catchvalue < 0)
        {
            catchvalue = 0;
            aiNumberDropDown.value = 0;
        }
        else if (catchvalue >= aI.AIParaCount)
        {
            catchvalue = aI.AIParaCount - 1;
            aiNumberDropDown.value = aI.AIParaCount - 1;
        }

        // Storing in the statics keeps the choice for the next Initialize, which applies it while
        // aiNumberSet is true.
        aiNumberCheck = catchvalue;
        aiNumber = aiNumberCheck;
        setNumber = aiNumber;
        AISet(aiNumber);
        aiStyleText.text = AIParameter.LevelPlayStyle(aI.para.level);
    }

    /// <summary>
    /// AI number Initialize applies while aiNumberSet is true; AIChenge and the debug start set it.
    /// </summary>
    public static int setNumber = 0;
}
