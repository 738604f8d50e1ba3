using UnityEngine;

/// <summary>The training scenes: the drill select and the drill, tutorial and demo scene.</summary>
public static partial class Scenes
{
    static void TrainingSelect() => EngineHost.Root<TrainingSelectManager>();

    static void Training() { }
}
