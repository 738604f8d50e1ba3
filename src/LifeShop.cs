/*
 * Drives the life recovery dialog, which refills lives either by spending coins or by watching a
 * rewarded video. OnEnable decides whether the video offer is shown and resets the sub-dialogs.
 * Start sets the purchase amount and price labels once. Successful refills show a result dialog
 * and write a history record. Every dialog toggle goes through OldMainManager.DialogActive.
 */
using JALNEDOR;
using UnityEngine;
using UnityEngine.UI;

public class LifeShop : MonoBehaviour
{
	[SerializeField]
	private Text lifeVolumeText;

	[SerializeField]
	private Text priceText;

	[SerializeField]
	private Animator canvasGroup;

	[SerializeField]
	private GameObject coinShopDialog;

	[SerializeField]
	private GameObject videoOn;

	[SerializeField]
	private GameObject videoOff;

	[SerializeField]
	private GameObject coinUseDialog;

	[SerializeField]
	private GameObject videoCheckDialog;

	[SerializeField]
	private GameObject lifeAddCheckDialog;

	[SerializeField]
	private Text lifeAddText;

	/// <summary>
	/// The default of 3 is replaced by ServerSave.LifeMax in Start, so purchases add that value.
	/// </summary>
	private int LifeVolume = 3;

	private void OnEnable()
	{
		OldMainManager.BackHideAdd(base.gameObject);
		// The video offer needs a remaining video count and room for the 2 lives GetReward adds.
		// For example, with LifeMax 5 it is shown only while LifeCount is 3 or less.
		if (SaveData.VideoLifeCount >= 1 && SaveData.LifeCount <= ServerSave.LifeMax - 2)
		{
			videoOn.SetActive(true);
			videoOff.SetActive(false);
		}
		else
		{
			videoOn.SetActive(false);
			videoOff.SetActive(true);
		}
		coinUseDialog.SetActive(false);
		lifeAddCheckDialog.SetActive(false);
		// UnscaledTime lets this Animator play even when Time.timeScale is 0.
		canvasGroup.updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	private void Start()
	{
		// Unity runs OnEnable before Start on the first activation. These labels are set once and
		// not refreshed on later enables.
		LifeVolume = ServerSave.LifeMax;
		lifeVolumeText.text = "+" + LifeVolume.ToString();
		priceText.text = ServerSave.LifePurchasePrice.ToString() ;
	}

	public void LifePurchase()
	{
		int num = ServerSave.LifePurchasePrice;
		// Without enough coins, the coin shop opens and every life dialog, including this one, is
		// closed. Nothing is charged.
		if (SaveData.CoinCount < num)
		{
			coinShopDialog.SetActive(true);
			LifeRecoveryDialogOff();
			CoinUseDialogOff();
			VideoCheckDialogOff();
			LifeAddCheckDialogOff();
			return;
		}
		// Lives are added before the coins are deducted. The history call below therefore receives
		// the balance after payment.
		LifeManager.LifeAdd(LifeVolume);
		SaveData.CoinCount -= num;
		CoinUseDialogOff();
		if (Language.NowLanguage == Language.LANGUAGE.Japanese)
		{
			lifeAddText.text = "ピンポン玉が5個増えました。";
		}
		else
		{
			lifeAddText.text = "5 ping-pong balls have increased.";
		}
		LifeAddCheckDialogOn();
		GameHistory.InsertDiamondUse("ライフ", 2, num, SaveData.CoinCount, LifeVolume);
	}

	public void VideoRecovery()
	{
		// Passes three callbacks: GetReward when the reward is earned, SoundMuteSet for the start
		// of the ad, and VideoCloseAction when the ad closes.
		AdReward.Instance.RewardStart(GetReward, SoundMuteSet, VideoCloseAction);
	}

	private void GetReward()
	{
		LifeManager.LifeAdd(2);
		SaveData.VideoLifeCount--;
		// Clamps the remaining video count at zero if it was already zero before the decrement.
		if (SaveData.VideoLifeCount < 0)
		{
			SaveData.VideoLifeCount = 0;
		}
		VideoCheckDialogOff();
		if (Language.NowLanguage == Language.LANGUAGE.Japanese)
		{
			lifeAddText.text = "ピンポン玉が2個増えました。";
		}
		else
		{
			lifeAddText.text = "2 ping-pong balls have increased.";
		}
		LifeAddCheckDialogOn();
		// Any exception from the history write is swallowed. The lives and the count change above
		// are kept either way.
		try
		{
			GameHistory.VideoType videoType = GameHistory.VideoType.LifeRepair;
			// The title array is indexed by the enum value minus one, so the enum value 1 maps to
			// index 0.
			GameHistory.InsertVideo(GameHistory.VideoTitleArray[(int)(videoType - 1)], (int)videoType, 1, 1);
		}
		catch
		{
		}
	}

	private void VideoCloseAction()
	{
		SoundMuteRelease();
	}

	private void SoundMuteSet()
	{
		SoundManager.Mute.Bgm = true;
		SoundManager.Mute.Se = true;
	}

	private void SoundMuteRelease()
	{
		// Sound is restored by calling SoundManager.ConfigSet, not by clearing the two mute flags
		// set in SoundMuteSet.
		SoundManager.ConfigSet();
	}

	public void LifeRecoveryDialogOff()
	{
		DialogActive(false, base.gameObject);
	}

	public void CoinUseDialogOn()
	{
		DialogActive(true, coinUseDialog);
	}

	public void CoinUseDialogOff()
	{
		DialogActive(false, coinUseDialog);
	}

	public void VideoCheckDialogOn()
	{
		DialogActive(true, videoCheckDialog);
	}

	public void VideoCheckDialogOff()
	{
		DialogActive(false, videoCheckDialog);
	}

	public void LifeAddCheckDialogOn()
	{
		DialogActive(true, lifeAddCheckDialog);
	}

	public void LifeAddCheckDialogOff()
	{
		DialogActive(false, lifeAddCheckDialog);
	}

	private void DialogActive(bool on, GameObject dialogObje)
	{
		OldMainManager.DialogActive(on, dialogObje);
	}
}
