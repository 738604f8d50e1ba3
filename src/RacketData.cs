/*
 * Holds racket data in two forms: per-instance parallel lists (IDs, names, four ranks, purchase
 * IDs, model numbers) that [Serializable] lets go to and from JSON, and static fields that
 * describe the one racket currently in use. The static racketModlData array is the fixed catalog
 * of models. RacketModelManager.Initialize reads one catalog entry and writes the static id, names
 * and ranks from it. The RacketLoad methods read one index from the lists and also overwrite the
 * matching static field, so calling them changes the current id or name that other code sees.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ラケットデータを記録
/// 1.基本的にここを通して処理する
/// </summary>
[Serializable]
public class RacketData
{
    //jsonのシリアル化に必要

    /// <summary>
    /// ラケットID
    /// </summary>
    public List<int> racketIDList;

    /// <summary>
    /// ラケット名
    /// </summary>
    public List<string> nameList;

    /// <summary>
    /// ラケット名（英語）
    /// </summary>
    public List<string> nameEngList;

    /// <summary>
    /// パワーランク
    /// </summary>
    public List<float> powerRankList;

    /// <summary>
    /// スピンランク
    /// </summary>
    public List<float> spinRankList;

    /// <summary>
    /// スタミナランク
    /// </summary>
    public List<float> staminaRankList;

    /// <summary>
    /// コントロールランク
    /// </summary>
    public List<float> controlRankList;

    /// <summary>
    /// ラケット購入ID
    /// </summary>
    public List<int> purchaseID;

    /// <summary>
    /// ラケットモデルナンバー
    /// </summary>
    public List<int> modelNumber;
    /// <summary>
    /// ラケットID
    /// </summary>
    [NonSerialized]
    public static int id;
    /// <summary>
    /// ラケット名
    /// </summary>
    [NonSerialized]
    public static string name;
    /// <summary>
    /// ラケット名（英語）
    /// </summary>
    [NonSerialized]
    public static string nameEng;
    /// <summary>
    /// ラケットデータ
    /// </summary>
    /// <param name="racketIDList"></param>
    /// <param name="nameList"></param>
    /// <param name="nameEngList"></param>
    /// <param name="powerRankList"></param>
    /// <param name="spinRankList"></param>
    /// <param name="staminaRankList"></param>
    /// <param name="controlRankList"></param>
    /// <param name="modelNumber"></param>
    public RacketData(List<int> racketIDList, List<string> nameList, List<string> nameEngList, List<float> powerRankList,List<float> spinRankList,List<float> staminaRankList,List<float> controlRankList, List<int> modelNumber)
    {
        // Lists are reference types, so the caller's lists are stored as they are and later
        // changes to them show through here; purchaseID is not among the parameters.
        this.racketIDList = racketIDList;
        this.nameList = nameList;
        this.nameEngList = nameEngList;
        this.powerRankList = powerRankList;
        this.spinRankList = spinRankList;
        this.staminaRankList = staminaRankList;
        this.controlRankList = controlRankList;
        this.modelNumber = modelNumber;
    }
    #region ラケットの固定数値
    /// <summary>
    /// パワーランク
    /// </summary>
    [NonSerialized]
    public static float powerRank = 1;
    /// <summary>
    /// スピンランク
    /// </summary>
    [NonSerialized]
    public static float spinRank = 1;
    /// <summary>
    /// スタミナランク
    /// </summary>
    [NonSerialized]
    public static float staminaRank = 1;
    /// <summary>
    /// コントロールランク
    /// </summary>
    [NonSerialized]
    public static float controlRank = 1;

    /// <summary>
    /// パワーランクの最大値
    /// </summary>
    [NonSerialized]
    public static readonly float PowerMaxRank = 60;
    /// <summary>
    /// スタミナランクの最大値
    /// </summary>
    [NonSerialized]
    public static readonly float StaminaMaxRank = 20;

    /// <summary>
    /// レベルリミット
    /// </summary>
    public static readonly int maxLevel = 9;

    #endregion
    #region ラケットのモデルデータ

    /// <summary>
    /// Code elsewhere indexes this array by position, not by ID, so index 0 is the racket granted
    /// when none is recorded as open, and reordering entries changes which model a saved selection
    /// points to. Entries pass different numbers of trailing arguments, so the constructor's last
    /// parameters are optional.
    /// </summary>
    public static RacketModelData[] racketModlData = new RacketModelData[]
    {
        //0.未解放 1.コモン 2.トレード 3.エキスパート 4.テクニシャン
        new RacketModelData(1,1,"コモン1200","Comon1200",11.57f,7.7f,8.75f,9.6f,0,0,0,0,0,0),
        new RacketModelData(2, 0, "クラシカルペン", "ClassicalPen",8.45f,26.25f,5.75f,10.5f,0, 0, 0, 0, 0),
        new RacketModelData(3, 2, "タフフレームFL", "ToughFrameFL",21.71f,23.625f,10.65f,4.25f,0, 0, 0, 0, 0),
        new RacketModelData(4, 3, "スピードAN", "SpeedAN",29.12f,17.15f,7.6f,10.3f,0, 0, 0, 0, 0),
        new RacketModelData(5, 4, "シールドカーボン", "ShieldCarbon",26.78f,31.675f,11.15f,8.5f,0, 0, 0, 0, 0),
        new RacketModelData(6, 1, "シェーク2000ST", "Shake2000",22.1f,35.175f,11.25f,15.2f,0, 0, 0, 0, 0),
        new RacketModelData(7, 0, "ハイスピード20", "HighSpeed20",42.9f,28.7f,15.5f,8.8f,0, 0, 0, 0, 0),
        new RacketModelData(8, 3, "ワールド・パフォーマンス", "World・Performance",39.52f,43.75f,16.5f,13.8f,0, 0, 0, 0, 0, 1),
        new RacketModelData(9, 2, "MIYABI 15 FL", "MIYABI 15 FL",37.7f,61.25f,15,17,0, 0, 0, 0, 0, 1),
        new RacketModelData(10, 1, "シューティングスターST", "ShootingStarST",50.7f,50.75f,19.5f,15.5f,0, 0, 0, 0, 0, 2),
        new RacketModelData(11, 1, "ストレイドインパクト20ST", "StrayedImpact20ST",16.5f,12.25f,5.15f,5.2f,1, 1.36f, 0.13f, 0.85f, 0.45f),
        new RacketModelData(12, 1, "ドッグスタンプAM-1", "DogStampAM",5.25f,6.5f,8.25f,4.2f,1, 2.55f, 2.1f, 0.6f, 1.2f),
        new RacketModelData(13, 2, "ハイグリップ 19 FL", "HighGrip19FL",12.5f,25.25f,12.6f,10.1f,1, 0.95f, 1.2f, 0.6f, 0.7f),
        new RacketModelData(14, 0, "プロテクト10", "Protects10",15.6f,7.5f,7.1f,6.95f,1, 0.65f, 0.83f, 1.29f, 0.5f),
        new RacketModelData(15, 4, "シンプルマークPeCH", "SimpleMarkPeCH",7.5f,6.2f,9.5f,17f,1, 0.6f, 0.7f, 0.8f, 0.3f),
        new RacketModelData(16, 2, "スティッキードットFL", "StickyDotsFL",14.5f,31.5f,11.25f,6.15f,1, 0.26f, 2.1f, 0.4f, 0.3f),
        new RacketModelData(17, 1, "コントロールラインST", "ControlRineST",31.5f,10.2f,6.5f,3.25f,1, 1.98f, 0.65f, 0.5f, 1.1f),
        new RacketModelData(18, 2, "ナチュラルスターFL-200", "NaturalStars2000FL",24.26f,21.5f,4.5f,12.5f,1, 0.8f, 1.2f, 1.1f, 0.4f),
        new RacketModelData(19, 4, "ホットインパルス3000", "HotImpulse3000",42,16,6.5f,5.7f,1, 0.6f, 1.9f, 0.15f, 0.26f),
        new RacketModelData(20, 0, "スタティスティックスPe", "Statistics10Pe",21f,16f,7.8f,19f,1, 1.32f, 2.1f, 0, 0.1f),
        new RacketModelData(21, 4, "ハイパワーEX", "HighPowerEX",52f,1.25f,12.25f,3f,1, 0.8f, 0.4f, 0.6f, 0.8f),
        new RacketModelData(22, 3, "ソフトストライプ15AN", "SoftStripe15AN",12.5f,8.6f,4.5f,8.2f,1, 4.1f, 1.9f, 0.2f, 0.4f),
        new RacketModelData(23, 1, "テラー10STEX", "Teller10STEX",5f,2f,5f,5f,1, 4.8f, 3.4f, 1.3f, 0.4f, 1),
        new RacketModelData(24, 0, "モダンアロー2", "ModernArrow2",32f,28f,12f,13f,1, 1.6f, 0.6f, 0.2f, 0.5f, 1),
        new RacketModelData(25, 0, "エンシェントウェーブ", "AncientWave",10f,2.1f,6f,20f,1, 3.2f, 3.8f, 0.6f, 0f, 1),
        new RacketModelData(26, 3, "コンテンポラリーウェーブAN", "ContemporaryWaveAN",35f,40f,12f,15f,1, 0.7f, 0.8f, 0.6f, 0.1f, 1),
        new RacketModelData(27, 0, "グリッター16", "Glitter16",24f,26f,18f,16f,1, 1.6f, 1.5f, 0.2f, 0.4f, 1),
        new RacketModelData(28, 3, "ハイチェックAN-1000", "HighCheckAN-1000",36f,12f,11f,8f,1, 1.1f, 2.3f, 0.7f, 0.6f, 1),
        new RacketModelData(29, 2, "ハルジオン1200FL", "Haruzion1200FL",28f,29f,6.5f,7.2f,1, 1.3f, 1.3f, 1f, 1f, 1),
        new RacketModelData(30, 2, "エンドレス20FL-4", "Endless20FL-4",14.5f,8.2f,14f,16f,1, 3.1f, 1.2f, 0.6f, 0.4f),
        new RacketModelData(31, 3, "ラフスピンEX", "RoughSpinEX",5.5f,48f,11.25f,2.6f,1, 1.9f, 0.6f, 0.87f, 1.73f, 1),
        new RacketModelData(32, 4, "SEIRYU20", "SEIRYU20",30f,32f,14.6f,18f,1, 1.1f, 1.7f, 0.1f, 0.1f, 1),
        new RacketModelData(33, 4, "スクエアファントム2000", "SquarePhantom2000",35f,35f,8f,12f,1, 1.4f, 0.6f, 1.1f, 0.6f, 1),
        new RacketModelData(34, 1, "雪中花18ST", "SnowFlower18ST",43f,24f,7f,16f,1, 0.6f, 2.4f, 0.6f, 0.1f, 1),
        new RacketModelData(35, 3, "プリミティブパワーAN", "PrimitivePowerAN",45f,13f,14f,6.25f,1, 1.5f, 0.2f, 0.6f, 1.37f, 1),
        new RacketModelData(36, 1, "スパイダーショット8ST", "SpiderShot8ST",26f,38f,12f,14f,1, 2.3f, 2.2f, 0.6f, 0.3f, 2),
        new RacketModelData(37, 2, "コズミックパワーFL", "CosmicPowerFL",45f,39f,16f,9f,1, 1.5f, 1.1f, 0.2f, 1f, 2),
        new RacketModelData(38, 1, "タートルウォールST", "TurtleWallST",35f,38f,18f,16f,1, 1.45f, 1.45f, 0.2f, 0.4f, 2),
        new RacketModelData(39, 3, "ライジングフレーム99AN", "RisingFrame99AN",30f,45f,10.5f,16.5f,1, 1.75f, 1.5f, 0.46f, 0.25f, 2),
        new RacketModelData(40, 1, "フレイムタン60ST","FlameTan60ST",45,30,12,15,1,1.5f,1.25f,0.8f,0.5f,2),
    };
    /// <summary>
    /// Ten ascending thresholds that start at 0, so indexes 0 through maxLevel (9) are all valid.
    /// </summary>
    public static int[] UnLockNumber =new int[]{ 0, 10, 25, 35, 50,60,70,80,90,100 };
    /// <summary>
    /// Also ten ascending values that start at 0, with much larger steps than UnLockNumber.
    /// </summary>
    public static int[] UnLockNumberStage = new int[] { 0, 55, 120, 210, 340, 420, 550, 680, 790,910};
    #endregion

    /// <summary>
    /// ペンラケットかどうか
    /// </summary>
    /// <param name="racketModelNumber"></param>
    /// <returns>true ペン</returns>
    public static bool PenRacketCheck(int racketModelNumber)
    {
        // Model numbers 0 and 4 count as pen grip. RacketModelManager turns these models 180
        // degrees on z and, in its lock overload, raises them by 0.1.
        return racketModelNumber == 0 || racketModelNumber == 4;
    }

    /// <summary>
    /// ラケットの指定した位置のデータを返す(ID)
    /// </summary>
    /// <param name="racketNumber">　指定したい数　</param>
    /// <returns></returns>
    public int RacketLoadID(int racketNumber)
    {
        // Stores the value in the static id as a side effect. An index outside the list throws
        // ArgumentOutOfRangeException.
        id = racketIDList[racketNumber];
        return id;
    }
    /// <summary>
    /// ラケットの指定した位置のデータを返す(ラケット名)
    /// </summary>
    /// <param name="racketNumber">　指定したい数　</param>
    /// <returns></returns>
    public string RacketLoadName(int racketNumber)
    {
        // Also overwrites the static name, so the current racket's name follows whatever index was
        // last loaded.
        name = nameList[racketNumber];
        return name;
    }
    /// <summary>
    /// ラケットの指定した位置のデータを返す(ラケット名(英語))
    /// </summary>
    /// <param name="racketNumber">　指定したい数　</param>
    /// <returns></returns>
    public string RacketLoadNameEng(int racketNumber)
    {
        // Same side effect on the static nameEng. The index must be in range for nameEngList,
        // which has its own length apart from the other lists.
        nameEng = nameEngList[racketNumber];
        return nameEng;
    }
}
