/*
 * On Android, there are two cases. If the shared AdMob controller is already initialized, each
 * loaded banner it holds that is not on screen is shown. Otherwise the controller is initialized
 * and a new bottom-center smart banner is created and shown at once. Both paths then set the
 * game-over interstitial unit and start an interstitial.
 */
using UnityEngine;

public class AdMobControllerFull : MonoBehaviour {

    private const string MY_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    private const string GAME_OVER_AD_UNIT = "ca-app-pub-0000000000000000/1111111111";

    private GoogleMobileAdBanner banner;

    private void Start() {

        if (Application.platform == RuntimePlatform.Android) {
            if (Singletone<AndroidAdMobController>.instance.IsInited) {

                foreach(GoogleMobileAdBanner b in Singletone<AndroidAdMobController>.instance.banners) {

                    if (b.IsLoaded && !b.IsOnScreen) {

                        b.Show();
                    }
                }

                // In both branches the interstitial unit is set first and the interstitial is
                // started after it.
                Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(GAME_OVER_AD_UNIT);
                Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
            }
            else {
                Singletone<AndroidAdMobController>.instance.Init(MY_AD_UNIT_ID);

                banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
                banner.Show();

                Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(GAME_OVER_AD_UNIT);
                Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
            }
        }
    }
}
