// Stand-in for the Tapjoy ad network's Unity plug-in: the Android binding's install, which shows no ads, and the
// runtime callbacks class that the game's sample overrides. The install takes the installing game's callbacks
// subclass and asks it for the Fyber user id.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool IsInstalled { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Install()
        {
            IsInstalled = true;
            UnityEngine.Debug.Log("Tapjoy: Android binding installed");
            Type callbacks = Assembly.GetCallingAssembly().GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(TapjoyRuntimeCallbacks)) && !t.IsAbstract);
            if (callbacks != null)
                UnityEngine.Debug.Log("Tapjoy: Fyber user id \"" + ((TapjoyRuntimeCallbacks)Activator.CreateInstance(callbacks)).GetFyberUserId() + "\"");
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
