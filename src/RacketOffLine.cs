/*
 * A racket for offline matches that extends PlayerRacket. Start picks the racket number for player
 * 1 or 2 from OffLineBattleSettingManager, runs base.Start and then points gameControllerBase at
 * the offline controller. Update stops while paused or after the game ends, holds still during the
 * serve interval when ServerIsPlayer is true, and otherwise updates rotation, power and curve.
 * LateUpdate takes hits, and once the ball has left the hit position it tells the opposing
 * racket's AI and camera about the shot.
 */
using UnityEngine;
/// <summary>
/// オフラインのラケット
/// GameとBattleとRacketClassを走る
/// </summary>
public class RacketOffLine : PlayerRacket
{
    [SerializeField, Header("----------RacketOffLine----------")]
    /// <summary>
    /// オフラインバトルでのゲームコントローラー
    /// </summary>
    private OffLineGameController offLineGameController;

    /// <summary>
    /// 打つと相手が動くラケット
    /// </summary>
    [SerializeField]
    private PlayerRacket enemyPlayer;

    /// <summary>
    /// 打つと相手のカメラを動かすひと
    /// </summary>
    [SerializeField]
    private CameraMove enemyCameraMove;

    /// <summary>
    /// While this is true, Hit returns without striking. Update clears it outside the serve
    /// interval, and StartSet sets it again.
    /// </summary>
    public bool servePosMove = true;

    /// <summary>
    /// ゲーム開始前処理
    /// </summary>
    protected override void Start()
    {
        RacketParaSet();

        if (isPlayer1)//プレイヤー１
        {
            playerRacketNumber = OffLineBattleSettingManager.Player1Racket;
        }
        else//プレイヤー２
        {
            playerRacketNumber = OffLineBattleSettingManager.Player2Racket;
        }
        
        // base.Start runs before gameControllerBase is set to the offline controller, so during
        // base.Start it still holds its earlier value.
        base.Start();
        gameControllerBase = offLineGameController;
    }

    /// <summary>
    /// 移動チェック、速度チェック(動いてなかったら下がる動作に)
    /// </summary>
    protected override void Update()
    {
        // Depends on Start having set gameControllerBase. Unity runs Start before the first
        // Update.
        if (gameControllerBase.Pause || GameControllerBase.gameEnd)
            return;

        MoveCheck();
        base.Update();
        // During the serve interval when ServerIsPlayer is true, the rotation, power and curve
        // steps are skipped and hitting stays blocked.
        if (gameControllerBase.serveInterval && offLineGameController.ServerIsPlayer)
        {
            servePosMove = true;
            return;
        }
        else
        {
            servePosMove = false;
        }
        Vector3 moveVec = racketPosition;
        float start = chaseStartPos.x;
        if (!isPlayer1)
        {
            // Player 2 faces the other way, so both the position and the chase start are mirrored
            // in x before RacketRotation.
            moveVec.x = -moveVec.x;
            start = -start;
        }
        RacketRotation(moveVec, start, chaseMoveCheck);

        PowerCalculation();

        CurveCalculation();
    }
    /// <summary>
    /// 打てるかどうかのチェック、打つ時のほかのラケットにも受け渡す
    /// </summary>
    protected override void LateUpdate()
    {
        if (BallCollisionCheck())//ボールチェック
        {
            #region 操作
            Hit();
            #endregion
        }

        if (ballHitCheck)
        {
            ballPosCheck = ball.transform.position - ballHitPos;

            // Waits until the summed offset of the ball from its hit position is no longer zero
            // before notifying the opponent.
            if (ballPosCheck.x + ballPosCheck.y + ballPosCheck.z != 0f)
            {
                if (enemyPlayer != null)
                {
                    enemyPlayer.AIMoveCheck(ballPosCheck, ballHitPos);
                }
                float returnStopAngle = GetAgnle(Vector3.zero, resultPower);

                if (enemyCameraMove != null)
                {
                    enemyCameraMove.MoveCheck(ballPosCheck, ballHitPos, resultPower, returnStopAngle, false);
                }

                // Cleared so the opponent and camera are told once per hit.
                ballHitCheck = false;
            }
        }
        base.LateUpdate();
    }

    /// <summary>
    /// ボールを打つ処理を受け持つ
    /// </summary>
    private void Hit()
    {
        if (backHit)
        {
            Debug.Log("下がりながら打ったね");
            return;
        }
        // A ball flagged noHit, or a racket still held at its serve position, is ignored.
        if(ball.noHit || servePosMove)
            return;        

        // Serve is read before the hit. The delegate reads it again only when invoked, so it may
        // see the value after PlayerRacketHit.
        bool serve = offLineGameController.Serve;

        PlayerRacketHit(serve,delegate { 
            AIHit(offLineGameController.Serve); }, playerAI);

       
        
        if (operationMonitor != null)
        {
            operationMonitor.RallyAdd();
            // The counter follows the Serve value read before the hit: false adds to serves, true
            // to serve returns.
            if (!serve)
            {
                operationMonitor.ServeAdd();
            }
            else
            {
                operationMonitor.ServeReturnAdd();
            }
        }

        // The camera is reset after each hit that gets past the early returns.
        CameraReset();
    }

    public override void StartSet()
    {
        servePosCheck = false;
        moveTime = 0;
        moveFromPos = defaultRacketPosition;
        // AI rackets jump to the start position, both in racketPosition and in the actual
        // transform.
        if (aiCheck)
        {
            racketPosition = startRacketPosition;

            transform.position = startRacketPosition;
        }
        // Blocks hits until Update finds the racket out of the serve interval. base.StartSet runs
        // after these resets.
        servePosMove = true;

        base.StartSet();
    }
}
