/*
 * Schedules Android local notifications for "life full" and "login bonus ready" when the app
 * pauses or quits, and cancels all of them on start and on resume. Update counts
 * LoginBonusManager.LoginRestTimer down in unscaled time, so the bonus delay is current when
 * notifications are scheduled. SetNotification picks the title and messages by the current
 * language. It numbers the scheduled notices from 1 with a running counter.
 */
using UnityEngine;

public class LocalNotificationController : MonoBehaviour
{

    public static string AppTitleJP = "卓球3D";
    public static string AppTitleEN = "Table Tennis 3D";
    public static string Message1JP = "ライフが満タンになりました！";
    public static string Message1EN = "Life has recovered!!";
    public static string Message2JP = "ログインボーナスが受け取れます！";
    public static string Message2EN = "Can now receive login bonus!!";

    /// <summary>
    /// Whole recovery intervals still missing beyond one, plus LifeCounter. For example, with
    /// LifeMax 5, LifeCount 3, recovery 1200 and counter 300: (5 - 1 - 3) * 1200 + 300 = 1500.
    /// </summary>
    public int NoticeTime1 => (ServerSave.LifeMax - 1 - SaveData.LifeCount) * ServerSave.LifeRecoveryTime + (int)SaveData.LifeCounter;
    public int NoticeTime2 => (int)LoginBonusManager.LoginRestTimer;

    /// <summary>
    /// Only when the setting is 1 and life is below the maximum.
    /// </summary>
    public bool IsUseNotice1 => SaveData.Notification1 == 1 && ServerSave.LifeMax > SaveData.LifeCount;
    /// <summary>
    /// Also needs TutorialPlay to be 1 and the bonus receive flag to be set.
    /// </summary>
    public bool IsUseNotice2 => SaveData.Notification2 == 1 && SaveData.TutorialPlay == 1 && LoginBonusManager.ReceiveFlg;

    private void SetNotification()
    {
        // Japanese title by default, replaced below by the language check.
        var title = AppTitleJP;

        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            title = AppTitleJP;
        }
        else
        {
            title = AppTitleEN;
        }

        var notificationCount = 0;

        if (IsUseNotice1)
        {
            var time = NoticeTime1;
            // A delay of zero or less schedules nothing.
            if (time > 0)
            {
                var message = string.Empty;
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    message = Message1JP;
                }
                else
                {
                    message = Message1EN;
                }

                // The ids are 1 and 2 when both notices are set, and 1 when only one is.
                notificationCount++;

                JALNEDOR.LocalNotification.SetNotificationAndroid(notificationCount, title, message, null, null, time, true);
            }
        }

        if (IsUseNotice2)
        {
            var time = NoticeTime2;
            if (time > 0)
            {
                var message = string.Empty;
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    message = Message2JP;
                }
                else
                {
                    message = Message2EN;
                }

                notificationCount++;
                JALNEDOR.LocalNotification.SetNotificationAndroid(notificationCount, title, message, null, null, time, true);
            }
        }
    }

    private void RemoveNotification()
    {
        JALNEDOR.LocalNotification.CancelAllLocalNotifications();
    }

    private void Start()
    {
        RemoveNotification();
    }

    private void Update()
    {
        // Unscaled time, so a time scale of 0 does not stop the bonus countdown.
        LoginBonusManager.LoginRestTimer -= Time.unscaledDeltaTime;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SetNotification();
        }
        else
        {
            // Cleared on resume; they are scheduled again at the next pause or quit.
            RemoveNotification();
        }
    }

    void OnApplicationQuit()
    {
        SetNotification();
    }
}
