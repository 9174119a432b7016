// Stand-in for the Google Mobile Ads SDK (AdMob). It is a stand-in that does nothing: no ad is ever
// requested, loaded or shown, and no event is raised.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            /// <summary>
            /// The builder ignores every argument, so the built request carries no keywords and no
            /// child-directed tag. The SDK's builder passes both on with the ad request.
            /// </summary>
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded { add { } remove { } }
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdClosed { add { } remove { } }

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }

        public void Destroy()
        {
        }
    }

    public class NativeExpressAdView
    {
    }

    public class RewardBasedVideoAd
    {
        public void LoadAd(AdRequest request, string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }
    }
}
