namespace TapjoyUnity
{
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Fyber のユーザーID を返却
        /// 指定 Native SDK:5.2 以降、または Unity:6.1.0 以降が対象
        /// </summary>
        /// <returns>Fyber のユーザーID</returns>
        public override string GetFyberUserId() => string.Empty;
    }
}
