// Stand-in for Control Freak's touch input: a button reads as held while the host holds it, and
// as down in the first frame of that.
using System.Collections.Generic;

public static class CFInput {

    public static readonly HashSet<string> held = new HashSet<string>();
    public static readonly HashSet<string> down = new HashSet<string>();

    public static bool GetButton(string name) {
        return held.Contains(name);
    }

    public static bool GetButtonDown(string name) {
        return down.Contains(name);
    }
}
