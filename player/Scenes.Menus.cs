/*
 * Builds the menu scenes from code. Each method makes its manager with EngineHost.Root, then only
 * the parts that manager reads: row templates, mostly inactive dialogs and lock markers, and
 * arrays that are sized but left empty, handed to private fields by name. MenuPart is the basic
 * builder and MenuList makes the scroll lists. Controls made here get listeners that call the
 * manager with the control itself, which is how Player's set command reaches the menus. Example of
 * the formula above: with five rows, scrollbar value 1 - 2 / 4 = 0.5 brings row 2 to the frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scenes: stage select, level select, ranking, racket select with the gacha, play data and
/// the debug scenes. A list whose rows are focused by the frame in its middle is a scroll view one
/// row high around the frame: scrollbar value 1 - k / (n - 1), or a finger dragging it, brings row k of n there.
/// </summary>
public static partial class Scenes
{
    /// <summary>Where a list's frame is: the screen's centre, in pixels, as on an overlay canvas.</summary>
    static readonly Vector3 MenuFrame = new Vector3(540f, 960f, 0f);

    /// <summary>
    /// Option indices follow this order: 'set LevelSelectManager.difficultySetDropdown 2' selects
    /// Hard and calls DifficultySelectSet. Setting the current value again raises no event.
    /// </summary>
    static readonly string[] Difficulties = { "Easy", "Normal", "Hard", "Expert", "Master" };

    static void StageSelect()
    {
        StageSelectManager manager = EngineHost.Root<StageSelectManager>();
        manager.tableImages = new Sprite[8];
        manager.trainingImages = new Sprite[4];
        StageSelectNode node = MenuList<StageSelectNode>("StageList", 145f, out Scrollbar bar);
        // nextUI is visible from the start while lockUI and clearUI start hidden. A component
        // added to an inactive object has its Awake deferred until that object is activated.
        GameObject shown = MenuPart("nodeActiveParent", node.gameObject);
        EngineHost.Set(node, "nodeActiveParent", shown);
        EngineHost.Set(node, "nextUI", MenuPart("nextUI", shown).AddComponent<StageSelectState>());
        EngineHost.Set(node, "lockUI", MenuPart("lockUI", shown, false).AddComponent<StageSelectState>());
        EngineHost.Set(node, "clearUI", MenuPart("clearUI", shown, false).AddComponent<StageSelectState>());
        EngineHost.Set(manager, "stageListNodeOriginal", node);
        EngineHost.Set(manager, "scrollbar", bar);

        GameObject jumps = MenuPart("scrollButtonParent", null);
        // The jump buttons start hidden under an active parent, with their template inside them.
        GameObject jumpButtons = MenuPart("scrollButtons", jumps, false);
        EngineHost.Set(manager, "scrollButtonParent", jumps);
        EngineHost.Set(manager, "scrollButtons", jumpButtons);
        EngineHost.Set(manager, "scrollSelectNodeOriginal", MenuPart("scrollSelectNodeOriginal", jumpButtons).AddComponent<StageSelectScroll>());

        GameObject lifeUse = MenuPart("LifeUse", null, false);
        EngineHost.Set(manager, "lifeAnim", MenuPart("lifeAnim", lifeUse, false).AddComponent<LifeUseAnim>());
        EngineHost.Root<LifeManager>();
        // Shops must run before the lookup below, which finds the life shop among the roots by
        // name.
        Shops();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name == "lifeShopDialog") EngineHost.Set(manager, "lifeShopDialog", root);
        MenuGlobe();
        EngineHost.Root<CheckModelMove>();
    }

    static void LevelSelect()
    {
        LevelSelectManager manager = EngineHost.Root<LevelSelectManager>();
        // Levels is a root without a RectTransform, so MenuPart gives the template and its
        // children plain Transforms.
        LevelSelectNode node = MenuPart("enemySelectOriginal", MenuPart("Levels", null)).AddComponent<LevelSelectNode>();
        EngineHost.Set(node, "levelText", MenuPart("levelText", node.gameObject).AddComponent<Text>());
        var medals = new GameObject[3];
        // Each medal gets a Text child reading 'medal', so show lists it as
        // Levels/enemySelectOriginal/medal0/Text: medal while it is active.
        for (int i = 0; i < medals.Length; i++)
            MenuPart("Text", medals[i] = MenuPart("medal" + i, node.gameObject)).AddComponent<Text>().text = "medal";
        EngineHost.Set(node, "medals", medals);
        EngineHost.Set(node, "medalBacks", new Image[medals.Length]);
        EngineHost.Set(manager, "enemySelectOriginal", node);
        EngineHost.Set(manager, "tagsWhiteFilter", new GameObject[4]);

        Dropdown difficulty = MenuPart("difficultySetDropdown", null).AddComponent<Dropdown>();
        foreach (string name in Difficulties) difficulty.options.Add(new Dropdown.OptionData { text = name });
        // The listener ignores the new index and passes the dropdown itself.
        difficulty.onValueChanged.AddListener(_ => manager.DifficultySelectSet(difficulty));
        EngineHost.Set(manager, "difficultySetDropdown", difficulty);
        // This dropdown starts with no options.
        Dropdown points = MenuPart("pointsSetDropdown", null).AddComponent<Dropdown>();
        points.onValueChanged.AddListener(_ => manager.PointsSet(points));
        EngineHost.Set(manager, "pointsSetDropdown", points);
    }

    static void Ranking()
    {
        RankingManager manager = EngineHost.Root<RankingManager>();
        // Rows are 100 high. The template's parent is the list's Content, whose
        // VerticalLayoutGroup becomes rankingContent.
        Ranking row = MenuList<Ranking>("RankingList", 100f, out Scrollbar bar);
        EngineHost.Set(row, "selectLock", MenuPart("selectLock", row.gameObject, false));
        EngineHost.Set(row, "RacketOpenImage", MenuPart("RacketOpenImage", row.gameObject, false));
        EngineHost.Set(manager, "rankingNodeOriginal", row);
        EngineHost.Set(manager, "rankingContent", row.transform.parent.GetComponent<VerticalLayoutGroup>());
        EngineHost.Set(manager, "scrollbar", bar);

        UserDataSetting setting = MenuPart("userSettingDialog", null, false).AddComponent<UserDataSetting>();
        InputField input = MenuPart("playerNameInput", setting.gameObject).AddComponent<InputField>();
        // The dialog starts hidden. Its name field reports through onEndEdit, which Player's set
        // command raises explicitly after typing.
        input.onEndEdit.AddListener(_ => setting.PlayerNameInput());
        EngineHost.Set(setting, "playerNameInput", input);
        EngineHost.Set(setting, "scrollbar", MenuPart("scrollbar", setting.gameObject).AddComponent<Scrollbar>());
        EngineHost.Set(manager, "userSettingDialog", setting.gameObject);
        MenuGlobe();
        EngineHost.Root<CheckModelMove>();
    }

    static void RacketSelect()
    {
        RacketSelectManager manager = EngineHost.Root<RacketSelectManager>();
        RacketSelectParameter node = MenuList<RacketSelectParameter>("RacketList", 150f, out Scrollbar bar);
        // The template's selection marker and three lock markers start hidden; the rank texts sit
        // inside the world and stage locks.
        node.selectOn = MenuPart("selectOn", node.gameObject, false);
        node.worldLock = MenuPart("worldLock", node.gameObject, false);
        node.stageLock = MenuPart("stageLock", node.gameObject, false);
        node.gachaLock = MenuPart("gachaLock", node.gameObject, false);
        node.worldOpenRankText = MenuPart("worldOpenRankText", node.worldLock).AddComponent<Text>();
        node.stageOpenRackText = MenuPart("stageOpenRackText", node.stageLock).AddComponent<Text>();
        EngineHost.Set(node, "rarityFrame", new GameObject[3]);
        EngineHost.Set(manager, "racketNodeOriginal", node);
        EngineHost.Set(manager, "scrollbar", bar);
        // One star slot per level, up to RacketData.maxLevel.
        EngineHost.Set(manager, "starImages", new Image[RacketData.maxLevel]);
        EngineHost.Set(manager, "rarityIcons", new GameObject[3]);
        EngineHost.Set(manager, "rarityStars", new Sprite[3]);
        EngineHost.Root<CheckModelMove>();
        Shops();

        GachaManager gacha = EngineHost.Root<GachaManager>();
        // The gacha dialogs start hidden. Field names are passed exactly as GachaManager declares
        // them, so they can differ from the object names.
        EngineHost.Set(gacha, "gachaPlayDiaog", MenuPart("gachaPlayDialog", null, false));
        GameObject odds = MenuPart("percentCheckDialog", null, false);
        EngineHost.Set(gacha, "percentcheckDiaog", odds);
        EngineHost.Set(gacha, "percentNodeOriginal", MenuPart("percentNodeOriginal", odds).AddComponent<GachaPercentNode>());
        EngineHost.Set(gacha, "percentScrollbar", MenuPart("percentScrollbar", odds).AddComponent<Scrollbar>());
        GameObject drawing = MenuPart("gachaAnimation", null, false);
        EngineHost.Set(gacha, "gachaAnimation", drawing);
        EngineHost.Set(gacha, "animationRacketImage", MenuPart("animationRacketImage", drawing).AddComponent<Image>());
        DialogOpenClose result = MenuPart("gachaResultDialog", null, false).AddComponent<DialogOpenClose>();
        MenuPart("Frame", result.gameObject);
        MenuPart("Back Filter", result.gameObject);
        EngineHost.Set(gacha, "gachaResultDialog", result);
        EngineHost.Set(gacha, "getRacketNameText", MenuPart("getRacketNameText", result.gameObject).AddComponent<Text>());
        EngineHost.Set(gacha, "resultRacketImage", MenuPart("resultRacketImage", result.gameObject).AddComponent<Image>());
        EngineHost.Set(gacha, "levelStars", new Image[RacketData.maxLevel]);
        EngineHost.Set(gacha, "rarityEffects", new GameObject[3]);
        EngineHost.Set(gacha, "rarityStars", new Sprite[3]);
        // Shops, called above, must have created the coin shop for this lookup to find it.
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name == "coinShopDialog") EngineHost.Set(gacha, "coinShopDialog", root);
    }

    static void PlayData() => EngineHost.Root<PlayDataManager>();

    /// <summary>The plane check: a slider for the plane's size and a dropdown of its sprites.</summary>
    static void PlaneCheck()
    {
        PlaneDebug debug = EngineHost.Root<PlaneDebug>();
        Slider slider = MenuPart("slider", null).AddComponent<Slider>();
        // The range becomes 0 to 2 with the slider starting at 1. The listener is added
        // afterwards, so setting the start value doesn't call PlaneSizeChenge.
        slider.maxValue = 2f;
        slider.value = 1f;
        slider.onValueChanged.AddListener(_ => debug.PlaneSizeChenge(slider));
        EngineHost.Set(debug, "slider", slider);
        Dropdown planes = MenuPart("Dropdown", null).AddComponent<Dropdown>();
        // Two options, Plane0 and Plane1; planesprite gets one slot per option.
        for (int i = 0; i < 2; i++) planes.options.Add(new Dropdown.OptionData { text = "Plane" + i });
        planes.onValueChanged.AddListener(_ => debug.PlaneChenge(planes));
        EngineHost.Set(debug, "planesprite", new Sprite[planes.options.Count]);
    }

    /// <summary>The globe and the racket preview, turning.</summary>
    static void TestRacketSelect()
    {
        MenuGlobe();
        EngineHost.Root<CheckModelMove>();
        // The camera component goes on the CameraRotate root named 'Main Camera'.
        EngineHost.Root<CameraRotate>("Main Camera").gameObject.AddComponent<Camera>();
    }

    /// <summary>
    /// countryAngles gets Countries entries, all zero vectors.
    /// </summary>
    static void MenuGlobe() => EngineHost.Set(EngineHost.Root<GlobeMotion>(), "countryAngles", new Vector3[Countries]);

    /// <summary>
    /// A scroll view one row high around the frame, whose content stacks the rows; returns the row
    /// template (a child of the content) with that frame.
    /// </summary>
    static T MenuList<T>(string name, float rowHeight, out Scrollbar bar) where T : Component
    {
        // The view itself is the viewport, placed at the frame's spot, 1080 wide and one row high,
        // so only the row scrolled to the centre lies inside it.
        ScrollRect view = new GameObject(name, typeof(RectTransform)).AddComponent<ScrollRect>();
        view.transform.position = MenuFrame;
        view.viewport = (RectTransform)view.transform;
        view.viewport.sizeDelta = new Vector2(1080f, rowHeight);
        // Content and Scrollbar get RectTransforms because their parent has one; the content's
        // VerticalLayoutGroup stacks the copies of the row.
        view.content = (RectTransform)MenuPart("Content", view.gameObject).AddComponent<VerticalLayoutGroup>().transform;
        view.verticalScrollbar = bar = MenuPart("Scrollbar", view.gameObject).AddComponent<Scrollbar>();
        // The template is named after the list (for example RankingListOriginal) and sized like
        // the viewport.
        T row = MenuPart(name + "Original", view.content.gameObject).AddComponent<T>();
        ((RectTransform)row.transform).sizeDelta = new Vector2(1080f, rowHeight);
        // The frame is a separate root at the same point and is given to the row as canvasFrame.
        // As a root it gets a plain Transform at (540, 960, 0).
        GameObject frame = MenuPart("Frame", null);
        frame.transform.position = MenuFrame;
        EngineHost.Set(row, "canvasFrame", frame);
        return row;
    }

    /// <summary>An object under parent (a root if null), with a RectTransform when the parent has one.</summary>
    static GameObject MenuPart(string name, GameObject parent, bool active = true)
    {
        // Roots and children of plain objects get a plain Transform. The active state is set after
        // parenting, and a part made inactive stays hidden even when its parent is later
        // activated.
        var part = parent != null && parent.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) part.transform.SetParent(parent.transform, false);
        part.SetActive(active);
        return part;
    }
}
