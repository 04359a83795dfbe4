// Stand-in for the Tapjoy ad network's Unity plug-in: the Android binding's install, which shows no ads, and the
// runtime callbacks class that the game's sample overrides.
namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool IsInstalled { get; private set; }

        public static void Install()
        {
            IsInstalled = true;
            UnityEngine.Debug.Log("Tapjoy: Android binding installed");
        }
    }
}

namespace TapjoyUnity
{
    public class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return null; }
    }
}
