// Stand-in for the mobile ad network's SDK: no network and no ad. A rewarded video "shows" at once
// and is always reported as watched to its end.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedVideo
    {
        public event Action OnRewarded;

        public void Show()
        {
            UnityEngine.Debug.Log("Rewarded video shown");
            if (OnRewarded != null)
                OnRewarded();
        }
    }
}
