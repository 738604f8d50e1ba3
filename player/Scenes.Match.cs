using UnityEngine;

/// <summary>The match against the CPU and the challenge select.</summary>
public static partial class Scenes
{
    static void Game() { }

    static void ChallengeSelect() { }
}
