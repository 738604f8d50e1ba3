/// <summary>
/// How a racket is unlocked, compared with RacketModelData.getType.
/// </summary>
public class RacketInfoToStruct
{
    public static class UnlockType
    {
        public const int NORMAL = 0;    // 進行（ランキング・ステージ）で開く
    }
}
