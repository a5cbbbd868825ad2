// Stand-in for the Daikon Forge GUI controls: only the members the game's scripts and the example
// host use. A click reaches an enabled control only.
using System;
using UnityEngine;

public class dfMouseEventArgs {

    public dfControl Source;
}

public class dfControl : MonoBehaviour {

    public bool IsVisible = true;
    public bool IsEnabled = true;

    /// <summary>
    /// A scene binds this to a method, as the GUI's event bindings do.
    /// </summary>
    public event Action<dfControl, dfMouseEventArgs> Click;

    public void Disable() {
        IsEnabled = false;
    }

    /// <summary>
    /// What a tap on the control does: raises Click and sends OnClick to its object's components.
    /// </summary>
    public void DoClick() {
        if (!IsEnabled) {
            return;
        }
        dfMouseEventArgs args = new dfMouseEventArgs { Source = this };
        if (Click != null) {
            Click(this, args);
        }
        Host.Send(gameObject, "OnClick", this, args);
    }
}

public class dfButton : dfControl {
}

public class dfLabel : dfControl {

    public string Text;
}

public class dfPanel : dfControl {
}

public class dfSprite : dfControl {
}

public class dfTweenVector3 : MonoBehaviour {

    public string TweenName;
    public bool IsPlaying;

    public void Play() {
        IsPlaying = true;
    }
}
