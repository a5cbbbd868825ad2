// Stand-in for the Android Native plug-in: ads, Google Play and native dialogs, with no device and
// no network. What a device would show is printed as one line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Singletone<T> where T : new() {

    private static T created;

    public static T instance {
        get {
            if (created == null) {
                created = new T();
            }
            return created;
        }
        set { created = value; }
    }

    public static bool IsDestroyed { get { return created == null; } }
}

public enum GADBannerSize { SMART_BANNER }

public enum GoogleGenger { Unknown }

public class GoogleMobileAdBanner {

    public readonly string description;
    public bool IsLoaded = true;
    public bool IsOnScreen;

    public GoogleMobileAdBanner(string description) {
        this.description = description;
    }

    public void Show() {
        IsOnScreen = true;
        Console.WriteLine("ad banner shown: " + description);
    }

    public void Hide() {
        IsOnScreen = false;
        Console.WriteLine("ad banner hidden: " + description);
    }
}

public class AndroidAdMobController {

    public bool IsInited;
    public readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
    private string unitId, interstitialUnitId;
    private GoogleGenger gender;

    public void Init(string adUnitId) {
        unitId = adUnitId;
        IsInited = true;
    }

    public void SetGender(GoogleGenger value) {
        gender = value;
    }

    /// <summary>
    /// The new banner is loaded and off screen.
    /// </summary>
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner(size + " " + anchor + " " + unitId + " " + gender);
        banners.Add(banner);
        return banner;
    }

    public void SetInterstisialsUnitID(string adUnitId) {
        interstitialUnitId = adUnitId;
    }

    public void StartInterstitialAd() {
        Console.WriteLine("interstitial ad: " + interstitialUnitId);
    }
}

public class CEvent {

    public object data;

    public CEvent(object data) {
        this.data = data;
    }
}

public class GooglePlayResult {

    public bool isSuccess;
    public string message;
    public string achievementId;
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public enum GPCollectionType { COLLECTION_PUBLIC }

public enum GPBoardTimeSpan { TIME_SPAN_ALL_TIME }

public class EventDispatcher {

    private readonly List<KeyValuePair<string, Delegate>> listeners = new List<KeyValuePair<string, Delegate>>();

    public void addEventListener(string name, Action handler) {
        listeners.Add(new KeyValuePair<string, Delegate>(name, handler));
    }

    public void addEventListener(string name, Action<CEvent> handler) {
        listeners.Add(new KeyValuePair<string, Delegate>(name, handler));
    }

    public void removeEventListener(string name, Action handler) {
        listeners.Remove(new KeyValuePair<string, Delegate>(name, handler));
    }

    public void removeEventListener(string name, Action<CEvent> handler) {
        listeners.Remove(new KeyValuePair<string, Delegate>(name, handler));
    }

    protected void dispatch(string name, object data = null) {
        foreach (Delegate handler in listeners.Where(l => l.Key == name).Select(l => l.Value).ToList()) {
            if (handler is Action) {
                ((Action)handler)();
            }
            else {
                ((Action<CEvent>)handler)(new CEvent(data));
            }
        }
    }
}

public class GooglePlayConnection : EventDispatcher {

    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

    public void start(int clients) {
        // Connects at once and dispatches player_connected synchronously, with no device or
        // network. The real plugin connects to Google Play asynchronously and reports later.
        if (state != GPConnectionState.STATE_CONNECTED) {
            state = GPConnectionState.STATE_CONNECTED;
            dispatch("player_connected");
        }
    }
}

public class GooglePlayerTemplate {

    public string name;
}

public class GPLeaderBoard {

    internal int best;

    public int GetScore(GPCollectionType collection, GPBoardTimeSpan timeSpan) {
        return best;
    }
}

public class GooglePlayManager : EventDispatcher {

    public GooglePlayerTemplate player;
    private readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

    private static GooglePlayResult Result(string message) {
        bool connected = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
        return new GooglePlayResult { isSuccess = connected, message = connected ? message : "not connected" };
    }

    /// <summary>
    /// The signed-in player is the local user.
    /// </summary>
    public void loadPlayer() {
        GooglePlayResult result = Result("");
        if (result.isSuccess) {
            player = new GooglePlayerTemplate { name = Environment.UserName };
        }
        dispatch("player_loaded", result);
    }

    /// <summary>
    /// The board keeps its best score.
    /// </summary>
    public void submitScore(string leaderboardName, int score) {
        GooglePlayResult result = Result(score + " to " + leaderboardName);
        if (result.isSuccess) {
            if (!boards.ContainsKey(leaderboardName)) {
                boards[leaderboardName] = new GPLeaderBoard();
            }
            boards[leaderboardName].best = Math.Max(boards[leaderboardName].best, score);
        }
        dispatch("score_submited", result);
    }

    public void showLeaderBoard(string leaderboardName) {
        GPLeaderBoard board = GetLeaderBoard(leaderboardName);
        Console.WriteLine("leaderboard " + leaderboardName + ": best " + (board == null ? "none" : board.best.ToString()));
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId) {
        GPLeaderBoard board;
        return boards.TryGetValue(leaderboardId, out board) ? board : null;
    }
}

public static class AndroidNative {

    public static void showMessage(string title, string message) {
        Console.WriteLine("message: " + title + ": " + message);
    }
}
