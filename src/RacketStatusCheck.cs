/*
 * Fills a racket's four stat meters as fractions of rank maxima, with a second meter per stat
 * showing the value after level bonuses.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacketStatusCheck : MonoBehaviour
{
	[SerializeField]
	private Image powerMeterImage;
	[SerializeField]
	private Image powerUPMeterImage;
	[SerializeField]
	private Image spinMeterImage;
	[SerializeField]
	private Image spinUPMeterImage;
	[SerializeField]
	private Image controlMeterImage;
	[SerializeField]
	private Image controlUPMeterImage;
	[SerializeField]
	private Image staminaMeterImage;
	[SerializeField]
	private Image staminaUPMeterImage;

	public void ParameterChenge(int racketNumber)
	{
		RacketModelData data = RacketData.racketModlData[racketNumber];
		float powerMax = RacketData.PowerMaxRank;
		float spinMax = RacketData.PowerMaxRank;
		float controlMax = RacketData.StaminaMaxRank;
		float staminaMax = RacketData.StaminaMaxRank;
		float power = data.power;
		float spin = data.spin;
		float control = data.control;
		float stamina = data.stamina;
		float powerPer = power / powerMax;
		float spinPer = spin / spinMax;
		float controlPer = control / controlMax;
		float staminaPer = stamina / staminaMax;
		int level = SaveData.RacketLevelLoad(data.racketID);
		float powerPerUp = 0;
		float spinPerUp = 0;
		float controlPerUp = 0;
		float staminaPerUp = 0;
		// At level 0 the upgrade meters stay empty. Otherwise each meter adds level times the
		// per-level bonus, e.g. power 3, level 2, bonus 0.5 and max 5 give (3 + 1) / 5 = 0.8.
		if (level >= 1)
		{
			powerPerUp = (power + (level * data.powerUPVolume)) / powerMax;
			spinPerUp = (spin + (level * data.spinUPVolume)) / spinMax;
			controlPerUp = (control + (level * data.controlUPVolume)) / controlMax;
			staminaPerUp = (stamina + (level * data.staminaUPVolume)) / staminaMax;
		}
		powerMeterImage.fillAmount = powerPer;
		powerUPMeterImage.fillAmount = powerPerUp;
		spinMeterImage.fillAmount = spinPer;
		spinUPMeterImage.fillAmount = spinPerUp;
		controlMeterImage.fillAmount = controlPer;
		controlUPMeterImage.fillAmount = controlPerUp;
		staminaMeterImage.fillAmount = staminaPer;
		staminaUPMeterImage.fillAmount = staminaPerUp;
	}
}
