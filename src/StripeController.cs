using UnityEngine;
using System.Collections.Generic;

public class StripeController : MonoBehaviour {

    /// <summary>
    /// Where pooled zombies reappear when LevelCreator moves this stripe.
    /// </summary>
    public List<Transform> spawnList;
}
