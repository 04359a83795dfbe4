namespace TapjoyUnity
{
    /// <summary>
    /// This will be the callback class for all of the Tapjoy callbacks
    /// Feel free to modify it as needed.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
    //---------------------------------------------------------
    // Fyber Callback
    //---------------------------------------------------------
    public override string GetFyberUserId()
        {
            // Always returns an empty string, so no user ID is passed on.
            return string.Empty;
        }
    }
}
