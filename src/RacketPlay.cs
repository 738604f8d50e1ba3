/*
 * Drives the player's racket in a match, on top of PlayerRacket. In debug mode an opponent
 * dropdown and an auto-play toggle are filled from EnemyAI data; otherwise auto-play is off. Each
 * frame Update either moves the racket automatically or runs manual movement followed by rotation,
 * power and curve calculation. LateUpdate checks for a ball collision and calls Hit, which passes
 * the shot to PlayerRacketHit with a callback that triggers the AI's reply, then counts rally and
 * serve statistics. servePosMove blocks hits while the racket is held in serve position.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacketPlay : PlayerRacket
{
	[Header ("----------RacketPlay----------")]
	[SerializeField]
	protected PlayGameController gameController;

	[SerializeField]
	Dropdown aiNumberDropdown;
	[SerializeField]
	Text aiStyleText;
	[SerializeField]
	Toggle playerAIToggle;
	//ラケットの下にボールがあるとき、位置移非動
	public bool servePosMove = true;

	protected override void Start () {
		//デバッグモードなら相手ボタンを押せるようにするよ
		if (GameControllerBase.IsDebug) {
			ai = GetComponent<EnemyAI> ();
			// When firstChenge is set, aiNumberCheck and aiCheck keep whatever values they already
			// hold instead of taking the inspector values.
			if (!GameControllerBase.firstChenge) {
				aiNumberCheck = aiNumber;
				aiCheck = playerAI;
			}
			//ラケットの自動操作
			if (playerAIToggle != null) {
				playerAIToggle.isOn = aiCheck;
				playerAI = aiCheck;
			}
			//相手を決める（デバッグ）
			if (aiNumberDropdown != null) {
				// Adds one option per AI parameter set, labelled as level text, a colon, then aim
				// text, so option index equals AI number.
				for (int i = 0; i < ai.AIParaCount; i++) {
					aiNumberDropdown.options.Add (new Dropdown.OptionData(){
						text = EnemyAI.LevelText (i) + ":" + EnemyAI.AimText (i)
					});
				}
				//選んだやつが初期値になるよ
				aiNumberDropdown.value = aiNumberCheck;
			}
			//aiの性格を決める
			AISet (aiNumber);
		} else {
			playerAI = false;
		}
		RacketParaSet ();
		playerRacketNumber = SaveData.PlayerSelectRacket;
		base.Start ();
		// Assigned only after base.Start returns, so Update's first use sees the match controller.
		gameControllerBase = gameController;
	}

	protected override void Update () {
		//ポーズ中は操作できないよ
		if (gameControllerBase.Pause || GameControllerBase.gameEnd) {
			return;
		}
		//ラケットが自動で動くとき
		if (playerAI && !gameControllerBase.serveInterval) {
			servePosMove = false;
			if (!gameController.Serve && gameController.ServerIsPlayer) {
				// Before the player serves, the auto racket creeps forward 0.05 units per frame, a
				// step that does not scale with frame time.
				float forwardZ = transform.position.z + 0.05f;
				transform.position = new Vector3 (transform.position.x, transform.position.y, forwardZ);
			}
			//自分の動いていいとき
			if (gameController.Serve && !gameControllerBase.PlayerShot && !moveGive) {
				// moveTime grows by deltaTime times moveSpeed and Lerp clamps at 1, so x stops at
				// moveToPosX; with moveSpeed 2 it arrives in 0.5 s.
				moveTime += Time.deltaTime * moveSpeed;
				transform.position = new Vector3 (Mathf.Lerp (moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);
				RacketRotation (transform.position, chaseStartPos.x, chaseMoveCheck);
			}
			return;
		}
		MoveCheck ();
		base.Update ();
		//サーブの時は回転しないよ
		if (gameControllerBase.serveInterval && gameController.ServerIsPlayer) {
			servePosMove = true;
			return;
		}
		servePosMove = false;
		RacketRotation (racketPosition,chaseStartPos.x, chaseMoveCheck);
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

	void Hit() {
		//アニメーション中は戻るの当たり判定を消してる
		if (backHit) {
			Debug.Log ("下がりながら打ったね");
			return;
		}
		if (ball.noHit || servePosMove) {
			return;
		}
		// Read before the hit so the statistics below use the pre-hit serve state; the callback
		// reads Serve again when it runs.
		bool serve = gameController.Serve;
		PlayerRacketHit (serve, () => {
			AIHit (gameController.Serve);
		}, playerAI);
		if (operationMonitor != null) {
			operationMonitor.RallyAdd ();
			// A false serve flag counts the shot as a serve, otherwise as a serve return.
			if (!serve) {
				operationMonitor.ServeAdd ();
			} else {
				operationMonitor.ServeReturnAdd ();
			}
		}
		CameraReset ();
	}

	public override void StartSet() {
		servePosCheck = false;
		moveTime = 0;
		moveFromPos = defaultRacketPosition;
		// Only with auto-play stored does the racket snap back to its start position.
		if (aiCheck) {
			racketPosition = startRacketPosition;
			transform.position = startRacketPosition;
		}
		servePosMove = true;
		base.StartSet ();
	}

	//スタートのAI変更
	public void AIChenge (Dropdown dropdown) {
		int level = dropdown.value;
		// A negative index is reset to 0 and written back so the dropdown shows the corrected
		// choice.
		if (level < 0) {
			level = 0;
			aiNumberDropdown.value = level;
		} else if (level > ai.AIParaCount) {
			level = ai.AIParaCount - 1;
			aiNumberDropdown.value = level;
		}
		aiNumberCheck = level;
		aiNumber = aiNumberCheck;
		AISet (aiNumber);
		aiStyleText.text = AIParameter.LevelPlayStyle (ai.para.level);
	}
	//プレイヤー操作チェンジ
	public void PlayerAIChenge () {
		// The racket is snapped to its start only when not serving, but racketPosition is reset
		// either way; the flag flips only in debug mode with a toggle present.
		if (!gameController.Serve) {
			transform.position = startRacketPosition;
		}
		if (GameControllerBase.IsDebug && playerAIToggle != null) {
			playerAI = !playerAI;
			aiCheck = playerAI;
			playerAIToggle.isOn = playerAI;
		}
		racketPosition = startRacketPosition;
	}
}
