/*
 * Activates one object and deactivates another when a shop button is pressed. For the Life item
 * type, it also shows a live recovery timer every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopActive : MonoBehaviour
{
	[SerializeField]
	private GameObject OnObject;

	[SerializeField]
	private GameObject OffObject;

	[SerializeField]
	private DiamondTextSet.ItemType itemType;

	[SerializeField]
	private GameObject lifeTimeObje;

	[SerializeField]
	private Text lifeRecoveryText;

	private void Update()
	{
		if (itemType == DiamondTextSet.ItemType.Life)
		{
			string recoveryTime = LifeManager.RecoveryTimeCheck();
			lifeRecoveryText.text = recoveryTime;
			// An empty recovery string hides the timer object. SetActive is called only when the
			// state must change.
			if (recoveryTime == string.Empty && lifeTimeObje.activeSelf)
			{
				lifeTimeObje.SetActive(false);
			}
			else if (recoveryTime != string.Empty && !lifeTimeObje.activeSelf)
			{
				lifeTimeObje.SetActive(true);
			}
		}
	}

	public void ActiveButton()
	{
		// Either target may be left unassigned. Null targets are skipped.
		if (OnObject != null)
		{
			OnObject.SetActive(true);
		}
		if (OffObject != null)
		{
			OffObject.SetActive(false);
		}
	}
}
