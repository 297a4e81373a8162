// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and analytics service that is not
// rebuilt here: Init marks it initialised and calls back; ActivateApp reports nothing.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>No application is registered with the service here.</summary>
        public static string AppId { get; private set; } = string.Empty;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
        }
    }
}
