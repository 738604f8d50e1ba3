/*
 * A jump button for the stage list. InstantiateSet stores a zero-based stage number and shows it
 * one-based (2 shows "3"). The button press passes the stored number to the manager's
 * SelectScroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectScroll : MonoBehaviour
{

    [SerializeField]
    StageSelectManager stageSelectManager;

    [SerializeField]
    Text stageNumberText;

    int selectNumber = 0;

	public void InstantiateSet(int stageNumber)
    {
        stageNumberText.text = (stageNumber+1).ToString();
        selectNumber = stageNumber;
    }

    public void SelectScrollButton()
    {
        stageSelectManager.SelectScroll(selectNumber);
    }
}
