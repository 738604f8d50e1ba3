// Stand-in for the Firebase SDK (FirebaseApp, Analytics): dependencies are always available; analytics calls are recorded and printed.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public static class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;

        public static Task<DependencyStatus> FixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static readonly List<string> Calls = new List<string>();

        /// <summary>
        /// Turning collection off is only recorded: later calls are still recorded and printed,
        /// while Firebase stops collecting.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) => Record("SetAnalyticsCollectionEnabled " + enabled);

        public static void SetUserProperty(string name, string property) => Record("SetUserProperty " + name + " " + property);

        public static void SetUserId(string userId) => Record("SetUserId " + userId);

        public static void LogEvent(string name) => Record("LogEvent " + name);

        private static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("FirebaseAnalytics." + call);
        }
    }
}
