namespace ui
{
    public class RacketSelectScrollView
    {
        /// <summary>
        /// A racket's saved open state (SaveData.RacketOpenLoad): 0 until it is opened.
        /// </summary>
        public enum OpenState
        {
            FutureOpened = 0,
        }
    }
}
