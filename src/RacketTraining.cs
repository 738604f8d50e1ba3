/*
 * Drives the player's racket in training mode, on top of PlayerRacket. Update either moves the
 * racket automatically or runs manual movement, rotation, power and curve calculation, first
 * updating servePosMove, which makes Hit ignore contacts. LateUpdate checks for a ball collision
 * and calls Hit, and spin is added when the ball leaves the racket's trigger.
 */
using UnityEngine;

public class RacketTraining : PlayerRacket
{
	[Header ("----------RacketTraining----------")]
	[SerializeField]
	private TrainingGameController trainingGameController;
	//ラケットの下にボールがあるとき、位置移非動
	private bool servePosMove = true;

	protected override void Start () {
		gameControllerBase = trainingGameController;
		RacketParaSet ();
		playerRacketNumber = SaveData.PlayerSelectRacket;
		base.Start ();
	}


	protected override void Update () {
		//ポーズ中は操作できないよ
		if (gameControllerBase.Pause || trainingGameController.trainingEnd) {
			return;
		}
		//ラケットが自動で動くとき
		if (playerAI && !gameControllerBase.serveInterval) {
			//自分の動いていいとき
			if (!gameControllerBase.PlayerShot && !moveGive) {
				moveTime += Time.deltaTime * moveSpeed;
				transform.position = new Vector3 (Mathf.Lerp (moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);
				RacketRotation (transform.position, chaseStartPos.x, chaseMoveCheck);
			}
			return;
		}
		//最初のサーブ指導中はorbにタッチするまで打てない
		if (servePosMove && TutorialCheck.ServeTutorial) {
			//最初、ボールの元に来てから
			if (!servePosCheck && racketPosition.z <= -1.6f) {
				servePosCheck = true;
			}
			//ボールに触るまで
			if (servePosCheck) {
				//一定の場所まで来たら
				if (TutorialCheck.ServeTutorial && racketPosition.z >= -0.8f) {
					servePosMove = true;
				} else {
					servePosMove = false;
				}
			} else {
				servePosMove = true;
			}
		} else {
			servePosMove = false;
		}
		MoveCheck ();
		base.Update ();
		RacketRotation (racketPosition, chaseStartPos.x, chaseMoveCheck);
		PowerCalculation ();
		CurveCalculation ();
	}

	protected override void LateUpdate () {
		if (BallCollisionCheck ()) {
			Hit ();
		}
		HitMoveCheck ();
		base.LateUpdate ();
	}

	//ラケットからはなれた！
	void OnTriggerExit (Collider other) {
		//ラケットの回転を与えるよ
		if (other.tag == "Ball" && ball.play) {
			// Spin scales with the total hit power, e.g. power 3 plus 1 gives 4 times mathRotate.
			Vector3 rotateSpeed = (hitPower + addPower) * mathRotate;
			ball.RotateChenge (rotateSpeed);
		}
	}

	//打つ
	void Hit() {
		if (ball.noHit || gameControllerBase.Pause || servePosMove) {
			return;
		}
		bool serve = true;
		//最初のサーブは返ってくる
		if (TutorialCheck.ServeTutorial) {
			serve = false;
		}
		// No AI callback and no auto-play flag are passed, unlike the match racket.
		PlayerRacketHit (serve,null,false);
		CameraReset ();
	}

	public override void StartSet() {
		base.StartSet ();
		// The flags are reset after base.StartSet, re-arming the serve-position gate for the next
		// point.
		servePosMove = true;
		servePosCheck = false;
	}
}
