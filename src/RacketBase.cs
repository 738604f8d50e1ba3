/*
 * Drives one table-tennis racket. Stamina feeds StatusCheck, which derives control, slide, power
 * and spin. A box test around a centre object decides whether the ball is within reach. Lateral
 * movement works in two steps: RotationMoveSest or ChasePosSet sets a target and restarts a timer,
 * then RacketRotateUpdate eases chaseStartPos.x toward that target on each call. RacketRotation
 * turns that offset, together with depth, into the model's Z tilt, mirrored according to grip
 * style and side.
 */
using UnityEngine;

/// <summary>
/// ラケットの基盤
/// </summary>
public class RacketBase : MonoBehaviour
{
    /// <summary>
    /// Serialized, but StatusCheck overwrites it from the stamina ratio in Start and after each
    /// stamina change.
    /// </summary>
    [SerializeField] protected float control = 0f;      // コントロール(ラケットの角度が大きいほどコントロールが悪くなる、スタミナ減少で悪化)
    protected int slide = 0;                            // ランダムで出る値。コントロールが悪い状態で発生し数値によって飛ぶ方向が大きく超える
    private float rotationAngle = 0f;                   // 回転角
    protected bool chaseMoveCheck = false;              // 追いかける動き用のチェック
    public bool ChaseMoveCheck
    {
        get { return chaseMoveCheck; }
        set { chaseMoveCheck = value; }
    }
    protected float rotationSetFromX = 0f;     // 左右の回転から回転
    protected float rotationSetToX = 0f;       // 右左の回転に回転
    protected float motionLerpTime = 0f;       // 左右の回転を最初から最後までLerpで変化する際の時間
    protected bool motionSetCheck = false;    // ラケットの動き用チェック

    #region RacketBaseパラメータ
    [Header("----------RacketBase----------")]
    [SerializeField] protected OperationMonitor operationMonitor;
    [SerializeField] protected GameObject RacketModel;
    [SerializeField] protected BallBase ball;            // ボール
    [SerializeField] private bool isPlayer = true;      // 自分のラケットかのチェック(ゲーム開始時にいじる)
    [Space(10)]
    [SerializeField] public Vector3 startRacketPosition = new Vector3(0f, 0.95f, -1.7f);      // ラケットの開始時の位置
    [SerializeField] public Vector3 defaultRacketPosition = new Vector3(0f, 0.95f, -1.5f);    // ラケットの定位置
    protected Vector3 resultPower = Vector3.zero;    // 回転の強さ計算用
    protected int nonSmashCount = 0;                // スマッシュ状態でなかったときのヒットした数
    protected bool miss = false;                    // ハードやイージーのスマッシュのミスをカウント (N、H、EX、EXTRA)
    protected bool isRacketPen;                // 振りのタイミングチェック用(ペン持ちならTrue)
    [SerializeField] protected GameObject colldeCenterObject;   // 当たり判定を作る場所のオブジェクト
    protected bool collideSizeChenge = false;          // 当たり判定が大きくなく
    [SerializeField] protected Vector3 collidePosition = new Vector3(0.6f, 1.6f, 0.4f);     // ラケットの当たり判定の大きさ
    protected Vector3 defaultCenterPosition = Vector3.zero;      // デフォルトの当たり判定の位置
    protected Vector3 defaultCollidePosition = Vector3.zero;     // デフォルトの当たり判定の大きさ
    [SerializeField] protected float lagTime = 0.2f;      // 当たり判定が消える時間
    protected bool ballHitCheck = false;                    // ボールがヒットしたかのチェック
    /// <summary>
    /// Only x is used in this class: the racket's current lateral position, eased by
    /// RacketRotateUpdate and subtracted from the ball position in RacketRotation.
    /// </summary>
    protected Vector3 chaseStartPos = Vector3.zero;         // 追いかける際の最初の横軸の位置
    protected Vector3 ballHitPos = Vector3.zero;            // ボールがヒットした位置を記録する
    protected Vector3 ballPosCheck = Vector3.zero;          // ボールがヒットしてラケットの方向にボールが飛んだかのチェック用
    [SerializeField] protected float defaultDownForce = 5f;   // デフォルトのボールを下にたたきつける力
    [Header("----------RacketStatus----------")]
    [SerializeField] protected float staminaRank = 1;       // 最大スタミナのランク(1~10)
    [SerializeField] protected float maxStamina = 100;      // 最大スタミナ
    [SerializeField] protected float stamina = 100;         // スタミナ
    [SerializeField] protected float controlRank = 1;       // コントールのランク(1~10)
    [SerializeField] protected float powerRank = 1;         // パワーのランク(1~10)
    protected float power = 1;               // パワー
    [SerializeField] protected float spinRank = 1;          // スピンのランク(1~10)
    protected float spin = 1;                // スピン
    [SerializeField] protected float depthPosition = 1.5f;      // スイングを深くしたときの位置
    [SerializeField] protected float middlePosition = 1.7f;     // スイングが通常時の位置
    [SerializeField] protected float shortPosition = 0.2f;     // スイングを手前にした時の位置
				
