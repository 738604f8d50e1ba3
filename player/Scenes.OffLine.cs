using UnityEngine;
using UnityEngine.UI;

/// <summary>The two-player match on one device: its setting screen and the match.</summary>
public static partial class Scenes
{
    const int ResultSets = 3;

    /// <summary>
    /// The rule and gimmick pickers and the two players' racket carousels, each with its racket name
    /// and the filter that covers it once its player is ready. (The names and filters are given: a
    /// screen's only Text or Image would be taken for every Text or Image field.)
    /// </summary>
    static void OffLineBattleSetting()
    {
        OffLineBattleSettingManager manager = EngineHost.Root<OffLineBattleSettingManager>();
        EngineHost.Set(manager, "scoreInfinitScroll", Picker("ScoreScroll", "scoreNodeOriginal", typeof(Text), out Component scoreNode));
        EngineHost.Set(manager, "scoreNodeOriginal", scoreNode);
        EngineHost.Set(manager, "gimmickInfinitScroll", Picker("GimmickScroll", "gimmickNodeOriginal", typeof(Image), out Component gimmickNode));
        EngineHost.Set(manager, "gimmickNodeOriginal", gimmickNode);
        EngineHost.Set(manager, "gimmickSprites", new Sprite[System.Enum.GetValues(typeof(ChallengeSelectManager.GimmickType)).Length]);
        for (int player = 1; player <= 2; player++)
        {
            InfiniteScrollRacketSet carousel = Carousel("Player" + player + "RacketScroll", new Vector3(540, player == 1 ? 480 : 1440, 0), player == 1 ? 0 : 180);
            EngineHost.Set(manager, "player" + player + "RacketScroll", carousel);
            EngineHost.Set(manager, "RacketNameText" + player, Child<Text>("RacketNameText" + player, carousel.gameObject));
            Image filter = Child<Image>("player" + player + "NonTouchFilter", carousel.gameObject);
            filter.gameObject.SetActive(false);
            EngineHost.Set(manager, "player" + player + "NonTouchFilter", filter);
        }
    }

    /// <summary>An up/down picker: the recycled nodes sit under the moved view port, the template first.</summary>
    static InfiniteScroll Picker(string name, string original, System.Type nodeType, out Component node)
    {
        InfiniteScroll scroll = EngineHost.Root<InfiniteScroll>(name);
        var viewPort = new GameObject("viewPort", typeof(RectTransform));
        viewPort.transform.SetParent(scroll.transform, false);
        EngineHost.Set(scroll, "viewPort", viewPort.transform);
        node = new GameObject(original, nodeType).GetComponent(nodeType);
        node.transform.SetParent(viewPort.transform, false);
        return scroll;
    }

    /// <summary>
    /// A player's racket carousel across the screen, dragged by the finger; the node at its centre is the
    /// racket picked. Player 2's is turned to face the far side of the device.
    /// </summary>
    static InfiniteScrollRacketSet Carousel(string name, Vector3 screenPosition, float angle)
    {
        InfiniteScrollRacketSet set = EngineHost.Root<InfiniteScrollRacketSet>(name);
        set.gameObject.AddComponent<RectTransform>();
        set.transform.position = screenPosition;
        set.transform.eulerAngles = new Vector3(0, 0, angle);
        var view = new GameObject("view", typeof(RectTransform));
        view.transform.SetParent(set.transform, false);
        EngineHost.Set(set, "view", view.transform);
        ScrollRect scroll = Child<ScrollRect>("scroView", set.gameObject);
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(1080, 300);
        scroll.content = (RectTransform)view.transform;
        scroll.vertical = false;
        EngineHost.Set(set, "scroView", scroll);
        var node = new GameObject("nodeOriginal", typeof(RectTransform)).AddComponent<InfiniteScrollRacketNode>();
        node.transform.SetParent(view.transform, false);
        node.nodeRect = (RectTransform)node.transform;
        EngineHost.Set(node, "canvasFrame", set.transform);
        EngineHost.Set(node, "racketImage", Child<Image>("racketImage", node.gameObject));
        EngineHost.Set(set, "nodeOriginal", node);
        return set;
    }

    /// <summary>
    /// The match of the Game scene (table and gimmicks, net, floor, ball, judge) with two players:
    /// player 1 plays from z &lt; 0 on the lower half of the screen, player 2 from z &gt; 0 on the upper
    /// half, their cameras turned so each sees their own side upright.
    /// </summary>
    static void OffLineBattle()
    {
        OffLineGameController controller = EngineHost.Root<OffLineGameController>();
        Transform stage = MatchTable(controller);

        var ball = new GameObject("Ball", typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer), typeof(BallMove)) { tag = "Ball" };
        ball.GetComponent<SphereCollider>().radius = BallBase.BallRadius;

