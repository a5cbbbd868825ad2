using UnityEngine;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour {

    /// <summary>
    /// Dead enemies, deactivated, handed on for reuse.
    /// </summary>
    public static List<GameObject> objectTransferPool = new List<GameObject>();
}
