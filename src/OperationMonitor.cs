/*
 * Gathers play statistics during a match and adds them to counters in SaveData. The caller arms
 * each check (SpinCheckSet, CrossHit, ServeAdd, EnemyServeCheck) and later resolves it.
 * ResetAction closes a point, and BattleEnd stores the match's average rally length.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperationMonitor : MonoBehaviour
{
	//ラリーの平均をセーブ
	//アウトに当たって返した回数
	//交差した回数
	//アンターの回数
	//ドライブの回数
	//左スピンドライブの回数
	//右スピンドライブの回数

	private float hitPosX;
	/// <summary>
	/// -1 means no spin is being tracked; SpinCheckSet arms the check at 0.
	/// </summary>
	private int spinNumber = -1;
	private List<int> rallyAverageList = new List<int>();
	private int rallyCount = -1;
	private bool crossCheck = true;
	private bool serviceAceCheck = false;
	private bool returnAceCheck = false;

	public void SpinCheckSet()
	{
		spinNumber = 0;
	}

	public void SpinChenge(int spinNumber)
	{
		// Once the value is 3 it cannot change again until SpinCheck counts it and disarms the
		// check.
		if (this.spinNumber == 3 || this.spinNumber < 0) return;
		this.spinNumber = spinNumber;
	}

	public void SpinCheck()
	{
		if(spinNumber < 0) return;
		switch (spinNumber)
		{
			case 0:SaveData.SpinDriveCount++;
				break;
			case 1:SaveData.SpinCurveLeftCount++;
				break;
			case 2:SaveData.SpinCurveRightCount++;
				break;
			case 3:SaveData.SpinCutCount++;
				break;
			default:
				break;
		}
		spinNumber = -1;
	}

	public void OutCheck(bool noHit)
	{
		if(noHit)SaveData.OutHitCount++;

	}

	public void CrossHit(float hitPosX)
	{
		this.hitPosX = hitPosX;
		crossCheck = false;
	}

	public void CrossCheck(float boundPosX)
	{
		if(crossCheck)return;
		// A hit and the following bounce on opposite sides of x = 0 count as a cross; Mathf.Sign
		// treats 0 as positive.
		if(Mathf.Sign(hitPosX) != Mathf.Sign(boundPosX))
		{
			SaveData.CrossHitCount++;
		}
		crossCheck = true;
	}

	public void ServeAdd()
	{
		SaveData.ServeCount++;
		serviceAceCheck = true;
	}

	public void ServiceAceAdd()
	{
		if(serviceAceCheck == false) return;
		SaveData.ServiceAceCount++;
	}
	
	public void EnemyServeCheck()
	{
		returnAceCheck = true;
	}

	public void ServeReturnAdd()
	{
		if (returnAceCheck == false) return;
		SaveData.ServeReturnCount++;
	}

	public void ReturnAceAdd()
	{
		if(returnAceCheck == false) return;
		SaveData.ServeReturnAceCount++;
		returnAceCheck = false;
	}

	public void NonAce()
	{
		serviceAceCheck = false;
		returnAceCheck = false;
	}

	public void RallyAdd()
	{
		rallyCount++;
	}

	public void ResetAction(bool pointIsPlayer = false)
	{
		// A count of zero or less (the first point starts at -1) is not added, so points with no
		// rally do not lower the average.
		if (rallyCount > 0)
		{
			rallyAverageList.Add(rallyCount);
			rallyCount = 0;
		}

		if (pointIsPlayer)
		{
			ServiceAceAdd();
			ReturnAceAdd();
		}
	}

	public void BattleEnd()
	{
		if (rallyAverageList.Count <= 0) return;
		float average = 0;
		for (int i = 0; i < rallyAverageList.Count; i++)
		{
			average += rallyAverageList[i];
		}
		// For example, rallies of 4, 6 and 11 average 7. The average is stored in the current
		// slot, and the slot index cycles through 0 to 9.
		average /= rallyAverageList.Count;
		if (average <= 0) return;
		int number = SaveData.RallyAverageNumber;
		SaveData.RallyAverageRecord(number, average);
		if (number >= 9) number = 0;
		else number++;
		SaveData.RallyAverageNumber = number;
	}
}
