/*
 * Serves as the base for match result screens. It holds a score table for the win panel and one
 * for the lose panel, each made of per-set text fields and highlight images, and fills them from
 * per-set point lists. ResultStart is empty here and is overridden by each result screen. The
 * reward region records a watched bonus-coin video and mutes or restores sound around ad playback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;

public class Result : MonoBehaviour {

    public Image[] winScoreBackList_Player;
    public Image[] winScoreBackList_Enemy;
    public Text[] winScoreList_Player;
    public Text[] winScoreList_Enemy;
    public Image[] losScoreBackList_Player;
    public Image[] losScoreBackList_Enemy;
    public Text[] losScoreList_Player;
    public Text[] losScoreList_Enemy;

    /// <summary>
    /// The loop runs to the length of the back-image array, so the text arrays must be at least
    /// that long and enemyPointList as long as playerPointList. Unplayed sets show 0 in losColor
    /// with no highlight. For a played set the higher side gets the highlight and winColor, and a
    /// tie goes to the enemy: 11 to 11 marks the enemy side.
    /// </summary>
    public virtual void WinResultAction(List<int> playerPointList, List<int> enemyPointList, Color winColor, Color losColor)
    {
        for (int i = 0; i < winScoreBackList_Player.Length; ++i)
        {
            if (i >= playerPointList.Count)
            {
                winScoreList_Player[i].text = 0.ToString();
                winScoreList_Enemy[i].text = 0.ToString();
                winScoreBackList_Player[i].gameObject.SetActive(false);
                winScoreBackList_Enemy[i].gameObject.SetActive(false);
                winScoreList_Player[i].color = losColor;
                winScoreList_Enemy[i].color = losColor;
            }
            else
            {
                winScoreList_Player[i].text = playerPointList[i].ToString();
                winScoreList_Enemy[i].text = enemyPointList[i].ToString();
                if (playerPointList[i] > enemyPointList[i])
                {
                    winScoreBackList_Player[i].gameObject.SetActive(true);
                    winScoreBackList_Enemy[i].gameObject.SetActive(false);
                    winScoreList_Player[i].color = winColor;
                    winScoreList_Enemy[i].color = losColor;
                }
                else
                {
                    winScoreBackList_Player[i].gameObject.SetActive(false);
                    winScoreBackList_Enemy[i].gameObject.SetActive(true);
                    winScoreList_Player[i].color = losColor;
                    winScoreList_Enemy[i].color = winColor;
                }
            }
        }
    }

    /// <summary>
    /// Same rules as WinResultAction, applied to the lose panel's arrays.
    /// </summary>
    public virtual void LosResultAction(List<int> playerPointList, List<int> enemyPointList, Color winColor, Color losColor)
    {
        for (int i = 0; i < losScoreBackList_Player.Length; ++i)
        {
            if (i >= playerPointList.Count)
            {
                losScoreList_Player[i].text = 0.ToString();
                losScoreList_Enemy[i].text = 0.ToString();
                losScoreBackList_Player[i].gameObject.SetActive(false);
                losScoreBackList_Enemy[i].gameObject.SetActive(false);
                losScoreList_Player[i].color = losColor;
                losScoreList_Enemy[i].color = losColor;
            }
            else
            {
                losScoreList_Player[i].text = playerPointList[i].ToString();
                losScoreList_Enemy[i].text = enemyPointList[i].ToString();
                if (playerPointList[i] > enemyPointList[i])
                {
                    losScoreBackList_Player[i].gameObject.SetActive(true);
                    losScoreBackList_Enemy[i].gameObject.SetActive(false);
                    losScoreList_Player[i].color = winColor;
                    losScoreList_Enemy[i].color = losColor;
                }
                else
                {
                    losScoreBackList_Player[i].gameObject.SetActive(false);
                    losScoreBackList_Enemy[i].gameObject.SetActive(true);
                    losScoreList_Player[i].color = losColor;
                    losScoreList_Enemy[i].color = winColor;
                }
            }
        }
    }

    /// <summary>
    /// Empty here; each result screen overrides it with its own setup.
    /// </summary>
    public virtual void ResultStart(bool winIsPlayer,int setCount) { }

    #region 報酬関連
    //報酬、実行されたら動画視聴の報酬記録を行う
    protected virtual void GetReward()
    {
        // The title is read at the enum value minus one. Any exception while recording is caught,
        // and the method returns without recording.
        try {
            GameHistory.VideoType videoType = GameHistory.VideoType.ResultBonusCoin;
            GameHistory.InsertVideo(
                GameHistory.VideoTitleArray[(int)videoType - 1],
                (int)videoType, 1, 1, 0, 0, 0, string.Empty, null, null);
        }
        catch {
            return;
        }
    }

    /// <summary>
    /// ビデオ再生後のサウンド再開
    /// </summary>
    protected void VideoCloseAction()
    {
        SoundMuteRelease();
    }

    /// <summary>
    /// ビデオ再生前にサウンドを停止させる
    /// </summary>
    protected void SoundMuteSet()
    {
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }

    /// <summary>
    /// ビデオ再生後にサウンドを再開させる
    /// </summary>
    protected void SoundMuteRelease()
    {
        // Sound comes back through SoundManager.ConfigSet rather than by clearing the two mute
        // flags directly.
        SoundManager.ConfigSet();
    }
    #endregion
}
