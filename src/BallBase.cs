using UnityEngine;

/// <summary>
/// The ball's state that the rackets, controllers and gimmicks read and write, and the table's
/// measures every part of the match works in (metres, world axes).
/// Player 1 (the human) plays from z &lt; 0, the CPU or player 2 from z &gt; 0; the net stands at z 0.
/// The numbers come from the code that uses them: racket height 0.95 and home z -1.5 (RacketBase),
/// a ball at y 0.75 or lower counts as below the table (PlayerRacket), the CPU aims within x ±0.65
/// (EnemyAI, EdgeSetting), the sniping area lies at y 0.78 within x ±0.7 and z 0.35..1.35
/// (SnipeingObje), and the coins and spin targets within z 0.25..1.25.
/// </summary>
public class BallBase : MonoBehaviour
{
    public const float TableHeight = 0.76f;         // 卓球台の上面の高さ
    public const float TableHalfLength = 1.37f;     // 台の端（z ±）
    public const float TableHalfWidth = 0.7625f;    // 台の端（x ±）
    public const float NetHeight = 0.9125f;         // ネットの上端の高さ
    public const float NetHalfWidth = 0.915f;       // 支柱まで含めたネットの幅（x ±）
    public const float BallRadius = 0.02f;
    public const float ServeHeight = 0.95f;         // サーブ待ちのボールの高さ（ラケットの高さ）
    public const float ServePositionZ = 1.2f;       // サーブ待ちのボールの位置（z ±）

    public bool noHit;          // 打てない（打たれてから相手側で正しくバウンドするまで、ラリー終了後）
    public bool rallyEnd;       // ポイントが決まってから次のサーブの準備まで
    public bool play;           // 打たれて飛んでいる
    public int rallyCount;      // このラリーで打たれた回数
    public bool hitIsPlayer1;   // 最後に打ったのがプレイヤー1か
    public bool smashCheck;     // スマッシュされた球か
    public bool serveThrow;     // トスを上げたサーブか
    public float curvePower;    // 横に曲がる力
    public float downForce;     // 下に落ちる力
    public float cutForce;      // 逆回転で失速する力
    public int doubleTap;       // トス用のタップ回数
    private Vector3 boundCutPower = Vector3.zero;   // 次のバウンドで加わるカットの力

    public Vector3 BoundCutPower { get => boundCutPower; set => boundCutPower = value; }

    public virtual void Hit(Vector3 power)
    {
    }

    public virtual void TrailSet(bool on, float value, int kind)
    {
    }

    public virtual void StartSet()
    {
    }

    public virtual void RotateChenge(Vector3 spin)
    {
    }
}
