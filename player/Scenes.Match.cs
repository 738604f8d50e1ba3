/*
 * Builds the match scene from code. Game creates the controller first; MatchTable then makes the
 * stage, net and floor, and through MatchGimmicks one inactive table set per gimmick. After that
 * come the ball, camera, rackets, score objects, judge banners, coin prefab and dialogs, each
 * handed by name through EngineHost.Set to the private field its script reads. Sizes follow the
 * table in Game's summary: a half-table box is 1.525 wide, 1.37 long and 0.2 thick, centred at y
 * 0.66 so its top is at 0.76. MatchBox, MatchEdge and MatchHidden are the small builders the
 * methods share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The match against the CPU and the challenge select.</summary>
public static partial class Scenes
{
    /// <summary>The layer of the plane under the play area that the finger's ray lands on.</summary>
    public const int FingerPlaneLayer = 8;

    /// <summary>
    /// The match: the table (a gimmick list whose entry 0 is the plain table), the net, the ball,
    /// both rackets, the camera, the score, the judge, the coins and the dialogs. Player 1 plays from
    /// z &lt; 0; the table top is at y 0.76, its ends at z ±1.37 and its sides at x ±0.7625.
    /// </summary>
    static void Game()
    {
        PlayGameController controller = EngineHost.Root<PlayGameController>();
        // The controller must exist first because MatchTable stores the stage in its 'stage'
        // field.
        Transform stage = MatchTable(controller);

        // The ball gets a collider but no Rigidbody here; BallMove adds one in Awake and turns its
        // gravity off.
        var ball = new GameObject("Ball", typeof(SphereCollider), typeof(BallMove)) { tag = "Ball" };
        ball.GetComponent<SphereCollider>().radius = BallBase.BallRadius;

        var camera = new GameObject("MainCamera", typeof(Camera), typeof(CameraMove));
        // The camera sits 3 m behind player 1's end and 1.9 m up, tilted 25 degrees down toward
        // the table.
        camera.transform.position = new Vector3(0f, 1.9f, -3f);
        camera.transform.rotation = Quaternion.Euler(25f, 0f, 0f);

        RacketPlay player = EngineHost.Root<RacketPlay>("Player");
        // The racket's mask is layer 8 alone (1 << 8 = 256), the layer MatchTable gives the floor.
        EngineHost.Set(player, "layerMask", (LayerMask)(1 << FingerPlaneLayer));

        var enemy = new GameObject("Enemy", typeof(BoxCollider), typeof(EnemyAI), typeof(EnemyRacket));
        var enemyTrigger = enemy.GetComponent<BoxCollider>();
        enemyTrigger.isTrigger = true;
        enemyTrigger.size = new Vector3(0.6f, 1.6f, 0.4f);
        var enemyRacket = enemy.GetComponent<EnemyRacket>();
        // The CPU starts at z 1.7, beyond the far end at 1.37, and returns to 1.5. A serve power
        // with negative y is what BallMove.Hit counts as a serve on the rally's first hit.
        enemyRacket.startRacketPosition = new Vector3(0f, 0.95f, 1.7f);
        enemyRacket.defaultRacketPosition = new Vector3(0f, 0.95f, 1.5f);
        enemy.transform.position = enemyRacket.startRacketPosition;
        EngineHost.Set(enemyRacket, "servePower", new Vector3(0f, -3f, -3f));

        PointManager points = EngineHost.Root<PointManager>();
        // Three sets, matching the three score slots each result dialog gets from MatchResult.
        EngineHost.Set(points, "setCount", 3);
        ScoreBoard board = EngineHost.Root<ScoreBoard>();
        EngineHost.Set(board, "playerServeIcons", new GameObject[2]);
        EngineHost.Set(board, "enemyServeIcons", new GameObject[2]);
        Judge judge = EngineHost.Root<Judge>();
        judge.gameObject.SetActive(false);
        // Each banner is an inactive child of the judge, named after the field it is stored in.
        foreach (string banner in new[] { "outUI", "netUI", "twoBoundsUI", "letUI", "deuse" })
            EngineHost.Set(judge, banner, MatchHidden(banner, judge.transform));
        EngineHost.Root<OperationMonitor>();
        EngineHost.Root<BoundMark>();

        GameObject coin = EngineHost.Prefab("Coin", typeof(SphereCollider), typeof(CoinHit));
        coin.GetComponent<SphereCollider>().isTrigger = true;
        coin.GetComponent<SphereCollider>().radius = 0.1f;
        EngineHost.Set(controller, "coinEmergenceSet", new CoinEmergenceSet { CoinHit = coin.GetComponent<CoinHit>() });
        // The video continue shows only when ContinueCheck's roll passes.
        EngineHost.Set(controller, "continueVideoButton", MatchHidden("continueVideoButton", controller.transform));

        EngineHost.Set(controller, "worldBattleStatusCheck", Dialog<EnemyStatusCheck>("WorldBattleStatusCheck"));
        EngineHost.Set(controller, "cpuBattleStatusCheck", Dialog<EnemyStatusCheck>("CpuBattleStatusCheck"));
        Dialog<StageContensCheck>("StageContensCheck");
        MatchResult(Dialog<WorldTourResult>("WorldTourResult"));
        StageResult stageResult = Dialog<StageResult>("StageResult");
        MatchResult(stageResult);
        EngineHost.Set(stageResult, "trainingSprites", new Sprite[System.Enum.GetValues(typeof(TrainingGameController.TrainingMenu)).Length]);
        CPUBattleResult cpuResult = Dialog<CPUBattleResult>("CPUBattleResult");
        MatchResult(cpuResult);
        EngineHost.Set(cpuResult, "medalImages", new GameObject[3]);
        Shops();
        // Shops creates the shop dialogs as scene roots, so they can only be found by name after
        // it runs; a dialog that isn't there leaves its field unset.
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name == "coinShopDialog") EngineHost.Set(controller, "coinShop", root);
            else if (root.name == "lifeShopDialog") EngineHost.Set(controller, "lifeShopDialog", root);
    }

    /// <summary>
    /// The gimmick list in ChallengeSelectManager.GimmickType's order; each entry holds its own table.
    /// </summary>
    static void MatchGimmicks(Transform stage)
    {
        GimickManager manager = EngineHost.Root<GimickManager>();
        manager.transform.SetParent(stage, false);
        var gimmicks = new List<GameObject>();
        // Each entry starts inactive and is appended in call order, so the indices are Normal 0,
        // NetRotate 1, FallOut 2, SlideTable 3, MoveTable 4, Slope 5, EdgeWide 6 and NetWide 7.
        Transform Gimmick(string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(manager.transform, false);
            g.SetActive(false);
            gimmicks.Add(g);
            return g.transform;
        }
        // Side -1 gives the player's half centred at z -0.685, spanning -1.37 to 0; side 1 gives
        // the enemy's half, from 0 to 1.37.
        GameObject Half(Transform parent, float side) =>
            MatchBox(side < 0 ? "PlayerTable" : "EnemyTable", parent, new Vector3(0f, 0.66f, side * 0.685f), new Vector3(1.525f, 0.2f, 1.37f));

        Transform normal = Gimmick("Normal");
        Half(normal, -1);
        Half(normal, 1);

        Transform netRotate = Gimmick("NetRotate");
        Half(netRotate, -1);
        Half(netRotate, 1);
        NetRotate rotate = netRotate.gameObject.AddComponent<NetRotate>();
        // Needs the Net that MatchTable creates before it calls MatchGimmicks; otherwise Find
        // returns null and reading its gameObject throws.
        EngineHost.Set(rotate, "net", stage.Find("Net").gameObject);
        EngineHost.Set(rotate, "maxAngle", 20f);
        EngineHost.Set(rotate, "moveSpeed", 10f);

        Transform fallOut = Gimmick("FallOut");
        fallOut.gameObject.AddComponent<FallOutManager>();
        // Five columns by four rows of 0.305 by 0.685 tiles cover the whole table. The x centres
        // run from -0.61 to 0.61, reaching ±0.7625, and the z centres -1.0275, -0.3425, 0.3425 and
        // 1.0275 reach ±1.37.
        for (int column = -2; column <= 2; column++)
            for (int row = 0; row < 4; row++)
                MatchBox("Tile", fallOut, new Vector3(column * 0.305f, 0.66f, -1.0275f + row * 0.685f), new Vector3(0.305f, 0.2f, 0.685f))
                    .AddComponent<FallOutGimmick>();

        Transform slide = Gimmick("SlideTable");
        EdgeSetting slideEdge = MatchEdge(slide);
        foreach (float side in new[] { -1f, 1f })
        {
            // These halves are split along x instead: each is 0.7625 wide and the full 2.74 long,
            // centred at x ±0.38125. Both share one EdgeSetting, and the z sign of slideVolume and
            // the value of moveRight follow the side.
            SlideTable half = MatchBox(side < 0 ? "LeftTable" : "RightTable", slide, new Vector3(side * 0.38125f, 0.66f, 0f), new Vector3(0.7625f, 0.2f, 2.74f))
                .AddComponent<SlideTable>();
            EngineHost.Set(half, "slideVolume", new Vector3(0f, 0f, side * 0.2f));
            EngineHost.Set(half, "moveRight", side > 0);
            EngineHost.Set(half, "edgeSet", slideEdge);
        }

        Transform move = Gimmick("MoveTable");
        Half(move, 1);
        // Only the enemy half is fixed; player 1's side is a box 0.6 wide and 1.24 long centred at
        // z -0.75, spanning -1.37 to -0.13.
        MatchBox("MovingTable", move, new Vector3(0f, 0.66f, -0.75f), new Vector3(0.6f, 0.2f, 1.24f)).AddComponent<MoveTable>();

        Transform slope = Gimmick("Slope");
        Half(slope, -1);
        // Only the enemy half carries SlopeGimmick, which BallMove.Bound checks to add a random
        // sideways push.
        Half(slope, 1).AddComponent<SlopeGimmick>();

        Transform edgeWide = Gimmick("EdgeWide");
        // The halves are 2 m wide instead of 1.525.
        foreach (float side in new[] { -1f, 1f })
            MatchBox(side < 0 ? "PlayerTable" : "EnemyTable", edgeWide, new Vector3(0f, 0.66f, side * 0.685f), new Vector3(2f, 0.2f, 1.37f));
        EdgeSetting wideEdge = MatchEdge(edgeWide);
        EngineHost.Set(wideEdge, "edgeChange", true);
        EngineHost.Set(wideEdge, "leftPos", 0.9f);
        EngineHost.Set(wideEdge, "rightPos", 0.9f);

        Transform netWide = Gimmick("NetWide");
        Half(netWide, -1);
        Half(netWide, 1);
        EdgeSetting netEdge = MatchEdge(netWide);
        EngineHost.Set(netEdge, "netSizeChange", true);
        EngineHost.Set(netEdge, "netOpacityChengeSize", new Vector3(1.5f, 1f, 1f));
        // Sized like the real net and tagged Net so the ball treats it the same way. Placed at
        // -0.688 under EdgeSetting's 1.524, it comes back to 0.836, the net's centre.
        GameObject clearNet = MatchBox("netOpacity", netEdge.transform, Vector3.zero, new Vector3(1.83f, 0.1525f, 0.02f));
        clearNet.tag = "Net";
        clearNet.transform.localPosition = new Vector3(0f, -0.688f, 0f);
        EngineHost.Set(netEdge, "netOpacity", clearNet);

        EngineHost.Set(manager, "gimick", gimmicks);
    }

    /// <summary>The net posts and clear net holder, 0.688 above the net's centre as EdgeSetting's reset assumes.</summary>
    static EdgeSetting MatchEdge(Transform gimmick)
    {
        var edge = new GameObject("EdgeSetting");
        edge.transform.SetParent(gimmick, false);
        // 0.836 + 0.688 = 1.524 in the gimmick's space, which equals the stage's, since every
        // parent in between sits at the origin.
        edge.transform.localPosition = new Vector3(0f, 0.836f + 0.688f, 0f);
        return edge.AddComponent<EdgeSetting>();
    }

    static GameObject MatchBox(string name, Transform parent, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name, typeof(BoxCollider));
        box.transform.SetParent(parent, false);
        box.transform.localPosition = position;
        box.GetComponent<BoxCollider>().size = size;
        return box;
    }

    static GameObject MatchHidden(string name, Transform parent)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.SetActive(false);
        return g;
    }

    /// <summary>The set scores: three sets at most, and the two markers of the sets not played.</summary>
    static void MatchResult(Result result)
    {
        foreach (string list in new[] { "winScoreBackList_Player", "winScoreBackList_Enemy", "losScoreBackList_Player", "losScoreBackList_Enemy" })
            EngineHost.Set(result, list, new Image[3]);
        foreach (string list in new[] { "winScoreList_Player", "winScoreList_Enemy", "losScoreList_Player", "losScoreList_Enemy" })
            EngineHost.Set(result, list, new Text[3]);
        EngineHost.Set(result, "winScors", new GameObject[2]);
        EngineHost.Set(result, "losScors", new GameObject[2]);
    }

    /// <summary>The challenge select: a gimmick and its level, then the match.</summary>
    /// <summary>The controller's stage (the net and the gimmick list of tables) and the floor the finger's ray lands on.</summary>
    static Transform MatchTable(Component controller)
    {
        // The net box is centred at 0.836 and is 0.1525 high, so its top is at 0.9125, 0.1525
        // above the table top at 0.76; it is 1.83 wide.
        Transform stage = new GameObject("stage").transform;
        EngineHost.Set(controller, "stage", stage);
        MatchBox("Net", stage, new Vector3(0f, 0.836f, 0f), new Vector3(1.83f, 0.1525f, 0.02f)).tag = "Net";
        MatchGimmicks(stage);
        // A 20 by 20 root slab, 0.1 thick with its top at y 0, on the layer the racket's ray mask
        // selects.
        MatchBox("Floor", null, new Vector3(0f, -0.05f, 0f), new Vector3(20f, 0.1f, 20f)).layer = FingerPlaneLayer;
        return stage;
    }

    static void ChallengeSelect() => EngineHost.Root<ChallengeSelectManager>();
}
