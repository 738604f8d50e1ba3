using System;
using UnityEngine;

/// <summary>
/// The build's scene list and what each scene holds: its root components and only the serialized
/// values the code cannot run without. Every other field is filled by the engine's deserializer.
/// </summary>
public static partial class Scenes
{
    const int Rackets = 40, Countries = 23;

    public static void Register()
    {
        Add("Main", MainScene);
        Add("Title", Title);
        Add("Game", Game);
        Add("Training", Training);
        Add("TrainingSelect", TrainingSelect);
        Add("RacketSelect", RacketSelect);
        Add("StageSelect", StageSelect);
        Add("Ranking", Ranking);
        Add("ChallengeSelect", ChallengeSelect);
        Add("LevelSelect", LevelSelect);
        Add("PlayData", PlayData);
        Add("OffLineBattle", OffLineBattle);
        Add("OffLineBattleSetting", OffLineBattleSetting);
        Add("PlaneCheck", PlaneCheck);
        Add("TestRacketSelect", TestRacketSelect);
    }

    static void Add(string name, Action build) => EngineHost.BuildList.Add(new SceneDefinition(name, build));

    /// <summary>The start scene: what it holds stays for the whole run.</summary>
    static void MainScene()
    {
        GameObject main = EngineHost.Root<MainManager>().gameObject;
        main.AddComponent<OldMainManager>();
        main.AddComponent<GeneralController>();
        main.AddComponent<LocalNotificationController>();
        main.AddComponent<AdInterstitial>();
        main.AddComponent<AdReward>();
        RacketModelManager models = EngineHost.Root<RacketModelManager>();
        var racketModels = new GameObject[5];
        for (int i = 0; i < racketModels.Length; i++)
        {
            racketModels[i] = EngineHost.Prefab("RacketModel" + i);
            new GameObject("Body", typeof(Renderer)).transform.SetParent(racketModels[i].transform, false);
        }
        EngineHost.Set(models, "racketModels", racketModels);
        EngineHost.Set(models, "racketImages", new Sprite[Rackets]);
        EngineHost.Set(models, "racketMaterials", new Material[Rackets]);
        EngineHost.Set(models, "countryImageList", new Sprite[Countries]);
    }

    static void Title()
    {
        EngineHost.Root<TitleManager>();
        EngineHost.Root<SettingManager>();
        EngineHost.Root<LoginBonusManager>();
        EngineHost.Root<GiftWinodw>();
        EngineHost.Root<ContactManager>();
        EngineHost.Root<RacketModelPosSet>();
        EngineHost.Root<LifeManager>();
    }
}
