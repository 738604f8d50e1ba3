/*
 * Grants a daily login bonus of coins on a seven-day cycle and shows it in a dialog. Once the
 * tutorial flag is set, Start calls LoginBonusJudge, which asks the server for its time, compares
 * the date with the last saved claim and, if today is unclaimed, saves the date and calls
 * LoginBonusGet. That sets the seven-day reward list, builds the icon row once, and calls Login,
 * which updates the streak counters, pays the day's coins, fills the texts and marks past, current
 * and future icons. Update also runs Login when the static LoginFlg is raised, swaps today's icon
 * to its claimed look after a delay, and pays the bonus a second time after a rewarded video.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusManager : MonoBehaviour
{
    public List<Sprite> giftSpriteList = new List<Sprite>();

    /// <summary>
    /// Item names are indexed by the GiftType value, one entry per type.
    /// </summary>
    public static string[] jpItemNameString = new string[]
    {
        "コイン",
    };
    public static string[] usItemNameString = new string[]
    {
        "Coin",
    };
    /// <summary>
    /// Seconds until the next server midnight, set in LoginBonusJudge; it keeps its large start
    /// value until the server answers.
    /// </summary>
    public static float LoginRestTimer = 999999;

    /// <summary>
    /// The enum value indexes giftSpriteList and both item name arrays.
    /// </summary>
    public enum GiftType
    {
        Diamond1,
    }

    /// <summary>
    /// ログインボーナスを受け取れるかどうか
    /// </summary>
    public static bool ReceiveFlg = false;

    /// <summary>
    /// ログインボーナスを受け取るフラグ
    /// </summary>
    public static bool LoginFlg = false;
    /// <summary>
    /// ログインボーナスを受け取った時刻
    /// </summary>
    public static DateTime LoginTime = new DateTime();

    /// <summary>
    /// ログインボーナス1日分の内容
    /// </summary>
    public class DLB
    {
        public GiftType giftType;   //プレゼントの種類
        public int giftNum = 1;     //プレゼントの数

        public DLB(GiftType giftType, int giftNum)
        {
            this.giftType = giftType;
            this.giftNum = giftNum;
        }
    }
    /// <summary>
    /// ログインボーナスの内容
    /// </summary>
    public static List<DLB> LoginBonusList = new List<DLB>();

    /// <summary>
    /// ログインボーナス画面の親フローア
    /// </summary>
    [SerializeField]
    private GameObject loginBonusDialog;

    /// <summary>
    /// ログインボーナスで獲得できるアイテムの画像を受け取ったアイテムに合わせて変えるため
    /// </summary>
    [SerializeField]
    private Image coinGetImage;

    /// <summary>
    /// 通常入手した時に表示するテキスト
    /// </summary>
    [SerializeField]
    private Text coinGetNumText;

    /// <summary>
    /// 入手した数を入れるテキスト
    /// 追加入手した時用
    /// </summary>
    [SerializeField]
    private Text coinGetNumAddText;

    /// <summary>
    /// 動画で追加入手した時用
    /// </summary>
    [SerializeField]
    private Text coinGetNumVideoText;

    /// <summary>
    /// ログインアイコンに表示する通算ログイン数を表示するテキスト
    /// </summary>
    [SerializeField]
    private Text totalText;
    /// <summary>
    /// 連続ログイン数を表示するテキスト
    /// </summary>
    [SerializeField]
    private Text continuousText;
    /// <summary>
    /// 入手したアイテム数を表示するテキスト
    /// </summary>
    [SerializeField]
    private Text coinGetText;
    /// <summary>
    /// ログインボーナス画面のアイコンオブジェクト
    /// </summary>
    [SerializeField]
    private LoginBonusIcon loginBonusIconOriginal;
    /// <summary>
    /// ログインボーナスのアイコン配列
    /// </summary>
    private List<LoginBonusIcon> loginBonusIconArray;

    /// <summary>
    /// 現在取得できるアイテムオブジェクト
    /// </summary>
    private LoginBonusIcon nowIcon;

    /// <summary>
    /// ログインボーナスのアイテムが7種類だけあるので7で割った余りを出す
    /// </summary>
    private int continiousKeep;

    /// <summary>
    /// Counts down 0.05 per frame in Update; after being set to 1, the claimed-icon swap waits
    /// until it passes -1, about 40 frames later.
    /// </summary>
    private float timer;

    /// <summary>
    /// ログインボーナスを取得した時用のフラグ
    /// </summary>
    private bool loginFlg;

    /// <summary>
    /// The day's coin amount, paid again by RewardCheck after a rewarded video.
    /// </summary>
    private int lastGetCoinNum;

    [SerializeField]
    private GameObject hintAdMobDialog;

    [SerializeField]
    private GameObject rewardGetDialog;
    /// <summary>
    /// Set by the ad callback and consumed in Update, so the payout runs in the frame loop.
    /// </summary>
    private bool videoShown;

    void Start()
    {
        // The bonus check is skipped until the tutorial flag equals 1.
        if (SaveData.TutorialPlay == 1)
        {
            LoginBonusJudge();
        }
    }

    /// <summary>
    /// 現在ログインしている日付より現在日がなければ実行する
    /// </summary>
    void Login(bool isGet)
    {
        // コインを獲ったときなら acquisition (拾う)　は true で入ってくる
        if (loginBonusDialog.activeSelf)
        {
            // Closed first so it only reappears below when a bonus is actually granted.
            loginBonusDialog.SetActive(false);
        }
        // Without a reward list there is nothing to pay or index, so nothing else runs.
        if (LoginBonusList == null || LoginBonusList.Count <= 0)
        {
            return;
        }

        if (isGet)
        {
            // 動画ライフ回数を回復
            SaveData.VideoLifeCount = ServerSave.LifeVideoMax;
            // ロック解除
            loginFlg = true;
            // Starts the delay before today's icon shows as claimed.
            timer = 1f;

            SaveData.FirstLoginAction = 1;

            SaveData.ContinuousLogin++;
            // 8日目になったら1に戻す
            SaveData.ContinuousLoginSub++;

            // ContinuousLogin grows without limit while ContinuousLoginSub wraps from 8 back to 1,
            // keeping it a 1-based index into the seven-entry list.
            if (SaveData.ContinuousLoginSub >= 8)
            {
                SaveData.ContinuousLoginSub = 1;
            }

            SaveData.TotalLogin++;

            // カレントストリーク
            DLB temporaryLoginBonus = LoginBonusList[SaveData.ContinuousLoginSub - 1];
            // The enum value indexes the sprite list and both name arrays.
            int temporaryLoginBonusType = (int)temporaryLoginBonus.giftType;
            int temporaryLoginBonusNum = temporaryLoginBonus.giftNum;
            string temporaryLoginBonusMessage = string.Empty;

            // Coin
            coinGetImage.sprite = giftSpriteList[(int)temporaryLoginBonus.giftType];
            // 画像の横に表示する入手数
            coinGetNumText.text = "×" + temporaryLoginBonusNum.ToString();
            // 追加入手した時用
            coinGetNumAddText.text = "×" + temporaryLoginBonusNum.ToString();
            coinGetNumVideoText.text = "×" + temporaryLoginBonusNum.ToString();

            // Remembered for the video double-up in RewardCheck.
            lastGetCoinNum = temporaryLoginBonusNum;
            // 下に表示するアイテム名
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    temporaryLoginBonusMessage = jpItemNameString[temporaryLoginBonusType];
                    break;
                case Language.LANGUAGE.English:
                    temporaryLoginBonusMessage = usItemNameString[temporaryLoginBonusType];
                    break;
                // Languages other than Japanese and English fall back to the Japanese name.
                default:
                    temporaryLoginBonusMessage = jpItemNameString[temporaryLoginBonusType];
                    break;
            }

            switch (temporaryLoginBonusType)
            {
                // Coin
                case (int)GiftType.Diamond1:
                    // Diamond1 is the only gift type and it pays coins.
                    SaveData.CoinCount += temporaryLoginBonusNum;
                    break;
            }

            // For languages other than these two, the three texts keep their previous contents.
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    totalText.text = "通算ログイン\n" + SaveData.TotalLogin + "日目";
                    continuousText.text = "連続ログイン日数 " + SaveData.ContinuousLogin + "日目";

                    coinGetText.text = temporaryLoginBonusMessage + "を" + temporaryLoginBonusNum + "個ゲットしました！";
                    break;
                case Language.LANGUAGE.English:
                    totalText.text = "Login Day " + SaveData.TotalLogin + " !";
                    continuousText.text = "Consecutive Login Bonus!  Login Day " + SaveData.ContinuousLogin + " !";
                    coinGetText.text = "You got " + temporaryLoginBonusNum + " " + temporaryLoginBonusMessage + " !";
                    break;
            }

            if (!loginBonusDialog.activeSelf)
            {
                loginBonusDialog.SetActive(true);
            }

            Debug.Log("<color=#e0ffff>【ログインボーナス】" + temporaryLoginBonusMessage + "を" + temporaryLoginBonusNum + "個入手</color>");
        }

        // 連続ログインを何日続けたか
        // もし日数が７で割ることなら７で割った余りは０になるから０だったら７を入れる
        // ０になる時は７日目以降の時だけだから ０＝７を入れればずっと７で割った余りを算出できる
        if (SaveData.ContinuousLogin % 7 == 0)
        {
            // For a streak that is a multiple of 7 the remainder is 0, so index 6 is used;
            // otherwise it is the remainder minus 1, e.g. a streak of 10 gives 2.
            continiousKeep = 6;
        }
        else
        {
            continiousKeep = SaveData.ContinuousLogin % 7 - 1;
        }

        // Icons before today's index get the claimed look (object3); today's and later ones get
        // the unclaimed look (object1).
        for (int i = 0, length = loginBonusIconArray.Count; i < length; i++)
        {
            if (loginBonusIconArray[i] == null) continue;

            if (i == SaveData.ContinuousLoginSub - 1)
            {
                nowIcon = loginBonusIconArray[i];
            }

            if (i >= SaveData.ContinuousLoginSub - 1)
            {
                nowIcon = loginBonusIconArray[i];
                loginBonusIconArray[i].object1.SetActive(true);
                loginBonusIconArray[i].object2.SetActive(false);
                loginBonusIconArray[i].object3.SetActive(false);
            }

            if (i < SaveData.ContinuousLoginSub - 1)
            {
                loginBonusIconArray[i].object1.SetActive(false);
                loginBonusIconArray[i].object2.SetActive(false);
                loginBonusIconArray[i].object3.SetActive(true);
            }
        }

        // Coin graphics are hidden on already claimed days and shown from today on.
        for (int i = 0, length = loginBonusIconArray.Count; i < length; i++)
        {
            if (loginBonusIconArray[i] == null) continue;

            if (i < SaveData.ContinuousLoginSub - 1)
            {
                loginBonusIconArray[i].coinParent.gameObject.SetActive(false);
            }
            else
            {
                loginBonusIconArray[i].coinParent.gameObject.SetActive(true);
            }
        }
        // Flushes pending PlayerPrefs writes to disk.
        PlayerPrefs.Save();
    }

    void Update()
    {
        // Clearing the static flag before the call makes each raise of the flag grant a bonus
        // once.
        if (LoginFlg == true)
        {
            LoginFlg = false;
            Login(true);
            Debug.Log("【ログインボーナス判定】 判定時 " + LoginTime);
        }

        // Decremented per frame, not by elapsed time, so the delay varies with frame rate.
        timer -= 0.05f;
        // 一定時間後に今日のアイコンを取得済み表示に切り替える
        if (loginFlg && timer < -1)
        {
            // Today's icon switches to object2, and this is reapplied every frame while loginFlg
            // stays true.
            loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object1.SetActive(false);
            loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object2.SetActive(true);
            loginBonusIconArray[SaveData.ContinuousLoginSub - 1].object3.SetActive(false);
        }

        RewardCheck();
    }

    /// <summary>
    /// 受け取ったログインボーナスと現在時刻を元に、日付が変更されたかを調べてログインボーナスを付与する
    /// </summary>
    /// <param name="loginTime"></param>
    public static void BonusLogin(DateTime loginTime)
    {
    }

    /// <summary>
    /// ログインボーナス受取可能かを調べる
    /// </summary>
    private void LoginBonusJudge()
    {
        // The first callback receives the server JSON; the second one only logs.
        JALNEDOR.UserDataManager.Login
        (
            (json) =>
            {
                // Set as soon as the server answers, whether or not a bonus is granted. Below, the
                // midnight after the server time minus the server time gives LoginRestTimer, e.g.
                // 22:30 leaves 5400 seconds.
                ReceiveFlg = true;
                
                // サーバー時刻
                DateTime serverDateTime = DateTime.Parse(json.serverDateTime);
                // 日付が変わる時刻
                DateTime tomorrow = serverDateTime + new TimeSpan(1, 0, 0, 0);
                // 残り秒数を計算しておく
                LoginRestTimer = (float)(new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day) - serverDateTime).TotalSeconds;

                // 最後にログインボーナスを受け取ったDateTime
                string lastGetString = SaveData.LoginBonusGetDate;
                bool isGeted = false;
                // Defaulting to the server time has no effect on its own, because the check below
                // also requires a saved string.
                DateTime lastGetTime = serverDateTime;

                if (!string.IsNullOrEmpty(lastGetString))
                {
                    // Parsed with the invariant culture, as the date is written below, so the
                    // saved text reads back the same on any device locale.
                    lastGetTime = DateTime.Parse(lastGetString, CultureInfo.InvariantCulture);
                }

                // The whole date is compared, so the same day number in another month is not
                // treated as already taken.
                if (lastGetTime.Date == serverDateTime.Date && !string.IsNullOrEmpty(lastGetString))
                {
                    isGeted = true;
                    Debug.Log("日付が変更されていない");
                }

                // No bonus is granted without a user that has a generated ID, or when today's
                // bonus was already taken.
                if (json.user == null || string.IsNullOrEmpty(json.user.generateId) || isGeted)
                {
                    Debug.Log("ログインボーナス：受け取れない");
                    return;
                }

                Debug.Log($"ログインボーナス：受け取れる");
                // The claim date is saved before the bonus is granted.
                SaveData.LoginBonusGetDate = serverDateTime.ToString(CultureInfo.InvariantCulture);

                LoginBonusGet();
            },
            () => 
            {
                Debug.Log("ログインボーナス：受け取れない");
            }
        );
    }

    public void LoginBonusGet()
    {
        // 7日分のボーナス内容
        var giftsProv = new List<DLB>();

        // Seven coin entries, one per day of the cycle; ContinuousLoginSub selects among them.
        giftsProv.Add(new DLB(GiftType.Diamond1, 20));
        giftsProv.Add(new DLB(GiftType.Diamond1, 20));
        giftsProv.Add(new DLB(GiftType.Diamond1, 30));
        giftsProv.Add(new DLB(GiftType.Diamond1, 20));
        giftsProv.Add(new DLB(GiftType.Diamond1, 20));
        giftsProv.Add(new DLB(GiftType.Diamond1, 30));
        giftsProv.Add(new DLB(GiftType.Diamond1, 50));

        LoginBonusList = giftsProv;

        // The template icon stays hidden; only its copies are shown.
        loginBonusIconOriginal.gameObject.SetActive(false);

        // コインオブジェクトが作られているかを確認して、作られていない時は作る
        if (loginBonusIconArray == null || loginBonusIconArray.Count == 0)
        {
            // Icons are built only once per manager, so a repeat call reuses the existing row.
            loginBonusIconArray = new List<LoginBonusIcon>();

            for (int i = 0, length = LoginBonusList.Count; i < length; i++)
            {
                LoginBonusIcon icon = Instantiate(loginBonusIconOriginal);
                // 親を指定する
                icon.transform.SetParent(loginBonusIconOriginal.transform.parent);
                // 元のアイコンと大きさを合わせる
                icon.transform.localScale = loginBonusIconOriginal.transform.localScale;
                // 元のアイコンと位置を合わせる
                icon.transform.position = loginBonusIconOriginal.transform.position;
                loginBonusIconArray.Add(icon);
                // Each copy shows its day's amount and gift sprite.
                loginBonusIconArray[i].numText.text = "x" + LoginBonusList[i].giftNum;
                loginBonusIconArray[i].giftImage.sprite = giftSpriteList[(int)LoginBonusList[i].giftType];
                icon.gameObject.SetActive(true);
            }
        }
        // Restarts the claimed-icon delay.
        timer = 1;
        Login(true);

        // Reports the claim to the server without callbacks.
        JALNEDOR.UserDataManager.LoginGetSend(null, null);
    }

    public void VideoShow()
    {
        // Hands GetItem, SoundMuteSet and VideoCloseAction to the ad player, which decides when
        // each one runs.
        AdReward.Instance.RewardStart
		(
			GetItem,
			SoundMuteSet,
			VideoCloseAction
		);
    }

    public void GetItem()
    {
        videoShown = true;
    }

    void RewardCheck()
    {
        if(videoShown)
        {
            videoShown = false;
            // Pays the same amount as today's bonus a second time.
            SaveData.CoinCount += lastGetCoinNum;

            hintAdMobDialog.gameObject.SetActive(false);
            loginBonusDialog.gameObject.SetActive(false);
            rewardGetDialog.gameObject.SetActive(true);
		
			// Logging the video view is best effort: any exception is swallowed, so the payout and
			// dialog changes above stand.
			try
			{
				JALNEDOR.GameHistory.VideoType videoType = JALNEDOR.GameHistory.VideoType.LoginBonusAgain;
				// VideoTitleArray is read at the enum value minus 1.
				JALNEDOR.GameHistory.InsertVideo
				(
					JALNEDOR.GameHistory.VideoTitleArray[(int) videoType - 1],
					(int) videoType,
					1,
					1,
					0,
					0,
					0,
					""
				);
			}
			catch{}
        }
    }

    /// <summary>
    /// 動画再生終了時の処理
    /// </summary>
    private void VideoCloseAction()
    {
        SoundMuteRelease();
    }

    /// <summary>
    /// サウンドミュート開始
    /// </summary>
    private void SoundMuteSet()
    {
        // Mutes both music and effects during the video.
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }

    /// <summary>
    /// サウンドミュート解除
    /// </summary>
    private void SoundMuteRelease()
    {
        // Sound is restored through ConfigSet, not by clearing the two flags set in SoundMuteSet.
        SoundManager.ConfigSet();
    }
}
