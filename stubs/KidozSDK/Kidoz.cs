// Stand-in for the Kidoz SDK (KidozSDK), the ad service. It is a stand-in: no ad is loaded or shown.
// As with the SDK, the answers come back on a later frame, through the SDK's own object: init raises
// initSuccess; generateRewarded / generateInterstitial make an ad ready and raise the ready event;
// showRewarded / showInterstitial use the ad and raise the close event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KidozSDK
{
    public class Kidoz : MonoBehaviour
    {
        public static event Action<string> initSuccess;
#pragma warning disable CS0414 // the stand-in's init never fails
        public static event Action<string> initError;
#pragma warning restore CS0414
        public static event Action<string> rewardedReady;
        public static event Action<string> rewardedOnLoadFail;
        public static event Action<string> rewardedClose;
        public static event Action<string> interstitialReady;
        public static event Action<string> interstitialClose;

        private static Kidoz instance;
        private static readonly List<Action> answers = new List<Action>();
        private static bool initialized;
        private static bool rewardedLoaded;
        private static bool interstitialLoaded;

        // Stand-in only: with no fill, a generated ad fails to load.
        public static bool StandInNoFill;

        public static void init(string publisherID, string securityToken)
        {
            Debug.Log("Kidoz: init " + publisherID);
            Answer(() =>
            {
                initialized = true;
                Raise(initSuccess, string.Empty);
            });
        }

        public static void generateRewarded()
        {
            Answer(() =>
            {
                if (!initialized)
                {
                    return;
                }
                rewardedLoaded = !StandInNoFill;
                Raise(rewardedLoaded ? rewardedReady : rewardedOnLoadFail, string.Empty);
            });
        }

        public static void generateInterstitial()
        {
            Answer(() =>
            {
                if (!initialized || StandInNoFill)
                {
                    return;
                }
                interstitialLoaded = true;
                Raise(interstitialReady, string.Empty);
            });
        }

        public static bool getIsRewardedLoaded()
        {
            return rewardedLoaded;
        }

        public static bool getIsInterstitialLoaded()
        {
            return interstitialLoaded;
        }

        public static void showRewarded()
        {
            if (!rewardedLoaded)
            {
                return;
            }
            rewardedLoaded = false;
            Debug.Log("Kidoz: rewarded ad (nothing is shown)");
            Answer(() => Raise(rewardedClose, string.Empty));
        }

        public static void showInterstitial()
        {
            if (!interstitialLoaded)
            {
                return;
            }
            interstitialLoaded = false;
            Debug.Log("Kidoz: interstitial ad (nothing is shown)");
            Answer(() => Raise(interstitialClose, string.Empty));
        }

        // Stand-in only: forgets the listeners, the ads and the answers not yet given.
        public static void StandInReset()
        {
            initSuccess = null;
            initError = null;
            rewardedReady = null;
            rewardedOnLoadFail = null;
            rewardedClose = null;
            interstitialReady = null;
            interstitialClose = null;
            answers.Clear();
            initialized = false;
            rewardedLoaded = false;
            interstitialLoaded = false;
            StandInNoFill = false;
        }

        // The SDK's object, which receives the answers of the native side.
        private static void Answer(Action answer)
        {
            answers.Add(answer);
            if (instance == null)
            {
                GameObject go = new GameObject("KidozObject");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Kidoz>();
            }
        }

        private static void Raise(Action<string> handler, string value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }

        void Update()
        {
            List<Action> due = new List<Action>(answers);
            answers.Clear();
            foreach (Action answer in due)
            {
                answer();
            }
        }
    }

    // The SDK's scene object: it starts the SDK with the publisher's id and token.
    public class KidozInit : MonoBehaviour
    {
        public string PublisherID;
        public string SecurityToken;

        void Start()
        {
            Kidoz.init(PublisherID, SecurityToken);
        }
    }
}
