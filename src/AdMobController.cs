/*
 * On Android, initializes the shared AdMob controller once with a bottom-center smart banner and
 * shows that banner if it has already loaded. On every platform it first sets
 * CameraController.first back to true.
 */
using UnityEngine;

public class AdMobController : MonoBehaviour {

    private const string MY_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    private const string GAME_OVER_AD_UNIT = "ca-app-pub-0000000000000000/1111111111";

    private GoogleMobileAdBanner banner;

    private void Start() {

        CameraController.first = true;

        if (Application.platform == RuntimePlatform.Android) {
            if (!Singletone<AndroidAdMobController>.instance.IsInited) {
                Singletone<AndroidAdMobController>.instance.Init(MY_AD_UNIT_ID);
                Singletone<AndroidAdMobController>.instance.SetGender(GoogleGenger.Unknown);
                banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);

            }

            // banner is assigned only in the init branch, so when the controller was already
            // initialized this show step is skipped.
            if (banner != null && banner.IsLoaded && !banner.IsOnScreen) {
                banner.Show();
            }
        }
    }
}
