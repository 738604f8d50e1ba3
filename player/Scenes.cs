using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
        MainManager manager = EngineHost.Root<MainManager>();
        GameObject main = manager.gameObject;
        // The loading overlay shows only while an ad or a purchase runs.
        manager.loadingObject = Child<Transform>("loadingObject", main).gameObject;
        manager.loadingObject.SetActive(false);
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
        EngineHost.Root<LoginBonusManager>().giftSpriteList.Add(null);
        EngineHost.Root<GiftWinodw>();
        ContactManager contact = EngineHost.Root<ContactManager>();
        Dropdown category = Child<Dropdown>("categoryDropdown", contact.gameObject);
        category.onValueChanged.AddListener(_ => contact.CategoryChange());
        EngineHost.Set(contact, "categoryDropdown", category);
        // The grip sliders run from 0 to 10.
        RacketModelPosSet grip = EngineHost.Root<RacketModelPosSet>();
        foreach (var (slider, set) in new (string, Action<Slider>)[] { ("posXSlider", grip.RacketGripPosXSet), ("posYSlider", grip.RacketGripPosYSet) })
        {
            Slider s = Child<Slider>(slider, grip.gameObject);
            s.maxValue = 10;
            s.onValueChanged.AddListener(_ => set(s));
            EngineHost.Set(grip, slider, s);
        }
        EngineHost.Root<LifeManager>();
        Shops();
    }

    /// <summary>
    /// The currency header (counts, and the life button with its recovery timer that opens the life
    /// shop) and the shop dialogs. The coin and point shops switch to each other by a tab button;
    /// the dialogs come first so that the open dialog's button is the one a click reaches.
    /// </summary>
    static void Shops()
    {
        PurchaseShopManager coinShop = Dialog<PurchaseShopManager>("coinShopDialog");
        coinShop.spriteList = new List<Sprite>(new Sprite[6]);
        PurchaseShop pack = Child<PurchaseShop>("purchaseShopButtonOriginal", coinShop.gameObject);
        // A pack without bonus hides the bonus text's parent. (Its three texts are given together:
        // a scene's only Text would be taken for every Text field.)
        var bonus = new GameObject("Bonus");
        bonus.transform.SetParent(pack.transform, false);
        EngineHost.Set(pack, "bonusNumText", Child<Text>("bonusNumText", bonus));
        EngineHost.Set(pack, "priceNumText", Child<Text>("priceNumText", pack.gameObject));
        EngineHost.Set(pack, "getNumText", Child<Text>("getNumText", pack.gameObject));
        EngineHost.Set(coinShop, "purchaseShopButtonOriginal", pack);
        PointShop pointShop = Dialog<PointShop>("pointShopDialog");
        Child<PointShopNode>("PointShopNode", pointShop.gameObject);
        // The point shop hides itself as it shows "not enough", as the life shop does as it opens the coin shop.
        EngineHost.Set(pointShop, "notEnoughDialog", Dialog<Transform>("notEnoughDialog").gameObject);
        Tab(coinShop.gameObject, pointShop.gameObject);
        Tab(pointShop.gameObject, coinShop.gameObject);
        LifeShop lifeShop = Dialog<LifeShop>("lifeShopDialog");
        EngineHost.Set(lifeShop, "coinShopDialog", coinShop.gameObject);

        ShopActive lifeButton = EngineHost.Root<ShopActive>("LifeButton");
        EngineHost.Set(lifeButton, "itemType", DiamondTextSet.ItemType.Life);
        EngineHost.Set(lifeButton, "OnObject", lifeShop.gameObject);
        foreach (DiamondTextSet.ItemType item in Enum.GetValues(typeof(DiamondTextSet.ItemType)))
            EngineHost.Root<DiamondTextSet>(item + "Count").itemType = item;
    }

    static T Dialog<T>(string name) where T : Component
    {
        T dialog = EngineHost.Root<T>(name);
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    static T Child<T>(string name, GameObject parent) where T : Component
    {
        T child = new GameObject(name).AddComponent<T>();
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>A button in one shop that opens the other in its place.</summary>
    static void Tab(GameObject from, GameObject to)
    {
        ShopActive tab = Child<ShopActive>(to.name.Replace("Dialog", "Tab"), from);
        EngineHost.Set(tab, "OnObject", to);
        EngineHost.Set(tab, "OffObject", from);
    }
}
