/*
 * Hides banners at start, optionally starts a game-over interstitial, and lets the Pause button
 * toggle one banner. If the shared AdMob controller is already initialized, every on-screen banner
 * it holds is hidden. Otherwise the controller is initialized, and a new banner is created, hidden
 * and kept in banner. Update toggles only that kept banner.
 */
using UnityEngine;

public class AdObjectController : MonoBehaviour {

    private const string MY_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    private const string GAME_OVER_AD_UNIT = "ca-app-pub-0000000000000000/1111111111";

    public bool paused = false;

    public bool IsInterstitialAd;

    private GoogleMobileAdBanner banner;

    private void Start() {

        // There is no Android platform check here, unlike the other ad controllers.
        if (Singletone<AndroidAdMobController>.instance.IsInited) {

            foreach(GoogleMobileAdBanner b in Singletone<AndroidAdMobController>.instance.banners) {

                if(b.IsOnScreen) {

                    b.Hide();
                }
            }

            if (IsInterstitialAd) {
                Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(GAME_OVER_AD_UNIT);
                Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
            }
        }
        else {
            Singletone<AndroidAdMobController>.instance.Init(MY_AD_UNIT_ID);

            banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
            banner.Hide();

            if (IsInterstitialAd) {
                Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(GAME_OVER_AD_UNIT);
                Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
            }
        }
    }

    private void Update() {

        // banner is set only when this instance initialized the controller in Start, so otherwise
        // Pause does nothing here.
        if (banner == null) {
            return;
        }

        // Each Pause press flips paused: the first shows the banner, the next hides it.
        if (CFInput.GetButtonDown("Pause") && !paused) {
            paused = true;
            // paused flips on every press, even when the Show or Hide condition is not met.
            if (banner.IsLoaded && !banner.IsOnScreen) {
                banner.Show();
            }
        }
        else if (CFInput.GetButtonDown("Pause") && paused) {
            paused = false;
            if (banner.IsLoaded && banner.IsOnScreen) {
                banner.Hide();
            }
        }
    }
}
