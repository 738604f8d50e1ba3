/*
 * Places one spin-challenge spot at one of three preset positions and connects its breakable child
 * to the checker and the controller. The block child is moved back along z by a distance chosen by
 * training level.
 */
using UnityEngine;

/// <summary>
/// スピンをかけるスポット
/// </summary>
public class SpinCheckObje : MonoBehaviour
{
    //オブジェの位置
    public Vector3[] positions = new Vector3[3] {new Vector3(0, 1, 1.2f), new Vector3(-0.5f, 1, 1.2f), new Vector3(0.5f, 1, 1.2f) };
    //プレハブに指定
    //オブジェの番号
    private int rootNumber;
    [SerializeField] private GameObject block;
    [SerializeField] private SpinBreakObje breakObje;
    [SerializeField] private float[] breakObjDistance;

    /// <summary>
    /// スピンをかけるスポットを設置
    /// </summary>
    /// <param name="number">オブジェの番号</param>
    /// <param name="check">チェッククラス</param>
    /// <param name="gameController">コントローラ</param>
    public void SpinObjeSet(int number, TrainingCheck check, TrainingGameController gameController)
    {
        rootNumber = number;
        // number must be 0 to 2, because positions has three entries. TrainingCheck.SpinCheckSet
        // maps its aim index into that range.
        transform.position = positions[rootNumber];
        breakObje.check = check;
        breakObje.gameControllerBase = gameController;
        block.transform.localPosition = new Vector3(0, -0.08f, -breakObjDistance[TrainingGameController.trainingLevel]);
    }
}
