using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the example's own commands on its scenes, with a new PlayerPrefs file and the
/// static state that the jobs read set afresh, and reads what the program printed.
/// </summary>
public abstract class GameTest {

    private readonly StringWriter output = new StringWriter();

    protected GameTest() {

        Program.Setup(Path.GetTempFileName());
        Time.timeScale = 1;
        AudioListener.pause = MuteButtonEvents.muted = false;
        EnemyManager.deaths = 0;
        SpawnManager.objectTransferPool.Clear();
        CFInput.held.Clear();
        Singletone<AndroidAdMobController>.instance = new AndroidAdMobController();
        Singletone<GooglePlayConnection>.instance = new GooglePlayConnection();
        Singletone<GooglePlayManager>.instance = new GooglePlayManager();
        GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
        System.Console.SetOut(output);
    }

    protected string Run(params string[] commands) {

        foreach (string command in commands) {
            Program.Run(command);
        }
        return output.ToString();
    }

    protected static GameObject Obj(string name) {

        return Host.objects.First(g => g.name == name);
    }

    protected static T Get<T>(string name) where T : Component {

        return Obj(name).GetComponent<T>();
    }
}