    /// <summary>
    /// Static, so one flag is shared by every racket instance, and each Start sets it back to true.
    /// </summary>
    private static bool staminaDown = true;
    #endregion

    // Start is called before the first frame update
    protected virtual void Start()
    {
        // 各変数を最大値に
        maxStamina = staminaRank * 50f;
        // maxStamina is staminaRank times 50, so rank 2 gives 100, and stamina starts full, which
        // makes the first StatusCheck yield control 0.
        stamina = maxStamina;

        staminaDown = true;

        // スタミナが0の場合はエラーが起きるので1にしてスタミナ減少しないようにする
        if (stamina <= 0)
        {
            stamina = 1f;
        }

        StatusCheck();    // ステータスを計算するため一度最大値にしてから計算する
    }

    /// <summary>
    /// ラケットとボールの当たり判定で使う
    /// </summary>
    /// <returns>ボールがラケットの当たり判定に入っているか</returns>
    protected bool BallCollisionCheck()
    {
        // 四角の判定の座標を計算(中心座標から左右上の座標を作る)
        float left = colldeCenterObject.transform.position.x - collidePosition.x / 2;
        float right = colldeCenterObject.transform.position.x + collidePosition.x / 2;
        // Each bound is the centre plus or minus half of collidePosition, so top is the lower Y
        // limit and bottom the upper one. With centre x 0 and size x 0.6, the ball must lie
        // between -0.3 and 0.3. The box is axis-aligned and ignores the centre object's rotation.
        float top = colldeCenterObject.transform.position.y - collidePosition.y / 2;
        float bottom = colldeCenterObject.transform.position.y + collidePosition.y / 2;
        float back = colldeCenterObject.transform.position.z - collidePosition.z / 2;
        float front = colldeCenterObject.transform.position.z + collidePosition.z / 2;

        // ボールが判定の範囲に入ればtrue範囲外になればfalse
        if ((left <= ball.transform.position.x) && (ball.transform.position.x <= right)
             && (top <= ball.transform.position.y) && (ball.transform.position.y <= bottom)
             && (back <= ball.transform.position.z) && (ball.transform.position.z <= front))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// ラケットのコントロールできる範囲を表示する
    /// </summary>
    void OnDrawGizmos()
    {
        // Draws the same box that BallCollisionCheck tests, in translucent grey, so the reach can
        // be seen in the Scene view.
        Gizmos.color = new Color(0.4f, 0.4f, 0.4f, 0.2f);
        Gizmos.DrawCube(colldeCenterObject.transform.position, collidePosition);
    }

    /// <summary>
    /// スタミナ減少用
    /// </summary>
    /// <param name="downCount">何ポイントスタミナが減るか</param>
    protected void StaminaDown(float downCount = 1f)
    {
        if (staminaDown == false)
        {
            return;
        }

        // スタミナを減らす
        if (GameControllerBase.IsDebug == false ||
            staminaDown == true)
        {
            stamina -= downCount;
        }

        // スタミナが0だとエラーになるので1に設定
        if (stamina <= 1)
        {
            // Stamina is floored at 1 rather than 0: for example, 1.5 minus 1 gives 0.5, which
            // becomes 1.
            stamina = 1f;
        }

        // スタミナ減少後にラケットの状態を計算する
        StatusCheck();
    }

    /// <summary>
    /// スタミナを回復する
    /// </summary>
    public void StaminaRecovery()
    {
        // ミスしたかどうかでスタミナの回復量が変化する
        if (miss == true)
        {
            // After a miss, 80% of maxStamina comes back, otherwise 10%. With maxStamina 50 and
            // stamina 10, that gives 50 or 15.
            stamina += maxStamina * 0.8f;
        }
        else
        {
            stamina += maxStamina * 0.1f;
        }

        // The miss flag is consumed here, so the large refill applies once per miss.
        miss = false;

        // 回復後に最大値を超える場合は最大値にする
        if (stamina > maxStamina)
        {
            stamina = maxStamina;
        }

        StatusCheck();
    }

    /// <summary>
    /// スタミナ変動時にコントロール、パワー、スピンを計算させる
    /// </summary>
    private void StatusCheck()
    {
        // Control is the fraction of stamina lost, capped at 0.9. With maxStamina 50 and stamina
        // 25, control is 0.5. controlRank 1 then gives slide (int)(0.5 * 100) = 50, and
        // controlRank 4 gives (int)(0.5 * 25) = 12, because the division is done in float.
        control = 1f - stamina / maxStamina;  // スタミナを不利に設定しコントロールが悪くになるように計算を行う
        if(control >= 0.9f)
        {
            control = 0.9f;
        }
        slide = (int)(control * (100 / controlRank));       // コントロールの状態によって変わる (1.コントロールが1.00の場合 2.ラケットのランクが低いとコントールが悪い=超えやすくする)

        power = stamina / maxStamina;               // スタミナの状態によってパワーが変わる (低い場合は弱く、多い場合は強く)
        // The rank factor is zero at powerRank 1, so power is 0 there. At rank 6 and half stamina,
        // power is 0.5 * 0.2 = 0.1.
        power *= 0.2f * ((powerRank - 1) / 5);    // ランクによって変わる

        spin = stamina / maxStamina;                // スタミナによって変わる (低い場合はスピンが弱く、多い場合は強い)
        // Spin keeps a base factor of 1 plus 0.02 per rank above 1, so rank 6 at half stamina
        // gives 0.5 * 1.1 = 0.55.
        spin *= 1f + (spinRank - 1) / 5 * 0.1f;     // ランクによって変わる
    }

    /// <summary>
    /// ラケット移動時の回転計算用
    /// </summary>
    public void RacketRotateUpdate()
    {
        // 左右移動の回転用(左右移動時にZ軸の角度が徐々に変わるように)
        if (motionSetCheck == true)
        {
            // The lerp factor rises by ten per second, so a move ends in about a tenth of a
            // second. Because each call lerps from the already moved x with a growing factor, the
            // motion eases out and lands exactly on rotationSetToX once the factor reaches 1.
            motionLerpTime += Time.deltaTime * 10f;
            chaseStartPos.x = Mathf.Lerp(chaseStartPos.x, rotationSetToX, motionLerpTime);

            // ラケットが目的の位置に移動し切ったらチェックをfalseにする
            if (motionLerpTime >= 1f)
            {
                motionSetCheck = false;
            }
        }
    }

    /// <summary>
    /// ラケット自動操作の際に目的位置の計算やスピードに緩急をつける
    /// </summary>
    /// <param name="aimPosX">目的位置</param>
    public void ChasePosSet(float aimPosX)
    {
        float space = 0.3f;

        // checkPos is a third of the way toward the target. From 0 toward 1.2 it is 0.4, which is
        // beyond 0.3, so the racket is sent to 0.4.
        float checkPos = chaseStartPos.x + (aimPosX - chaseStartPos.x) / 3;         // ラケットの位置が動く距離を計算しス移動時に遅く目的位置に近づくようにする
        if (Mathf.Abs(checkPos) > space)
        {
            // The test is on the absolute value of checkPos itself, not on the distance left to
            // travel.
            RotationMoveSest(checkPos);        // 計算した値が0.3以上で設定する値が変化する
        }
        else
        {
            // 目的位置によって0.3足したり引いたりして値を設定する
            if (aimPosX < chaseStartPos.x || aimPosX < -0.8 + space)
            {
                // Within ±0.3, the target is instead offset by 0.3 back toward the current
                // position. It is pushed right whenever the target lies left of -0.5.
                RotationMoveSest(aimPosX + space); 　// ラケットの位置が目的位置の右側もしくは左のエリアがはみ出そうなときにはみ出さが範囲外に出ないようにする調整
            }
            else if (aimPosX >= chaseStartPos.x || aimPosX > 0.8 - space)
            {
                // Example: from 0 toward 0.6, checkPos is 0.2 and neither earlier test holds, so
                // the racket goes to 0.3.
                RotationMoveSest(aimPosX - space); 　// ラケットの位置が目的位置の左側もしくは右のエリアがはみ出そうなときにはみ出さが範囲外に出ないようにする調整
            }
        }
    }

    /// <summary>
    /// ラケット角度計算(追いかける際に回す調整対応付き)
    /// </summary>
    /// <param name="pos">回す強さの計算用(基本ラケットの中心位置)</param>
    /// <param name="chasePosX">使われていない(回す強さは追いかける際の横軸の位置から計算する)</param>
    /// <param name="chaseMove">true = 追いかける動きをする、false = 追いかける動きをしない</param>
    protected void RacketRotation(Vector3 pos, float chasePosX = 0f, bool chaseMove = false)
    {
        // 追いかける場合は元のボール位置 (追いかける動きをしない場合はラケットの中心位置)  チェック変数が何故か効いてくれないので当たり判定の位置によってこんな実装で
        if (chaseMove == false ||
            (isRacketPen == true && Mathf.Abs(pos.z) > 1.5f) ||
            (isRacketPen == false && Mathf.Abs(pos.z) <= 1.5f))
        {
            // The angle is only recomputed in this branch; otherwise the field keeps the angle
            // from the previous call. Example: pos.x 0.3 with chaseStartPos.x 0 gives -51, while
            // pos.x 0.6 gives -102, which is clamped to -85.
            rotationAngle = 170f;
            rotationAngle *= -(pos.x - chaseStartPos.x);     // 回転力計算 ※170を変えるだけでも回転値は変わるが-1,-0.9とかの値間の回転値が大きくなるので上限を下げた
            rotationAngle = Mathf.Clamp(rotationAngle, -85, 85);     // 角度の値を-85～+85に制限（ラケットがひっくり返るのを防止）
        }

        float calcLotation = rotationAngle; // 計算用回転角変数(角度の値を変化させて、back角度に足すので回転そのものをいじると回転が戻せないので別で値で足す)
        float depthFactor = 0f;

        // ペンはこっち（ペンの場合はラケットの後方に従って）
        if (this.isRacketPen == true)
        {
            // For pen grip, the factor grows as the hit point comes nearer than 1.5 in depth,
            // ranging from 0 to 2.5: |z| 1.0 gives 1.5, and |z| 2.5 gives 0.
            depthFactor = 1 + Mathf.Clamp(1.5f - Mathf.Abs(pos.z), -1f, 1.5f);
        }
        // シェークはこっち（ラケットが前方に出るに従って大きくする）
        else
        {
            // For shakehand grip, the factor grows with depth beyond 1.5, ranging from 0 to 1.5,
            // so |z| 1.7 gives 1.2.
            depthFactor = 1 + Mathf.Clamp(Mathf.Abs(pos.z) - 1.5f, -1f, 0.5f);
        }
        calcLotation *= depthFactor;

        // 相手のシェークもしくは自分のペンの場合
        if ((this.isPlayer == false && this.isRacketPen == false) || (this.isPlayer == true && this.isRacketPen == true))
        {
            // Example: -51 with a pen at |z| 1.0 becomes -76.5, and the player's pen flips it to
            // 76.5.
            calcLotation = -calcLotation;
        }

        RacketModel.transform.localRotation = Quaternion.Euler(new Vector3(RacketModel.transform.localEulerAngles.x, RacketModel.transform.localEulerAngles.y
                                                                                                                   , calcLotation));  // ラケットの角度を変更する
    }

    /// <summary>
    /// 追尾移動なしでラケットの水平移動
    /// </summary>
    /// <param name="toX">横Ｘ軸の目的値</param>
    public void RotationMoveSest(float toX)
    {
        motionSetCheck = false;   // 一度チェックを解除して再スタートできるようにしておく(ここでもfalseにしない場合Update処理でラケットの位置を動かしている処理に入りこの時点ではfromX toX移動時間は前の動きの時のラケットは位置を参照しているのでバグおきる)
        rotationSetFromX = chaseStartPos.x;                                             // 横軸の最初の位置は今の位置にして
        rotationSetToX = toX;                                                      // 横軸の最後の位置は目的値
        // Resetting the lerp time restarts the easing in RacketRotateUpdate from the current x.
        motionLerpTime = 0f;                                                        // 横軸を移動する時間リセット
        this.ChaseMoveCheck = false;                                                 // 追いかける動きチェックオフ
        motionSetCheck = true;                                                     // 動きチェックオン
    }

    /// <summary>
    /// 角度のを取る
    /// </summary>
    /// <param name="startPos">最初の位置</param>
    /// <param name="endPos">最後の位置</param>
    protected float GetAgnle(Vector3 startPos, Vector3 endPos)
    {
        float x = endPos.x - startPos.x;  // 横軸
        float z = endPos.z - startPos.z;  // 縦軸
        // Atan2(x, z) measures from +Z toward +X. A difference of (1, 0, 1) gives 45, (1, 0, 0)
        // gives 90, and identical points give 0.
        float theta = Mathf.Atan2(x, z);  // 角度
        // ラジアンを度に変換して戻り値を返す
        return theta * Mathf.Rad2Deg;
    }

    /// <summary>
    /// ラケットモデルの持つ位置を決める
    /// </summary>
    public void RacketTouchGripSet()
    {
        float moveY = 0f;
        if (isRacketPen == true)
        {
            moveY = 0.2f;
        }
        // Grip offsets come from SaveData, which RacketModelPosSet writes. A pen grip sits 0.2
        // higher on Y, and Z keeps its current value.
        RacketModel.transform.localPosition = new Vector3(SaveData.RacketGripPosX, SaveData.RacketGripPosY + moveY, RacketModel.transform.localPosition.z);
    }
}
