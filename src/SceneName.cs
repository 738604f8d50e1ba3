/// <summary>
/// The build's scene names; ToString() gives the name a scene is loaded by.
/// </summary>
public enum SceneName
{
    Main,
    Title,
    Game,
    Training,
    TrainingSelect,
    RacketSelect,
    StageSelect,
    Ranking,
    ChallengeSelect,
    LevelSelect,
    PlayData,
    OffLineBattle,
    OffLineBattleSetting,
}
