using UnityEngine;

/// <summary>The match scenes: against the CPU, the challenge select, and the two-player match.</summary>
public static partial class Scenes
{
    static void Game() { }

    static void ChallengeSelect() { }

    static void OffLineBattleSetting() { }

    static void OffLineBattle() { }
}
