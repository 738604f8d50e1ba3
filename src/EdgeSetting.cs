/*
 * Sets an opponent AI's side-aim values and moves two net posts and a transparent net object. On
 * the first enable it saves the starting local positions of the posts and the net. It then applies
 * the serialized edge values and, if the flag is set, the serialized post positions and net scale.
 * EdgeSet applies values given by a caller and moves the net along z by half of each post's move.
 * EdgeReset, which OnDisable also runs, puts the AI values back to 0.65 and turns side aiming off.
 */
using UnityEngine;

public class EdgeSetting : MonoBehaviour
{
    /// <summary>
    /// These getters return the serialized target values, not the positions saved in OnEnable.
    /// </summary>
    public Vector3 GetDefalutNetSize { get { return netOpacityChengeSize; } }
    public Vector3 NetSurporterDefaultPos { get { return netSurporterChengePosition; } }
    public Vector3 NetSurporterDefaultPos_1 { get { return netSurporterChengetPosition_1; } }

    [SerializeField]
    private EnemyAI enemy;//相手のAI

    [SerializeField]
    bool edgeChange;//エッジパラメータの変更

    [SerializeField]
    private float leftPos = 0.65f;//左サイドの右のエッジの味
    [SerializeField]
    private float rightPos = 0.65f;//右サイドのサイドのエッジの距離

    [SerializeField]
    bool netSizeChange;//ネットコンポーネントの変更
    [SerializeField]
    GameObject netOpacity;//透明なネットオブジェクト

    /// <summary>
    /// The net's local position saved on the first enable; EdgeSet offsets the net's z from it.
    /// </summary>
    Vector3 netDefaultPos = Vector3.zero;
    [SerializeField]
    Vector3 netOpacityChengeSize = new Vector3(1f, 1f, 1f);//変更後の透明なネットオブジェクトのサイズ
    [SerializeField]
    GameObject netSurporter;//支柱オブジェクト1
    [SerializeField]
    GameObject netSurporter_1;//支柱オブジェクト2
    Vector3 netSurporterDefaultPosition = Vector3.zero;//支柱有効時の初期位置
    Vector3 netSurporterDefaultPosition_1 = Vector3.zero;//支柱有効時の初期位置
    bool defaultSaved;
    [SerializeField]
    Vector3 netSurporterChengePosition = new Vector3(0f, -0.6893f, 0f);//変更後の支柱の位置
    [SerializeField]
    Vector3 netSurporterChengetPosition_1= new Vector3(0f, -0.6893f, 0f);//変更後の支柱の位置

    private void OnEnable()
    {
        // Saves the starting positions before any change, since EdgeSet measures its offsets from
        // them. Only the first enable saves them; a later one finds them moved by OnDisable's reset.
        if (!defaultSaved)
        {
            netSurporterDefaultPosition = netSurporter.transform.localPosition;
            netSurporterDefaultPosition_1 = netSurporter_1.transform.localPosition;
            netDefaultPos = netOpacity.transform.localPosition;
            defaultSaved = true;
        }
        
        //エッジパラメータを変える
        if (edgeChange)
        {
            // Right comes first in EgeSet, so rightPos feeds AimSidePositionRight and leftPos
            // feeds AimSidePositionLeft.
            EgeSet(rightPos, leftPos, true);
        }

        //ネットコンポーネントを変える
        if (netSizeChange)
        {

            netSurporter.transform.localPosition = netSurporterChengePosition;
            netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
            netOpacity.transform.localScale = netOpacityChengeSize;
        }

    }

    /// <summary>
    /// エッジスケールの設定
    /// </summary>
    /// <param name="rightEdge">右エッジ</param>
    /// <param name="leftEdge">左エッジ</param>
    /// <param name="surpoterChenge">ネットサポート位置変更の有無</param>
    /// <param name="netsurpoterPos">変更後の網支柱の位置</param>
    /// <param name="netSize">変更後の透明なネットオブジェクトのサイズ</param>
    public void EdgeSet(float rightEdge,float leftEdge,bool surpoterChenge,Vector3 netsurpoterPos, bool surpoterChenge_1, Vector3 netsurpoterPos_1, Vector3 netSize)
    {
        // Side aiming is always turned on here. When no enemy is assigned only this step is
        // skipped, and the net changes below still run.
        EgeSet(rightEdge, leftEdge, true);

        //網支柱の位置変更のあり/なし
        if (surpoterChenge)
        {
            netSurporter.transform.localPosition = netsurpoterPos;
            // Half of the post's z move goes to the net. A post moved from z 0 to 1 gives
            // defaultDistance 1, so the net sits 0.5 beyond its saved z. Abs makes this shift
            // always point toward +z, whichever way the post moved.
            float defaultDistance = Mathf.Abs(netsurpoterPos.z - netSurporterDefaultPosition.z);
            netOpacity.transform.localPosition = new Vector3(netDefaultPos.x, netDefaultPos.y, netDefaultPos.z + (defaultDistance / 2));
        }
        if (surpoterChenge_1)
        {
            netSurporter_1.transform.localPosition = netsurpoterPos_1;
            // The second post shifts the net toward -z. When both posts change, this assignment
            // replaces the first one, so only this shift remains.
            float defaultDistance = Mathf.Abs(netsurpoterPos_1.z - netSurporterDefaultPosition_1.z);
            netOpacity.transform.localPosition = new Vector3(netDefaultPos.x, netDefaultPos.y, netDefaultPos.z - (defaultDistance / 2));
        }

        // When at most one post changed, only half of the z size change is added. With a
        // serialized z of 1 and netSize.z of 3, z becomes 1 + |3-1|/2 = 2. The x and y values
        // always come from netSize.
        if (!surpoterChenge || !surpoterChenge_1)
        {
            netOpacity.transform.localScale = new Vector3(netSize.x, netSize.y, GetDefalutNetSize.z + (Mathf.Abs(netSize.z-GetDefalutNetSize.z) / 2));//網オブジェクトのサイズ変更
        }
        else
        {
            netOpacity.transform.localScale = netSize;//網オブジェクトのサイズ変更
        }

    }

    public void EdgeReset()
    {
        // 0.65 matches the inspector defaults of leftPos and rightPos. False turns the AI's side
        // aiming off.
        EgeSet(0.65f, 0.65f, false);//エッジ値をリセット

        //ネットコンポーネントを変える
        if (netSizeChange)
        {
            netSurporter.transform.localPosition = netSurporterChengePosition;
            netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
            netOpacity.transform.localScale = netOpacityChengeSize;
            // The net goes to a fixed local position, not the one saved in OnEnable.
            netOpacity.transform.localPosition = new Vector3(0,-0.688f,0);
        }
    }
    private void OnDisable()
    {
        EdgeReset();
    }
    /// <summary>
    /// エッジのセット
    /// </summary>
    /// <param name="right">右のエッジ</param>
    /// <param name="left">左のエッジ</param>
    /// <param name="chenge">変更の有無</param>
    private void EgeSet(float right, float left, bool chenge)
    {
        // With no AI assigned the call does nothing, so a scene can use this component without an
        // enemy.
        if (enemy == null)
        {
            return;
        }
        enemy.AimSidePositionRight = right;
        enemy.AimSidePositionLeft = left;
        enemy.AimSidechange = chenge;
    }
}