        RacketOffLine player1 = OffLineRacket("Player1", true, out CameraMove camera1);
        RacketOffLine player2 = OffLineRacket("Player2", false, out CameraMove camera2);
        EngineHost.Set(player1, "enemyPlayer", player2);
        EngineHost.Set(player1, "enemyCameraMove", camera2);
        EngineHost.Set(player2, "enemyPlayer", player1);
        EngineHost.Set(player2, "enemyCameraMove", camera1);
        EngineHost.Set(controller, "player", player1);
        EngineHost.Set(controller, "mainCamera", camera1);
        EngineHost.Set(controller, "player2", player2);
        EngineHost.Set(controller, "mainCamera2", camera2);

        // No CPU here: the references to it stay empty, as the gimmicks expect offline.
        foreach (Component user in stage.GetComponentsInChildren<Component>(true))
        {
            if (user is GimickManager || user is SlopeGimmick) EngineHost.Set(user, "enemy", None<EnemyRacket>());
            if (user is MoveTable || user is SlideGimmick) EngineHost.Set(user, "enemy", None<EnemyAI>());
        }

        EngineHost.Root<PointManagerOffLine>();
        EngineHost.Root<ScoreBoardOffline>();
        Judge judge = EngineHost.Root<Judge>();
        judge.gameObject.SetActive(false);
        foreach (string banner in new[] { "outUI", "netUI", "twoBoundsUI", "letUI", "deuse" })
            EngineHost.Set(judge, banner, MatchHidden(banner, judge.transform));
        new GameObject("BoundMark", typeof(BoundMark)) { tag = "BoundMark" }.SetActive(false);

        GameObject coin = EngineHost.Prefab("Coin", typeof(SphereCollider), typeof(CoinHit));
        coin.GetComponent<SphereCollider>().isTrigger = true;
        coin.GetComponent<SphereCollider>().radius = 0.1f;
        EngineHost.Set(controller, "coinEmergenceSet", new CoinEmergenceSet { CoinHit = coin.GetComponent<CoinHit>() });

        OffLineBattleResult result = EngineHost.Root<OffLineBattleResult>();
        result.gameObject.SetActive(false);
        foreach (string list in new[] { "winScoreBackList_Player", "winScoreBackList_Enemy", "losScoreBackList_Player", "losScoreBackList_Enemy" })
            EngineHost.Set(result, list, new Image[ResultSets]);
        foreach (string list in new[] { "winScoreList_Player", "winScoreList_Enemy", "losScoreList_Player", "losScoreList_Enemy" })
            EngineHost.Set(result, list, new Text[ResultSets]);
        EngineHost.Set(result, "winHyphen", new GameObject[2]);
        EngineHost.Set(result, "losHyphen", new GameObject[2]);
    }

    /// <summary>A player's racket at their end and their camera on their half of the screen.</summary>
    static RacketOffLine OffLineRacket(string name, bool isPlayer1, out CameraMove camera)
    {
        float end = isPlayer1 ? -1f : 1f;
        var view = new GameObject(name + "Camera", typeof(CameraMove));
        view.transform.position = new Vector3(0f, 2.5f, end * 4f);
        view.transform.rotation = Quaternion.Euler(35f, isPlayer1 ? 0f : 180f, 0f);
        Camera lens = Child<Camera>("Camera", view);
        lens.rect = new Rect(0f, isPlayer1 ? 0f : 0.5f, 1f, 0.5f);
        if (!isPlayer1) lens.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        camera = view.GetComponent<CameraMove>();

        RacketOffLine racket = EngineHost.Root<RacketOffLine>(name);
        racket.startRacketPosition = new Vector3(0f, 0.95f, end * 1.7f);
        racket.defaultRacketPosition = new Vector3(0f, 0.95f, end * 1.5f);
        racket.transform.position = racket.startRacketPosition;
        if (!isPlayer1) racket.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        EngineHost.Set(racket, "isPlayer1", isPlayer1);
        EngineHost.Set(racket, "layerMask", (LayerMask)(1 << FingerPlaneLayer));
        EngineHost.Set(racket, "mainCamea", camera);
        EngineHost.Set(racket, "enemy", None<EnemyRacket>());
        return racket;
    }

    /// <summary>A reference the scene leaves empty: a removed object, which reads as null.</summary>
    static T None<T>() where T : Component
    {
        T gone = new GameObject("None").AddComponent<T>();
        Object.DestroyImmediate(gone.gameObject);
        return gone;
    }
}
