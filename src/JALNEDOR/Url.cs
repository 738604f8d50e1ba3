/*
 * Builds server endpoint URLs from a ScriptableObject asset named "Url", loaded from Resources on
 * first access and then cached. Each service has an Environment whose Url picks the testing or
 * production string according to _testMode. The static helpers append "/<Service>/" and an action
 * name. When a service's own URL is null or empty they use the _default environment instead.
 * Purchase URLs come from per-OS consumable and subscription strings, with the same fallback to
 * _default.
 */
using System;
using UnityEngine;
using JALNEDOR.Json;

namespace JALNEDOR
{
    public class Url : ScriptableObject
    {
        [SerializeField]
        Environment _takeOverUser = null;

        [SerializeField]
        Environment _feedBack = null;

        [SerializeField]
        Environment _gameHistory = null;

        [SerializeField]
        Environment _tableTennis3DUser = null;

        [SerializeField]
        Environment _userData = null;

        /// <summary>
        /// Base URL used by every helper whose own environment URL is empty.
        /// </summary>
        [SerializeField]
        Environment _default = null;

        [SerializeField]
        Environment _account = null;

        [SerializeField]
        Environment _general = null;

        [SerializeField]
        Environment _incentive = null;

        [SerializeField]
        Environment _user = null;

        [SerializeField]
        Environment _referrer = null;

        [SerializeField]
        Environment _history = null;

        [SerializeField]
        Environment _present = null;

        [SerializeField]
        Environment _takeover = null;

        [SerializeField]
        Environment _purchase = null;

        [SerializeField]
        Purchase4 _purchase4 = null;

        /// <summary>
        /// A pair of server addresses per platform, with a switch between testing and production.
        /// </summary>
        [System.Serializable]
        public class Environment
        {
            public Platform _android;
            public Platform _ios;

            public string Url
            {
                get
                {
                    // The result always comes from _android; _ios is not read here.
                    Platform platform = null;
                    platform = _android;

                    // If the chosen string is empty, the static helpers fall back to _default.Url.
                    if (platform._testMode)
                    {
                        return platform._testing;
                    }
                    else
                    {
                        return platform._production;
                    }
                }
            }

            [System.Serializable]
            public class Platform
            {
                public bool _testMode;
                [TextArea]
                public string _production;
                [TextArea]
                public string _testing;
            }
        }

        [System.Serializable]
        public class Purchase4
        {
            public Os android;

            public Os iOS;

            [System.Serializable]
            public class Os
            {
                public string consumable;
                public string subscription;
            }
        }

        public static string TakeOverUser(string add)
        {
            // The service's Url getter is evaluated twice. For example, if _takeOverUser is empty
            // and _default.Url is B, TakeOverUser("InsertTakeOverUser") returns B +
            // "/TakeOverUser/InsertTakeOverUser".
            return (String.IsNullOrEmpty(Instance._takeOverUser.Url) ? Instance._default.Url : Instance._takeOverUser.Url) + "/TakeOverUser/" + add;
        }

        public static string FeedBack(string add)
        {
            return (String.IsNullOrEmpty(Instance._feedBack.Url) ? Instance._default.Url : Instance._feedBack.Url) + "/FeedBack/" + add;
        }

        public static string GameHistory(string add)
        {
            return (String.IsNullOrEmpty(Instance._gameHistory.Url) ? Instance._default.Url : Instance._gameHistory.Url) + "/GameHistory/" + add;
        }

        public static string TableTennis3DUser(string add)
        {
            return (String.IsNullOrEmpty(Instance._tableTennis3DUser.Url) ? Instance._default.Url : Instance._tableTennis3DUser.Url) + "/TableTennis3DUser/" + add;
        }

        public static string UserData(string add)
        {
            return (String.IsNullOrEmpty(Instance._userData.Url) ? Instance._default.Url : Instance._userData.Url) + "/UserData/" + add;
        }

        /// <summary>
        /// Cached asset, shared by every static helper.
        /// </summary>
        static Url _instance = null;
        public static Url Instance
        {
            get
            {
                // If no "Url" asset is found, the load returns null, _instance stays null, and the
                // next access tries to load again.
                if (_instance == null)
                {
                    _instance = Resources.Load<Url>("Url");
                }

                return _instance;
            }
        }

        public static string Account(string add)
        {
            return (String.IsNullOrEmpty(Instance._account.Url) ? Instance._default.Url : Instance._account.Url) + "/Account/" + add;
        }

        public static string General(string add)
        {
            return (String.IsNullOrEmpty(Instance._general.Url) ? Instance._default.Url : Instance._general.Url) + "/General/" + add;
        }

        public static string Incentive(string add)
        {
            return (String.IsNullOrEmpty(Instance._incentive.Url) ? Instance._default.Url : Instance._incentive.Url) + "/Incentive/" + add;
        }

        public static string User(string add)
        {
            return (String.IsNullOrEmpty(Instance._user.Url) ? Instance._default.Url : Instance._user.Url) + "/User/" + add;
        }

        public static string Referrer(string add)
        {
            return (String.IsNullOrEmpty(Instance._referrer.Url) ? Instance._default.Url : Instance._referrer.Url) + "/Referrer/" + add;
        }

        public static string History(string add)
        {
            return (String.IsNullOrEmpty(Instance._history.Url) ? Instance._default.Url : Instance._history.Url) + "/History/" + add;
        }

        public static string Present(string add)
        {
            return (String.IsNullOrEmpty(Instance._present.Url) ? Instance._default.Url : Instance._present.Url) + "/Present/" + add;
        }

        public static string Takeover(string add)
        {
            return (String.IsNullOrEmpty(Instance._takeover.Url) ? Instance._default.Url : Instance._takeover.Url) + "/Takeover/" + add;
        }

        public static string Purchase(string add)
        {
            return (String.IsNullOrEmpty(Instance._purchase.Url) ? Instance._default.Url : Instance._purchase.Url) + "/Purchase/" + add;
        }

        public static string AndroidConsumable
        {
            get
            {
                // No action name is appended, so the result always ends in a slash. An empty
                // consumable string falls back to the shared _default URL, not to another purchase
                // entry.
                return (String.IsNullOrEmpty(Instance._purchase4.android.consumable) ? Instance._default.Url : Instance._purchase4.android.consumable) + "/AndroidConsumable/";
            }
        }
        public static string AndroidSubscription
        {
            get
            {
                return (String.IsNullOrEmpty(Instance._purchase4.android.subscription) ? Instance._default.Url : Instance._purchase4.android.subscription) + "/AndroidSubscription/";
            }
        }
        public static string iOSConsumable
        {
            get
            {
                return (String.IsNullOrEmpty(Instance._purchase4.iOS.consumable) ? Instance._default.Url : Instance._purchase4.iOS.consumable) + "/iOSConsumable/";
            }
        }
        public static string iOSSubscription
        {
            get
            {
                return (String.IsNullOrEmpty(Instance._purchase4.iOS.subscription) ? Instance._default.Url : Instance._purchase4.iOS.subscription) + "/iOSSubscription/";
            }
        }
    }
}
