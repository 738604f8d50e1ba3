/*
 * Shows the result of an offline match. ResultStart opens the dialog, turns the rotation parent
 * upside down on a loss, shows hyphen objects by set count, then calls the base. OnEnable hides
 * bt, and a coroutine shows it 2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OffLineBattleResult : Result {
    
    [SerializeField]
    private GameObject resultDialog;

    [SerializeField]
    private GameObject[] winHyphen;

    [SerializeField]
    private GameObject[] losHyphen;

    [SerializeField]
    private GameObject rotationParent;

    [SerializeField]
    private GameObject bt;

    private void OnEnable()
    {
        bt.SetActive(false);

        StartCoroutine(ButtonActive());
    }

    public override void WinResultAction(List<int> playerPointList, List<int> enemyPointList, Color winColor, Color losColor)
    {
        ResultAction(playerPointList, enemyPointList, winColor, losColor);
    }

    public override void LosResultAction(List<int> playerPointList, List<int> enemyPointList, Color winColor, Color losColor)
    {
        ResultAction(playerPointList, enemyPointList, winColor, losColor);
    }

    /// <summary>
    /// Either outcome fills both the win and the lose score tables of the base class with the same
    /// points.
    /// </summary>
    private void ResultAction(List<int> playerPointList, List<int> enemyPointList, Color winColor, Color losColor)
    {
        base.WinResultAction(playerPointList, enemyPointList, winColor, losColor);

        base.LosResultAction(playerPointList, enemyPointList, winColor, losColor);

    }

    public override void ResultStart(bool winIsPlayer,int setCount) {
        resultDialog.SetActive(true);
        if (!winIsPlayer)
        {
            rotationParent.transform.eulerAngles = new Vector3(0f, 0f, 180f);
        }

        // setCount 1 shows hyphens 0 and 1 on both sides, setCount 2 only hyphen 0, and 3 or more
        // none; losHyphen is indexed like winHyphen but is not null-checked.
        if (setCount < 3 && winHyphen != null)
        {
            winHyphen[0].SetActive(true);
            losHyphen[0].SetActive(true);
            if (setCount < 2)
            {
                winHyphen[1].SetActive(true);
                losHyphen[1].SetActive(true);
            }
        }

        base.ResultStart(winIsPlayer,setCount);

    }

    private IEnumerator ButtonActive()
    {
        yield return new WaitForSeconds(2f);
        bt.SetActive(true);
    }
}
