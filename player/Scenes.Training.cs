using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The training scenes: the drill select and the drill, tutorial and demo scene.
/// The table, camera and finger plane are the match's: top at y 0.76, ends at z ±1.37, net at z 0,
/// the player at z &lt; 0.
/// </summary>
public static partial class Scenes
{
    static GameObject breakPrefab, snipePrefab, spinPrefab;

    static void TrainingSelect()
    {
        TrainingSelectManager manager = EngineHost.Root<TrainingSelectManager>();
        PageController pages = EngineHost.Root<PageController>();
        for (int i = 0; i < 4; i++)
            EngineHost.Set(Part<TrainingSelectNode>("TrainingNode" + i, pages.gameObject), "trainingNumber", i);
        EngineHost.Set(manager, "pageController", pages);
    }

    static void Training()
    {
        TrainingGameController controller = EngineHost.Root<TrainingGameController>();
        TrainingCheck check = EngineHost.Root<TrainingCheck>();
        Part<RallyCheck>("RallyCheck", null, false);
        EngineHost.Root<OperationMonitor>();

        TrainingTable();
        CameraMove camera = EngineHost.Root<CameraMove>("Main Camera");
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<Camera>();
        camera.gameObject.AddComponent<Blur>();
        camera.transform.position = new Vector3(0f, 1.9f, -3f);
        camera.transform.rotation = Quaternion.Euler(25f, 0f, 0f);

        BallMove ball = EngineHost.Root<BallMove>("Ball");
        ball.tag = "Ball";
        ball.gameObject.AddComponent<SphereCollider>().radius = BallBase.BallRadius;
        ball.gameObject.AddComponent<TrailRenderer>();
        ball.transform.position = new Vector3(0f, BallBase.ServeHeight, BallBase.ServePositionZ);
        BoundMark mark = EngineHost.Root<BoundMark>();
        mark.tag = "BoundMark";
        BoxCollider markCollider = mark.gameObject.AddComponent<BoxCollider>();
        markCollider.isTrigger = true;
        markCollider.size = new Vector3(0.05f, 0.01f, 0.05f);
        markCollider.enabled = false;
        mark.gameObject.SetActive(false);
        EngineHost.Set(controller, "boundMark", mark.gameObject);

        RacketTraining player = EngineHost.Root<RacketTraining>("PlayerRacket");
        player.transform.position = player.startRacketPosition;
        EngineHost.Set(player, "layerMask", (LayerMask)(1 << FingerPlaneLayer));
        EnemyRacketTraining enemy = EngineHost.Root<EnemyRacketTraining>("EnemyRacket");
        enemy.gameObject.AddComponent<EnemyAI>();
        BoxCollider enemyCollider = enemy.gameObject.AddComponent<BoxCollider>();
        enemyCollider.isTrigger = true;
        enemyCollider.size = new Vector3(0.6f, 1.6f, 0.4f);
        enemy.startRacketPosition = new Vector3(0f, 0.95f, 1.7f);
        enemy.defaultRacketPosition = new Vector3(0f, 0.95f, 1.5f);
        enemy.transform.position = enemy.startRacketPosition;
        EngineHost.Set(enemy, "gameController", Missing<PlayGameController>());
        EngineHost.Set(enemy, "player", player);
        EngineHost.Set(enemy, "aimPosition", Spot("aimPosition", enemy.gameObject, 0f));
        var spinAims = new GameObject[4];
        float[] spinAimX = { 0.25f, 0.25f, -0.5f, 0.5f };
        for (int i = 0; i < spinAims.Length; i++) spinAims[i] = Spot("spinAimPosition" + i, enemy.gameObject, spinAimX[i]);
        enemy.spinAimPositions = spinAims;
        // The rally's opponent at each level: the 100th, 85th and 70th of the ranking (levels 1, 2, 3).
        EngineHost.Set(enemy, "rallyAiNumber", new[] { 0, 15, 30 });

        EngineHost.Set(controller, "player", player);
        EngineHost.Set(controller, "tutorialDialogs", new GameObject[8]);
        Text timeText = Part<Text>("timeText", Part("TimePanel", controller.gameObject));
        EngineHost.Set(controller, "timeText", timeText);
        GameObject continueDialog = Part("continueDialog", controller.gameObject, false);
        EngineHost.Set(controller, "continueDialog", continueDialog);
        EngineHost.Set(controller, "continueText", Part<Text>("continueText", continueDialog));
        EngineHost.Set(controller, "needCoinText", Part<Text>("needCoinText", continueDialog));
        EngineHost.Set(controller, "continueVideoButton", Part("continueVideoButton", continueDialog, false));
        EngineHost.Set(controller, "stageContensCheck", Part<StageContensCheck>("stageContensCheck", controller.gameObject, false));
        TutorialCoinGet coinNotice = Part<TutorialCoinGet>("coinGetNotice", controller.gameObject, false);
        EngineHost.Set(coinNotice, "activeChengeObje", coinNotice.gameObject);
        EngineHost.Set(controller, "coinGetNotice", coinNotice.gameObject);
        EngineHost.Set(controller, "coinGetText", Part<Text>("coinGetText", coinNotice.gameObject));

        EngineHost.Set(check, "player", player);
        // The rally's time at each level as the other drills' (the code's 5 s at the first level is a
        // debug value that a drill from TrainingSelect now reads too).
        EngineHost.Set(check, "rallyTime", new[] { 30, 25, 20 });
        EngineHost.Set(check, "resultDialog", ResultDialog(check.gameObject));
        EngineHost.Set(check, "breakObjePre", (breakPrefab = breakPrefab ? breakPrefab : BreakPrefab()).GetComponent<BreakObje>());
        EngineHost.Set(check, "snipeingObje", (snipePrefab = snipePrefab ? snipePrefab : SnipePrefab()).GetComponent<SnipeingObje>());
        EngineHost.Set(check, "spinCheckObje", (spinPrefab = spinPrefab ? spinPrefab : SpinPrefab()).GetComponent<SpinCheckObje>());

        GameObject tutorialUi = Part("tutorialUIParent", null);
        EngineHost.Set(controller, "tutorialUIParent", tutorialUi);
        TutorialCheck tutorial = Part<TutorialCheck>("TutorialCheck", tutorialUi, false);
        EngineHost.Set(tutorial, "player", player);
        EngineHost.Set(tutorial, "nextTutorialOrangeColor", new Color(1f, 0.5f, 0f));
        EngineHost.Set(tutorial, "addCheckUIs", new GameObject[1]);
        EngineHost.Set(tutorial, "missCheckUIs", new GameObject[1]);
        Image next = Part<Image>("nextTutorialButton", tutorial.gameObject, false);
        EngineHost.Set(tutorial, "nextTutorialButton", next);

        DemoController demo = Part<DemoController>("DemoController", null, false);
        EngineHost.Set(controller, "tutorialDemoObje", demo.gameObject);
        EngineHost.Set(demo, "playerRacket", player);
        EngineHost.Set(demo, "nextTutorialText", Part<Text>("nextTutorialText", next.gameObject));
        GameObject demoUis = Part("demoUis", null, false);
        EngineHost.Set(demo, "demoUis", demoUis);
        EngineHost.Set(demo, "playDemoUis", Part("playDemoUis", demoUis));
        EngineHost.Set(demo, "nonPlayDemoUis", Part("nonPlayDemoUis", demoUis));
        Part<DemoPlayText>("DemoPlayText", null, false);
        DemoPlayerRacket demoRacket = Part<DemoPlayerRacket>("DemoRacket", demo.gameObject);
        demoRacket.gameObject.AddComponent<Animator>();
        demoRacket.transform.position = demoRacket.defaultRacketPosition;
        EngineHost.Set(demoRacket, "layerMask", (LayerMask)(1 << FingerPlaneLayer));

        Shops();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name == "coinShopDialog") EngineHost.Set(controller, "coinShop", root);
            else if (root.name == "lifeShopDialog") EngineHost.Set(controller, "lifeShopDialog", root);
    }

    /// <summary>The table halves, the net and the floor, which the finger's ray lands on (as in the match).</summary>
    static void TrainingTable()
    {
        Block("PlayerTable", new Vector3(0f, 0.66f, -0.685f), new Vector3(1.525f, 0.2f, 1.37f));
        Block("EnemyTable", new Vector3(0f, 0.66f, 0.685f), new Vector3(1.525f, 0.2f, 1.37f));
        Block("Net", new Vector3(0f, 0.836f, 0f), new Vector3(1.83f, 0.1525f, 0.02f)).tag = "Net";
        Block("Floor", new Vector3(0f, -0.05f, 0f), new Vector3(20f, 0.1f, 20f)).gameObject.layer = FingerPlaneLayer;
    }

    static BoxCollider Block(string name, Vector3 center, Vector3 size)
    {
        BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = center;
        box.size = size;
        return box;
    }

    /// <summary>A point on the player's half that the CPU aims at.</summary>
    static GameObject Spot(string name, GameObject parent, float x)
    {
        GameObject spot = Part(name, parent);
        spot.transform.position = new Vector3(x, 0.95f, -1.5f);
        return spot;
    }

    /// <summary>The training result: the win and the lose panel, each with its score.</summary>
    static StageResult ResultDialog(GameObject parent)
    {
        StageResult result = Part<StageResult>("resultDialog", parent, false);
        GameObject win = Part("winUI", result.gameObject, false), lose = Part("loseUI", result.gameObject, false);
        EngineHost.Set(result, "winUI", win);
        EngineHost.Set(result, "loseUI", lose);
        EngineHost.Set(result, "scoreText", Part<Text>("scoreText", win));
        EngineHost.Set(result, "winEnemylabel", Part<Text>("winEnemylabel", win));
        EngineHost.Set(result, "needCoinText", Part<Text>("needCoinText", win));
        EngineHost.Set(result, "losScoreText", Part<Text>("losScoreText", lose));
        EngineHost.Set(result, "losEnemylabel", Part<Text>("losEnemylabel", lose));
        EngineHost.Set(result, "winScors", new GameObject[2]);
        EngineHost.Set(result, "losScors", new GameObject[2]);
        EngineHost.Set(result, "trainingSprites", new Sprite[4]);
        return result;
    }

    /// <summary>
    /// The break drill's panel: a box over the far half, with its pieces hidden until it breaks. The
    /// targets are deeper than a fixed step of a smash (about 0.1), so that the ball cannot pass them,
    /// and their colliders start off (the drills switch them on for the player's shots only).
    /// </summary>
    static GameObject BreakPrefab()
    {
        GameObject prefab = EngineHost.Prefab("BreakObje");
        prefab.AddComponent<BreakObje>();
        prefab.AddComponent<BoxCollider>();
        prefab.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.4f, 0.15f);
        prefab.GetComponent<BoxCollider>().enabled = false;
        EngineHost.Set(prefab.GetComponent<BreakObje>(), "levelSize", new[] { 1f, 0.8f, 0.6f });
        EngineHost.Set(prefab.GetComponent<BreakObje>(), "positions", new[] { new Vector3(-0.3f, 1f, 1f), new Vector3(0f, 1f, 1f), new Vector3(0.3f, 1f, 1f) });
        Pieces(prefab);
        return prefab;
    }

    /// <summary>The sniping drill's area on the far half (its trigger as thin as the table's top).</summary>
    static GameObject SnipePrefab()
    {
        GameObject prefab = EngineHost.Prefab("SnipeingObje");
        prefab.AddComponent<SnipeingObje>();
        prefab.AddComponent<BoxCollider>();
        BoxCollider area = prefab.GetComponent<BoxCollider>();
        area.isTrigger = true;
        area.enabled = false;
        area.size = new Vector3(1f, 0.05f, 1f);
        EngineHost.Set(prefab.GetComponent<SnipeingObje>(), "levelSizex", new[] { 0.7f, 0.6f, 0.5f });
        EngineHost.Set(prefab.GetComponent<SnipeingObje>(), "levelSizez", new[] { 0.65f, 0.55f, 0.45f });
        return prefab;
    }

    /// <summary>
    /// The spin drill's spot: a block in front of the panel. The spots stand at z 1 and off x 0, out of
    /// the way of the CPU's serve spot (0, 0.95, 1.2) and its shots; the CPU sends its ball in line
    /// with the spot (EnemyRacketTraining's spinAimPositions).
    /// </summary>
    static GameObject SpinPrefab()
    {
        GameObject prefab = EngineHost.Prefab("SpinCheckObje");
        prefab.AddComponent<SpinCheckObje>();
        BoxCollider block = Part<BoxCollider>("block", prefab);
        block.size = new Vector3(0.12f, 0.3f, 0.15f);
        SpinBreakObje panel = Part<SpinBreakObje>("breakObje", prefab);
        BoxCollider panelCollider = panel.gameObject.AddComponent<BoxCollider>();
        panelCollider.isTrigger = true;
        panelCollider.size = new Vector3(0.4f, 0.4f, 0.15f);
        panelCollider.enabled = false;
        EngineHost.Set(panel, "levelSize", new[] { 1f, 0.8f, 0.6f });
        Pieces(panel.gameObject);
        SpinCheckObje spot = prefab.GetComponent<SpinCheckObje>();
        EngineHost.Set(spot, "block", block.gameObject);
        EngineHost.Set(spot, "breakObje", panel);
        EngineHost.Set(spot, "breakObjDistance", new[] { 0.2f, 0.3f, 0.4f });
        spot.positions = new[] { new Vector3(0.25f, 1f, 1f), new Vector3(-0.5f, 1f, 1f), new Vector3(0.5f, 1f, 1f) };
        return prefab;
    }

    /// <summary>
    /// A breakable's "Panel" and the pieces it falls into (hidden until the break); the pieces are
    /// triggers, so that the ball flies on through them as through the falling shards.
    /// </summary>
    static void Pieces(GameObject target)
    {
        Part("Panel", target);
        for (int i = 0; i < 4; i++)
        {
            BoxCollider piece = Part<BoxCollider>("Piece" + i, target, false);
            piece.size = new Vector3(0.25f, 0.2f, 0.05f);
            piece.center = new Vector3(i % 2 == 0 ? -0.125f : 0.125f, i < 2 ? -0.1f : 0.1f, 0f);
            piece.isTrigger = true;
            piece.enabled = false;
        }
    }

    static GameObject Part(string name, GameObject parent, bool active = true)
    {
        var part = new GameObject(name);
        if (parent != null) part.transform.SetParent(parent.transform, false);
        part.SetActive(active);
        return part;
    }

    static T Part<T>(string name, GameObject parent, bool active = true) where T : Component => Part(name, parent, active).AddComponent<T>();

    /// <summary>A reference left empty in the scene (the deserializer would otherwise fill it).</summary>
    static T Missing<T>() where T : Component
    {
        T none = new GameObject("None").AddComponent<T>();
        Object.DestroyImmediate(none.gameObject);
        return none;
    }
}
