using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coins that appear on the table in a match: the coin prefab, the one point coin on the table,
/// how many coins a rewarded video brings and the cells of the coin grid already used.
/// </summary>
[System.Serializable]
public class CoinEmergenceSet
{
    public CoinHit CoinHit;                     // コインのプレハブ
    [System.NonSerialized] public CoinHit coinObje;     // 得点で出たコイン（1枚だけ）
    public bool player1SpaceEmergence;          // プレイヤー1の側にも出す
    [SerializeField] private int videoCoin = 10;
    private int coinGetCount;
    // コインの行（4行）毎に使った列
    private List<int>[] massList = new List<int>[] { new List<int>(), new List<int>(), new List<int>(), new List<int>() };

    public int VideoCoin { get => videoCoin; set => videoCoin = value; }
    public int CoinGetCount { get => coinGetCount; set => coinGetCount = value; }
    public List<int>[] MassList { get => massList; }
}
