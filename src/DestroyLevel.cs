/*
 * Checks entering colliders for the replacer tag but does nothing with them.
 */
using UnityEngine;

public class DestroyLevel : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.tag == "replacer") {
        }
    }
}
