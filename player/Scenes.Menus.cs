using UnityEngine;

/// <summary>The menu scenes: stage select, level select, ranking, racket select, play data and the debug scenes.</summary>
public static partial class Scenes
{
    static void StageSelect() => EngineHost.Root<StageSelectManager>();

    static void LevelSelect() => EngineHost.Root<LevelSelectManager>();

    static void Ranking() => EngineHost.Root<RankingManager>();

    static void RacketSelect() => EngineHost.Root<RacketSelectManager>();

    static void PlayData() => EngineHost.Root<PlayDataManager>();

    static void PlaneCheck() => EngineHost.Root<PlaneDebug>();

    static void TestRacketSelect() { }
}
