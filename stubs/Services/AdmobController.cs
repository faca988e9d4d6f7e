// Stand-in for the game's wrapper of the AdMob SDK: counts the requests for an interstitial and logs
// one every AppConfigs.NUM_TO_SHOW_ADS requests.
using UnityEngine;

namespace Plugin
{
    public class AdmobController : MonoBehaviour
    {
        public static AdmobController instance;

        protected int _count;

        void Awake()
        {
            instance = this;
        }

        public void showInterstitialWithCount()
        {
            _count++;
            if (_count % AppConfigs.NUM_TO_SHOW_ADS == 0)
            {
                Debug.Log("Interstitial ad shown");
            }
        }
    }
}
