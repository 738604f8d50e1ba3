using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CoinEmergenceSet
{
    public CoinHit CoinHit;
    public CoinHit coinObje;
    public bool player1SpaceEmergence;
    [SerializeField] private int videoCoin = 20;
    private int coinGetCount;
    private List<int>[] massList = new List<int>[4];

    public int VideoCoin { get => videoCoin; set => videoCoin = value; }
    public int CoinGetCount { get => coinGetCount; set => coinGetCount = value; }
    public List<int>[] MassList { get => massList; }
}
