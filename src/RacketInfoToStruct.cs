public class RacketInfoToStruct
{
    public static class UnlockType
    {
        public const int NORMAL = 0;
    }
}
