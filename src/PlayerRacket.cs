/*
 * Drives a table-tennis racket from mouse or touch input and turns the racket's recent motion into
 * ball launch forces. MoveCheck raycasts the pointer onto the player's half of the table, saving
 * oldPosition first. PowerCalculation then pushes that frame's displacement into a five-slot
 * history, derives addPower from it, and enlarges the collider during forward swings.
 * PlayerRacketHit reads that history and addPower to choose a shot type, and sets the ball's
 * launch vector, down force, cut and smash flag. HitMoveCheck and CurveCalculation run after a
 * hit, telling the enemy where the ball is heading and bending the ball when the racket sweeps
 * sideways. AIMoveCheck, AIHit and CurveCheck drive the racket when it is controlled by the AI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// プレイヤーのラケットを管理するクラス
/// </summary>
public class PlayerRacket : RacketBase
{
    /// <summary>
    /// Optional opponent; HitMoveCheck and AIHit both null-check it before use.
    /// </summary>
    [SerializeField] protected EnemyRacket enemy;
    [SerializeField] private CameraMove mainCamea;
    [SerializeField] private BoundMark boundMark;
    protected GameControllerBase gameControllerBase;
    /// <summary>
    /// Filled by RacketModelSet's out parameter in Initialize; VerticalRotation tilts it every
    /// Update, so Initialize must have run first.
    /// </summary>
    private GameObject modelChild;
    protected int playerRacketNumber;
    [SerializeField] private LayerMask layerMask;
    /// <summary>
    /// True only when all five stored displacements moved away from the net (negative z) on the
    /// last PowerCalculation.
    /// </summary>
    protected bool backHit;
    /// <summary>
    /// Shot category set by PlayerRacketHit and passed to enemy.MoveCheck: 0 for smash or lob
    /// serve, 1 for normal, 2 for back drop, 3 for front drop.
    /// </summary>
    private int hitNumber;
    /// <summary>
    /// Set when the newest swing went the wrong way for this side; it makes the hit apply
    /// BoundCutPower.
    /// </summary>
    private bool cutCheck;
    [SerializeField] private bool isCurve;
    /// <summary>
    /// Swing direction at the moment of the hit, in degrees from +z toward +x, as produced by
    /// GetCurveAgnle.
    /// </summary>
    private float hitAngle;
    private float curveAngle;
    protected EnemyAI ai;
    public int aiNumber;
    /// <summary>
    /// distanceGiveUp, moveGive and curvePercent are filled from the AI parameters in AISet and
    /// read by AIMoveCheck and CurveCheck.
    /// </summary>
    protected float distanceGiveUp;
    protected bool moveGive;
    protected int curvePercent;
    public bool servePosCheck;
    protected static bool aiCheck;
    [SerializeField] protected bool playerAI;
    /// <summary>
    /// Movement target written by AIMoveCheck: the x to reach, the start position and an elapsed
    /// time reset to 0.
    /// </summary>
    protected float moveToPosX;
    protected float moveTime;

    [Header("----------PlayerRacket----------")]
    [SerializeField] protected bool isPlayer1 = true;

    /// <summary>
    /// Reference depth and height; shot formulas measure the ball's |z| and y against these.
    /// </summary>
    protected float defaltZPosition = 1.5f;
    protected float defalsYPosition = 1.1f;
    [SerializeField] protected float smashdefalsZPosition = 1.2f;
    [SerializeField] protected float smashdefalsYPosition = 1f;
    protected Vector3 racketPosition = Vector3.zero;
    protected Vector3 oldPosition = Vector3.zero;
    /// <summary>
    /// The history entry with the largest |z|, rebuilt on every PowerCalculation.
    /// </summary>
    private Vector3 difference = Vector3.zero;
    /// <summary>
    /// Per-frame racket displacements, with index 0 the newest and index 4 the oldest.
    /// </summary>
    private Vector3[] racketPosSave = new Vector3[5];

    [Space(10)]
    [SerializeField] private Vector3 servePower = new Vector3(0, -3, 2);
    [SerializeField] protected Vector3 hitPower = new Vector3(0, 3.5f, 2);
    [SerializeField] private Vector3 normalHitPower = new Vector3(0, 1.4f, 3);

    [SerializeField] protected Vector3 addPower = Vector3.zero;
    /// <summary>
    /// Scale from swing distance to addPower.
    /// </summary>
    [SerializeField] private float mathfPower = 4.5f;
    [Space(10)]
    [SerializeField] protected float mathRotate = 10f;
    /// <summary>
    /// Only its magnitude is used, as the |z| beyond which a drop counts as a back drop.
    /// </summary>
    [SerializeField] private float dropShotChengePos = -1.7f;
    [Space(20)]
    public int powerMathf = 400;
    public int smashMathf = 500;
    public int fastAddMathf = 50;
    public int serveTossAddMathf = 100;
    public int serveAddMathf = 150;
    [Space(20)]
    public int middleShotMathf = 1500;
    public int depthShotMathf = 325;
    /// <summary>
    /// Racket position at the last hit; CurveCalculation measures the sideways drift from it.
    /// </summary>
    private Vector3 curveCheckStartPosition = Vector3.zero;

    [Header("AI設定")]
    public EnemyAI.EnemyStyle aiStyle = EnemyAI.EnemyStyle.CenterAim;
    [SerializeField] protected Vector3 aiServePower = new Vector3(0, -3, 2);
    [SerializeField] protected Vector3 aiHitPower = new Vector3(0, 2, 2);
    protected Vector3 moveFromPos = Vector3.zero;
    public float moveSpeed = 1f;


    public Vector3 NowRacketPosition { get { return racketPosition; } set { racketPosition = value; } }
    public int GetHitNumber { get { return hitNumber; } }
    /// <summary>
    /// プレイヤーのラケットスクリプト宣言時に呼び出す
    /// </summary>
    protected override void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    private void Initialize()
    {
        // The defaults are captured before any swing has shifted the collider, so CollideBackSize
        // always restores the untouched values.
        RacketTouchGripSet();

        defaultCenterPosition = colldeCenterObject.transform.localPosition;
        defaultCollidePosition = collidePosition;

        racketPosition = startRacketPosition;
        for (int i = 0; i < racketPosSave.Length; i++)
        {
            racketPosSave[i] = Vector3.zero;
        }
        // base.Start runs after racketPosition and the history are reset, so RacketBase starts
        // from a clean state.
        base.Start();

        RacketModelManager.Instance.RacketModelSet(RacketData.racketModlData[playerRacketNumber].racketModelNumber, playerRacketNumber, RacketModel, out modelChild);

        // Pen-grip models flip the sign of the tilt in VerticalRotation.
        if (RacketData.PenRacketCheck(RacketData.racketModlData[playerRacketNumber].racketModelNumber)) isRacketPen = true;
    }

    protected virtual void Update()
    {
        VerticalRotation();

        // When the rally has ended and no motion is set yet, the racket rotation is reset before
        // RacketRotateUpdate applies it.
        if (ball.rallyEnd && !motionSetCheck)
        {//サーブなら
            RotationMoveSest(0);
        }

        RacketRotateUpdate();
    }

    protected virtual void LateUpdate()
    {
    }

    protected void HitMoveCheck()
    {
        if (ballHitCheck)
        {
            // Displacement of the ball since the hit point stored by PlayerRacketHit.
            ballPosCheck = ball.transform.position - ballHitPos;
            // Once the summed components are nonzero, the ball counts as having left the racket;
            // the enemy is told once, then the flag is cleared.
            if (ballPosCheck.x + ballPosCheck.y + ballPosCheck.z != 0)
            {
                if (enemy != null) enemy.MoveCheck(ballPosCheck, ballHitPos, resultPower, hitNumber, cutCheck);
                ballHitCheck = false;
            }
        }
    }

    //----------------数値------------------------------------

    //能力をセットする
    protected void RacketParaSet()
    {
        // Copies the ranks held in RacketData into this racket's fields.
        powerRank = RacketData.powerRank;
        spinRank = RacketData.spinRank;
        staminaRank = RacketData.staminaRank;
        controlRank = RacketData.controlRank;
    }

    /// <summary>
    /// ラケットの移動先を決める
    /// </summary>
    protected void MoveCheck()
    {
        // A touch over UI returns early, so neither oldPosition nor the racket moves this frame.
        if (Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) return;
        }

        // Saved before moving so that PowerCalculation's racketPosition minus oldPosition is this
        // frame's swing.
        oldPosition = transform.position;

        if (Input.GetMouseButton(0))
        {
            //スマホ2本指操作に対応する
            Vector2 mousePos = Input.mousePosition;
            // With two fingers, Player 1 follows the touch lower on screen and Player 2 the higher
            // one, so each player on a shared screen steers their own racket.
            if (Input.touchCount >= 2)
            {
                float firstTouchY = Input.touches[0].position.y;

                if ((isPlayer1 && (firstTouchY > Input.touches[1].position.y))
                    || (!isPlayer1 && (firstTouchY < Input.touches[1].position.y)))
                {//カメラから離れている方がPlayer1なら
                    mousePos = Input.touches[1].position;
                }
                else
                {
                    mousePos = Input.touches[0].position;
                }
            }
            Ray ray = mainCamea.GetMainCamera.ScreenPointToRay(mousePos);

            RaycastHit hit;
            hit = new RaycastHit();
            // A ray that misses the mask leaves racketPosition as it was.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                float setPosX = hit.point.x;

                // If the hit lies outside this side's z band, x is moved along the camera-to-hit
                // line to the plane z = -0.05. Example: camera at x 0, z -10 and hit at x 2, z 1
                // give ratio 9.95/11 ≈ 0.905, so x ≈ 1.81.
                if ((isPlayer1 && (hit.point.z < -5 || -0.05f < hit.point.z))
                    || (!isPlayer1 && (hit.point.z > 5 || 0.05f > hit.point.z)))
                {
                    float tempMolecular = -0.05f - mainCamea.transform.position.z;
                    float tempDenominator = hit.point.z - mainCamea.transform.position.z;
                    float zRatio = tempMolecular / tempDenominator;
                    float posx = mainCamea.transform.position.x + (hit.point.x - mainCamea.transform.position.x) * zRatio;
                    setPosX = posx;
                }

                if (isPlayer1)
                {
                    // Height stays at the start height; z is kept between -5 and -0.15 (0.15 to 5
                    // for Player 2), off the net.
                    racketPosition = new Vector3(setPosX, startRacketPosition.y, Mathf.Clamp(hit.point.z, -5, -0.15f));
                }
                else
                {
                    racketPosition = new Vector3(setPosX, startRacketPosition.y, Mathf.Clamp(hit.point.z, 0.15f, 5));
                }
            }
        }

        // Runs even without input, so the transform always matches racketPosition.
        transform.position = racketPosition;
    }

    /// <summary>
    /// AI用
    /// </summary>
    /// <param name="movePos"></param>
    public void AIMoveCheck(Vector3 movePos, Vector3 hitPos)
    {
        moveGive = false;

        // steps is how many movePos increments the ball needs to reach the racket's z. Example:
        // racket z 3, ball z 0 and movePos.z 0.5 give 6 steps; with hitPos.x 0.2 and movePos.x
        // 0.1, x becomes 0.8.
        float steps = (transform.position.z - ball.transform.position.z) / movePos.z;

        float x = hitPos.x + movePos.x * steps;

        Vector3 racketNextPos = new Vector3(x, 0, hitPos.z + movePos.z * steps);
        ChasePosSet(x);

        // A target farther than distanceGiveUp sets moveGive and keeps the old target; otherwise a
        // new move starts from the current position with moveTime at 0.
        if (Mathf.Abs(x - transform.position.x) > distanceGiveUp)
        {
            moveGive = true;
        }
        else
        {
            moveToPosX = racketNextPos.x;
            moveFromPos = transform.position;
            moveTime = 0;
        }
    }

    /// <summary>
    /// ラケットを自動で縦に回転させる
    /// </summary>
    protected void VerticalRotation()
    {
        // tilt = 30 × (z + 1.5), limited to ±30. Example: z -1.5 gives 0, z -1 gives 15, and z -3
        // is limited to -30.
        float depth = transform.position.z - -1.5f;
        float tilt = 30f;
        tilt = tilt * depth;
        tilt = Mathf.Clamp(tilt, -30, 30);
        if (isRacketPen)
        {
            tilt = -tilt;
        }
        // Only the x angle is replaced; the model's y and z angles are kept.
        modelChild.transform.localRotation = Quaternion.Euler(new Vector3(tilt, modelChild.transform.localEulerAngles.y, modelChild.transform.localEulerAngles.z));
    }

    /// <summary>
    /// ボールが跳ね返る方向を算出する(直線的に跳ね返す)
    /// </summary>
    public void PowerCalculation()
    {
        Vector3 tempAddPower = Vector3.zero;//現在置きラケットと前回置きラケットの差分を求める為の宣言
        tempAddPower = racketPosition - oldPosition;//前回置きラケットと現在置きラケットの差分を求める
        bool checkBack = true;//ラケットを引いて打ったか
        // The loop shifts slots toward higher indices, writes the newest delta into slot 0 on the
        // last pass, and checks each slot after it is written.
        for (int i = 0; i < racketPosSave.Length; i++)
        {
            if (i < racketPosSave.Length - 1)
            {
                racketPosSave[racketPosSave.Length - i - 1] = racketPosSave[racketPosSave.Length - i - 2];
            }
            else
            {
                racketPosSave[racketPosSave.Length - i - 1] = tempAddPower;
            }


            if (racketPosSave[racketPosSave.Length - i - 1].z >= 0)
            {
                checkBack = false;
            }
        }
        backHit = checkBack;
        // A press or release clears the history and restores the collider on the next frame, so a
        // swing never carries over between touches.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            for (int i = 0; i < racketPosSave.Length; i++)
            {
                racketPosSave[racketPosSave.Length - i - 1] = Vector3.zero;
            }
            StartCoroutine(CollideBackSize(0));
        }

        difference = Vector3.zero;
        // The strict > keeps the earliest slot on ties, and an all-zero history leaves difference
        // at zero. y and z come from the chosen slot, while x always comes from slot 0.
        for (int i = 0; i < racketPosSave.Length; i++)
        {
            if (Mathf.Abs(racketPosSave[i].z) > Mathf.Abs(difference.z))
            {
                difference = new Vector3(racketPosSave[0].x, racketPosSave[i].y, racketPosSave[i].z);
            }
        }
        // Sideways motion also adds depth. Example: dx 0.1 and dz 0.3 give x 0.45 and z (0.3 +
        // 0.2) × 4.5 = 2.25.
        addPower = new Vector3(difference.x * mathfPower, 0, (Mathf.Abs(difference.z) + Mathf.Abs(difference.x) * 2f) * mathfPower);

        // A forward swing moves the collider center back 0.85 and stretches collidePosition by
        // 1.7, once per swing; the flag stops the offset from stacking, and once the swing stops
        // it is cleared as the one restore starts.
        if (difference.z > 0)
        {
            if (!collideSizeChenge)
            {
                colldeCenterObject.transform.localPosition = new Vector3(defaultCenterPosition.x, defaultCenterPosition.y, defaultCenterPosition.z - 0.85f);
                collidePosition = new Vector3(defaultCollidePosition.x, defaultCollidePosition.y, defaultCollidePosition.z + 1.7f);
                collideSizeChenge = true;
            }
        }
        else
        {
            if (collideSizeChenge)
            {
                collideSizeChenge = false;
                StartCoroutine(CollideBackSize(lagTime));
            }
        }
    }

    /// <summary>
    /// ラケットの当たり判定を戻す
    /// </summary>
    /// <param name="lagTime"></param>
    /// <returns></returns>
    private IEnumerator CollideBackSize(float lagTime)
    {
        // With zero lag the restore still waits one frame before it runs.
        if (lagTime > 0)
        {
            yield return new WaitForSeconds(lagTime);
        }
        else
        {
            yield return null;
        }
        colldeCenterObject.transform.localPosition = defaultCenterPosition;
        collidePosition = defaultCollidePosition;
        collideSizeChenge = false;
    }

    /// <summary>
    /// ボールが曲がる計算用  
    /// </summary>
    public void CurveCalculation()
    {
        // Runs only after this racket made the last hit, and only while curves are enabled.
        if (ball.hitIsPlayer1 == isPlayer1 && GameControllerBase.CurveCheck)
        {
            curveAngle = GetCurveAgnle(curveCheckStartPosition, transform.position);

            // A drift 50 to 100 degrees off the swing direction counts as a curve gesture.
            // Example: hitAngle 0 (straight at the net) and curveAngle 90 (sideways) differ by 90,
            // so the ball curves.
            float tempHitAngle = Mathf.Abs(curveAngle - hitAngle);
            //打った軌道から一定の範囲なら曲げる
            if (tempHitAngle >= 50 && tempHitAngle <= 100)
            {
                isCurve = true;
            }
            else
            {
                isCurve = false;
            }

            //打った軌道から一定の範囲なら曲げる
            if (isCurve)
            {
                float curvePower = transform.position.x - curveCheckStartPosition.x;
                // A drift over 1.5 returns early, leaving ball.curvePower and the monitor as they
                // were.
                if (Mathf.Abs(curvePower) > 1.5f)
                {
                    return;
                }
                // Example: drift 0.5 and spin 4 give 0.002, so a Player 1 ball gets curvePower
                // -0.002. Player 2's sign is flipped first so the direction matches that player's
                // view.
                curvePower = curvePower * spin;
                curvePower /= 1000;
                if (!isPlayer1)
                {
                    curvePower = -curvePower;
                }
                ball.curvePower = -curvePower;

                //カーブパワー指示器を動かす
                if (operationMonitor != null && curvePower > 0)
                {
                    operationMonitor.SpinChenge(2);
                }
                else if (operationMonitor != null && curvePower < 0)
                {
                    operationMonitor.SpinChenge(1);
                }
            }
        }
        //打ったプレイヤーが違う時
        if (isCurve && (ball.hitIsPlayer1 != isPlayer1))
        {
            //ブーメランされると嫌なのでラケットに当てることで終わらす
            isCurve = false;
        }
    }

    //----------------Ball------------------------------------

    /// <summary>
    /// プレイヤーのラケットヒット動作
    /// </summary>
    protected void PlayerRacketHit(bool serve, System.Action action = null, bool playerAI = false)
    {
        // These early exits happen before PlayerShot is set, so a blocked hit is never counted.
        if (gameControllerBase.Pause || ball.noHit || gameControllerBase.serveInterval) return;
        gameControllerBase.PlayerShot = true;
        cutCheck = false;
        bool smash = false;
        // Captured before smashCheck is overwritten below; it decides the stamina cost.
        bool smashReceived = ball.smashCheck;
        string soundName = SoundName.Se.SE_RacketHit.ToString();
        resultPower = Vector3.zero;
        float checkNumber = 0;
        int trailCheck = 1;
        float dontDelicat = 1;
        Vector3 ballPos = ball.transform.position;
        // Distance from the net, the same for either side.
        float posZ = Mathf.Abs(ballPos.z);
        float setZDown = 0;
        float setCut = 0;

        if (operationMonitor != null)
        {
            operationMonitor.SpinCheckSet();
            operationMonitor.CrossHit(ballPos.x);
        }

        float addPowerFast = power;
        // A swing the wrong way for this side becomes a cut. z drops to 0.15, and x is flipped and
        // scaled by 0.15/z, or zeroed when it points away from the ball's side of x 0.5. Example:
        // addPower (0.9, 0, 3) gives x -0.9 × 0.05 = -0.045.
        if ((isPlayer1 && racketPosSave[0].z < 0) || (!isPlayer1 && racketPosSave[0].z > 0))
        {//逆に振った時(add機能)
            cutCheck = true;
            addPower.x = addPower.x * -1;
            float tempAddZ = 0.15f;
            float temDrop = tempAddZ / addPower.z;
            if ((ballPos.x > 0.5f && addPower.x > 0) || (ballPos.x < 0.5f && addPower.x < 0))
            {
                temDrop = 0;
            }
            addPower = new Vector3(addPower.x * temDrop, 0, tempAddZ);
            smash = true;
            trailCheck = 2;
            if (operationMonitor != null) operationMonitor.SpinChenge(3);
        }
        resultPower = hitPower + addPower;
        float addPowerX = 0;
        // Random sideways error of up to ±slide/100.
        float slideNumber = UnityEngine.Random.Range(-slide, slide) / 100f;
        addPowerX += slideNumber;
        setCut = 0;

        // For the AI, the branch is skipped and resultPower stays hitPower + addPower.
        if (!playerAI)
        {
            // The shot type comes from the swing depth addPower.z: up to 0.1 is a drop, up to 1.5
            // a normal hit, and anything more a smash.
            if (serve)
            {//サーブ
             //サーブの軌道調整のif文
                StartCoroutine(boundMark.MarkLost());
                if (Mathf.Abs(addPower.z) <= 0.1f)
                {//ドロップ
                    if (posZ > Mathf.Abs(dropShotChengePos))
                    {//後ろなら
                        if (defaltZPosition < posZ)
                        {
                            // Example: posZ 2.0 adds 0.3 of lift. A ball at or below 0.75 high
                            // also gets cut -0.005 and another 0.5 of lift.
                            checkNumber += Mathf.Abs(-1.7f + posZ);
                        }
                        if (ballPos.y <= 0.75f)
                        {
                            setCut = -0.005f;
                            Debug.Log("カットをかけた");
                            checkNumber += 0.5f;
                        }
                        //ドライブドロップ
                        resultPower = new Vector3(addPower.x, 2.5f + checkNumber, (middlePosition + posZ) * 0.7f);
                        setZDown = 0.0008f;
                        hitNumber = 2;//強い弾

                    }
                    else
                    {//手前
                        if (defaltZPosition < posZ)
                        {
                            checkNumber += Mathf.Abs(-2 + posZ);
                        }
                        //せめてドロップ
                        resultPower = new Vector3(0, (2f + checkNumber), (shortPosition + posZ) * 1.5f);

                        // Example: posZ 1.0 and ball height 1.1 give (1.5 - 1.0 + 0)/500 = 0.001.
                        setZDown = (defaltZPosition - posZ + (ballPos.y - defalsYPosition)) / smashMathf;
                        setCut = -0.01f;
                        hitNumber = 3;//弱い弾

                    }
                }
                else if (Mathf.Abs(addPower.z) <= 1.5f)
                {
                    if (addPower.x != 0)
                    {
                        // x is scaled by the ratio of launch depth to swing depth; resultPower is
                        // still hitPower + addPower here.
                        addPowerX += addPower.x * (resultPower.z / addPower.z);
                    }
                    if (Mathf.Abs(smashdefalsZPosition) <= posZ)
                    {//面が鈍角になる
                        // The test uses smashdefalsZPosition but subtracts defaltZPosition, so
                        // posZ between 1.2 and 1.5 lowers the lift.
                        checkNumber += posZ - defaltZPosition;
                    }
                    else
                    {//面が鋭角になる
                        checkNumber += (smashdefalsZPosition - posZ) / Mathf.Clamp(8f - addPowerFast / 10, 0, 8f);
                    }
                    if (smashdefalsYPosition > ballPos.y)
                    {//面が上に向く
                        checkNumber += (smashdefalsYPosition - ballPos.y) * 4.2f;
                    }
                    else
                    {//面が下に向く
                        checkNumber += (smashdefalsYPosition - ballPos.y) * 4f;
                    }
                    if (ballPos.y <= 0.75f)
                    {
                        setCut = -0.005f;

                        checkNumber += 0.5f / powerRank;
                    }
                    // Example: normalHitPower.z 3 and power 2 give a launch depth of 5.
                    resultPower = new Vector3(addPowerX, normalHitPower.y + checkNumber, normalHitPower.z + addPowerFast);
                    // Works out to power/powerMathf. Example: power 2 gives 0.005.
                    float calculationFast = 1 / (powerMathf / addPowerFast);
                    // Only depth beyond middlePosition + posZ adds down force; this branch floors
                    // it at 0.
                    float calculationDistance = (resultPower.z - (middlePosition + posZ)) / (middleShotMathf * 1);
                    if (calculationDistance < 0)
                    {
                        calculationDistance = 0;
                    }
                    float calculationDown = 0;
                    if (ballPos.y < defalsYPosition)
                    {
                        calculationDown = (defalsYPosition - ballPos.y) / smashMathf * 2;
                    }
                    setZDown = calculationDistance + calculationFast + calculationDown;
                    hitNumber = 1;
                }
                else
                {
                    if (addPower.x != 0)
                    {
                        addPowerX += addPower.x * (resultPower.z / addPower.z);
                    }
                    else
                    {
                        // With no sideways swing, x is zeroed, so the smash also drops the random
                        // slide.
                        addPowerX = 0;
                    }
                    if (Mathf.Abs(smashdefalsZPosition) <= posZ)
                    {//面が鈍角になる
                        checkNumber += (posZ - smashdefalsZPosition) / Mathf.Clamp(1.4f - addPowerFast / 10, 0.1f, 2);
                    }
                    else
                    {//面が鋭角になる
                        checkNumber += (smashdefalsZPosition - posZ) / Mathf.Clamp(8f - addPowerFast / 10, 0.1f, 8f);
                    }
                    if (smashdefalsYPosition >= ballPos.y)
                    {//面が上に向く
                        checkNumber += (smashdefalsYPosition - ballPos.y) * 2.5f;
                    }
                    else
                    {//面が下に向く
                        checkNumber += (smashdefalsYPosition - ballPos.y) * 6f;
                    }
                    // Depth is hitPower.z + addPower.z + power.
                    resultPower = new Vector3(addPowerX, normalHitPower.y + checkNumber, resultPower.z + addPowerFast);
                    float calculationFast = 1 / (powerMathf / addPowerFast);
                    // Unlike the normal hit, this distance term is not floored at 0, and the
                    // height term is limited to 0..100.
                    float calculationDistance = (resultPower.z - (depthPosition + posZ)) / (depthShotMathf * 1);
                    float calculationDown = 0;
                    if (ballPos.y < defalsYPosition)
                    {
                        calculationDown = (defalsYPosition - ballPos.y) / smashMathf * 2;
                        calculationDown = Mathf.Clamp(calculationDown, 0, 100);
                    }
                    setZDown = calculationDistance + calculationFast + calculationDown;
                    soundName = SoundName.Se.SE_RacketHitSmash.ToString();
                    hitNumber = 0;
                    smash = true;
                    trailCheck = 0;
                }
            }
            else
            {//ロブサーブ
                // No swing depth cancels the shot and clears PlayerShot.
                if (difference.z == 0)
                {
                    gameControllerBase.PlayerShot = false;
                    return;
                }
                // addPower.z is never negative here, since it is built from absolute values or set
                // to 0.15, so this caps it at 2.5.
                if (Mathf.Abs(addPower.z) > 2.5f)
                {
                    addPower.z = 2.5f;
                }
                if (Mathf.Abs(addPower.z) <= 0.4f)
                {//短い
                    resultPower = new Vector3(addPower.x, -2.5f, 2.5f);
                }
                else
                {
                    resultPower = servePower + addPower;
                    addPowerX += addPower.x * (resultPower.z / addPower.z);

                    resultPower = new Vector3(addPowerX, resultPower.y, resultPower.z);
                    float calculation = 0;
                    //トスありの時
                    if (ball.serveThrow)
                    {//投書有り
                        resultPower = new Vector3(resultPower.x, resultPower.y, resultPower.z / 1.2f);
                        calculation = addPower.z / (serveTossAddMathf * 2);

                        float heightDown = (ballPos.y - defalsYPosition) / 50;
                        setZDown = calculation + heightDown;
                    }
                    else
                    {//投書無し
                        calculation = addPower.z / serveAddMathf;
                        setZDown = calculation;
                    }
                }
                hitNumber = 0;
                // Halves the backspin from a straight cut on this path.
                dontDelicat = 0.5f;
            }
            // Each player hit clears the curve; CurveCalculation can set it again while the ball
            // flies.
            ball.curvePower = 0f;
        }
        // action runs before Player 2 mirroring, so anything it writes to resultPower is still
        // mirrored and sent.
        action?.Invoke();

        //P2の時の調整
        if (!isPlayer1)
        {
            // Only z and cut are mirrored; x stays in world terms.
            resultPower.z = -resultPower.z;
            setCut = -setCut;
        }
        ball.downForce = setZDown;
        ball.cutForce = setCut;
        ball.smashCheck = smash;

        // Arms HitMoveCheck, which reports the shot to the enemy once the ball moves.
        ballHitCheck = true;
        ballHitPos = ballPos;
        ball.Hit(resultPower);
        ball.hitIsPlayer1 = isPlayer1;

        //残像を降らす
        float rottateAngle = Mathf.Abs(resultPower.z / 10f);
        ball.TrailSet(true, rottateAngle, trailCheck);

        float staminaNumber = 1;
        // Returning a smash costs 10 stamina instead of 1.
        if (smashReceived)
        {
            staminaNumber = 10f;
        }
        StaminaDown(staminaNumber);//スタミナ減少
        curveCheckStartPosition = racketPosition;
        hitAngle = GetCurveAgnle(oldPosition, curveCheckStartPosition);

        //カットをかけるか
        if (cutCheck)
        {
            float cutXZ = 0;
            float cutZZ = 0;
            float checkAngle = hitAngle;
            // Shifts the angle by 180 degrees so a backward swing reads near 0. Example: hitAngle
            // 170 becomes -10, a sideways cut the other way; hitAngle -175 becomes 5, a straight
            // cut.
            if (checkAngle < 0)
            {
                checkAngle += 180f;
            }
            else if (checkAngle > 0)
            {
                checkAngle -= 180f;
            }
            if (checkAngle >= 10f)
            {
                cutXZ = 0.1f + spin / 50f;
            }
            else if (checkAngle <= -10f)
            {
                cutXZ = -0.1f - spin / 50f;
            }
            else
            {
                cutZZ = (-0.2f - spin / 50f) * dontDelicat;
            }
            // Only the depth part of the cut is mirrored for Player 2.
            if (!isPlayer1)
            {
                cutZZ = -cutZZ;
            }
            //角度による面カット
            ball.BoundCutPower = new Vector3(cutXZ, 0, cutZZ);
        }

        SoundManager.PlaySe(soundName);

        ChaseMoveCheck = true;
    }

    /// <summary>
    /// サーブの時にブレを出すかの処理
    /// </summary>
    protected void CameraReset()
    {
        // The shared static toggle picks a camera rotate-reset or a move-reset to chaseStartPos.x.
        if (cameraBuckChenge)
        {
            mainCamea.RotateReset();
        }
        else
        {
            mainCamea.MoveReset(chaseStartPos.x);
        }
    }

    /// <summary>
    /// ボールが跳ね返る方向を算出する(カーブつける)
    /// </summary>
    private float GetCurveAgnle(Vector3 startPos, Vector3 endPos)
    {
        float x = endPos.x - startPos.x;
        float z = endPos.z - startPos.z;

        // Atan2(x, z) measures from +z toward +x. Example: a move along +z gives 0, along +x gives
        // 90, and along -z gives 180.
        float theta = Mathf.Atan2(x, z);
        return theta * Mathf.Rad2Deg;
    }

    /// <summary>
    /// ラケットの設定をリフレッシュ
    /// </summary>
    public virtual void StartSet()
    {
        // Clears curve and cut state left from the previous rally.
        curveCheckStartPosition = Vector3.zero;
        isCurve = false;
        cutCheck = false;
    }

    /// <summary>
    /// AIをセットする
    /// </summary>
    /// <param name="number"></param>
    public void AISet(int number)
    {
        // ai must already be assigned; its parameters are then copied into the movement and curve
        // fields.
        ai.EnemyNumber = number;
        ai.AIInstance();
        moveSpeed = ai.para.moveSpeed;
        curvePercent = ai.para.curvePercent;
        distanceGiveUp = ai.para.distanceGiveUp;
    }

    protected void AIHit(bool serve)
    {
        if (playerAI)
        {
            if (serve)
            {
                Vector3 enemyPos = Vector3.zero;
                if (enemy != null)
                {
                    enemyPos = enemy.transform.position;
                }

                // enemyPos stays at zero when there is no enemy, and the ball position is passed
                // for two of the arguments.
                resultPower = ai.AIThink(ball.rallyCount, nonSmashCount, moveSpeed, aiHitPower, ball.transform.position, enemyPos, ball.transform.position, out aiStyle);

                // Uses the signed z. Example: z -1 and height 1.1 give (1.5 - 1 + 0)/500 = 0.001.
                ball.downForce = (defaltZPosition + ball.transform.position.z + (ball.transform.position.y - defalsYPosition)) / smashMathf;

                if (aiStyle == EnemyAI.EnemyStyle.Speed)
                {
                    ball.downForce = ball.downForce + 0.01f;
                    // The count is reset here and then raised to 1 below.
                    nonSmashCount = 0;
                }
                else if (aiStyle == EnemyAI.EnemyStyle.DropShot)
                {
                    ball.downForce = 0;
                }


                CurveCheck();
            }
            else
            {
                resultPower = aiServePower;
            }


            // Counts each AI hit since the last speed shot.
            nonSmashCount += 1;
        }
    }
    private void CurveCheck()
    {
        if (!GameControllerBase.CurveCheck)
        {
            ball.curvePower = 0f;
            return;
        }
        // Example: with curvePercent 40, rolls 0-19 curve negative if the aimed x is below 0.3,
        // and rolls 20-39 curve positive if it is above -0.3. Any other roll, or a failed test,
        // sets the curve to 0.
        int ran = Random.Range(0, 100);
        float plusPoint = 0.3f;
        float minusPoint = -0.3f;
        if (ran >= 0 && ran < curvePercent / 2)
        {
            if (plusPoint > ball.transform.position.x + resultPower.x)
            {
                ball.curvePower = -0.001f * spin;
                return;
            }
        }
        else if (ran >= curvePercent / 2 && ran < curvePercent)
        {
            if (ball.transform.position.x + resultPower.x > minusPoint)
            {
                ball.curvePower = 0.001f * spin;
                return;
            }
        }
        ball.curvePower = 0f;
    }  
    public void CameraBuck()
    {
        // The field is static, so toggling it affects every racket.
        cameraBuckChenge = !cameraBuckChenge;
    }

    [HeaderAttribute("Debug用")]
    static bool cameraBuckChenge = false;

    protected static int aiNumberCheck = 0;
}
