// Stand-in for the Tapjoy SDK's runtime callback base class.
namespace TapjoyUnity
{
    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}
