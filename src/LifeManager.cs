/*
 * Refills lives over real time. SaveData.LifeCount is capped at ServerSave.LifeMax, and one life
 * comes back every LifeRecoveryTime seconds. LifeMoveTime stores the wall-clock start of the
 * current recovery period as a string, and LifeCounter holds the seconds left in it.
 * AwakeLifeCheck catches up from elapsed time on Start and when the app resumes. After that,
 * Update counts down by unscaled frame time. The static lifeCheck skips that countdown for the
 * frame in which a catch-up ran.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {

	private static bool lifeCheck = false;

	void Start () {
		AwakeLifeCheck();
	}
	
	// Update is called once per frame
	void Update () {
		if(SaveData.LifeCount < ServerSave.LifeMax && !lifeCheck) {
			LifeRecoveryUpdate();
		}
		if(lifeCheck) {
			lifeCheck = false;
		}
	}
	private void OnApplicationPause(bool pause) {
		if(pause == false) {
			AwakeLifeCheck();
			Debug.Log("復帰でのライフ確認");
		}
	}

	public static void AwakeLifeCheck() {
		if(SaveData.LifeCount >= ServerSave.LifeMax)
			return;
		lifeCheck = true;
		//回復までの時間
		int recoveryTime = ServerSave.LifeRecoveryTime;
		System.DateTime now = System.DateTime.Now;
		// The string is parsed back with the same culture-dependent format that ToString wrote it
		// in.
		System.DateTime lifeMoveTime = System.DateTime.Parse(SaveData.LifeMoveTime);
		//時間経過比較
		double diffTimeDouble = (now - lifeMoveTime).TotalSeconds;
		//回復しきるまでの時間を算出する
		float maxRecoveryTime = ((ServerSave.LifeMax - SaveData.LifeCount) * recoveryTime);
		// Example: LifeMax 5, 2 lives, a 300 s recovery time and 700 s elapsed. 700 is less than
		// 900, so 2 lives are recovered and the count becomes 4. LifeMoveTime moves forward by 600
		// s, and LifeCounter becomes 300 - 700 % 300 = 200.
		if(diffTimeDouble >= maxRecoveryTime) {
			SaveData.LifeCount = ServerSave.LifeMax;
			SaveData.LifeCounter = 0;
		}
		else {
			int recoveryCount = Mathf.Clamp((int)(diffTimeDouble / recoveryTime), 0, ServerSave.LifeMax - SaveData.LifeCount);
			SaveData.LifeCount = SaveData.LifeCount + recoveryCount;
			if(recoveryCount > 0) {
				System.TimeSpan addTime = new System.TimeSpan(0, 0, recoveryTime * recoveryCount);
				lifeMoveTime += addTime;
				SaveData.LifeMoveTime = lifeMoveTime.ToString();
			}
			SaveData.LifeCounter = recoveryTime - (float)diffTimeDouble % recoveryTime;
		}
		return;
	}

	private void LifeRecoveryUpdate() {
		// Unscaled time keeps the timer running while timeScale is changed.
		SaveData.LifeCounter -= Time.unscaledDeltaTime;
		if(SaveData.LifeCounter <= 0) {
			SaveData.LifeCount++;
			// A new period starts only while lives are still below the maximum; at the maximum the
			// counter stops at 0.
			if(SaveData.LifeCount < ServerSave.LifeMax) {
				SaveData.LifeCounter = ServerSave.LifeRecoveryTime;
				SaveData.LifeMoveTime = System.DateTime.Now.ToString();
			}
			else {
				SaveData.LifeCounter = 0;
			}
		}
	}
	public static bool UseLife(int useCount = 1) {
		int remainingCount = SaveData.LifeCount - useCount;
		// If there are not enough lives, it returns false and changes nothing.
		if(remainingCount < 0) {
			return false;
		}
		//最大値が設定されてなくライフカウンターが０以下の時
		//ライフカウンターに再計測する時間をセット
		//移動時間の記録
		if(remainingCount <= ServerSave.LifeMax - 1 && SaveData.LifeCounter <= 0) {
			SaveData.LifeCounter = ServerSave.LifeRecoveryTime;
			SaveData.LifeMoveTime = System.DateTime.Now.ToString();
			Debug.Log("時間計測開始");
		}
		SaveData.LifeCount = remainingCount;
		return true;
	}
	public static void LifeAdd(int addLife) {
		// Adding can push LifeCount past LifeMax. Once the count reaches the maximum, the
		// countdown stops.
		SaveData.LifeCount += addLife;
		if(SaveData.LifeCount >= ServerSave.LifeMax) {
			SaveData.LifeCounter = 0;
		}
	}
	public static string RecoveryTimeCheck() {
		// Adding one second makes the display round up: a counter of 59.4 s shows as "01:00".
		float weightTime = SaveData.LifeCounter + 1;
		if(SaveData.LifeCount >= ServerSave.LifeMax) {
			return string.Empty;
		}
		int min = (int)(weightTime / 60);
		int sec = (int)(weightTime % 60);
		return min.ToString("00") + ":" + sec.ToString("00");
	}
}
