using UnityEngine;

/// <summary>The two-player match on one device: its setting screen and the match.</summary>
public static partial class Scenes
{
    static void OffLineBattleSetting() { }

    static void OffLineBattle() { }
}
