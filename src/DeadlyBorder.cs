/*
 * Kills any player entering the trigger by setting its health to -1 and its currentHp to 0.
 */
using UnityEngine;

public class DeadlyBorder : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.GetComponent<RedNeckController>()) {

            collider.gameObject.GetComponent<RedNeckController>().health = -1;
            collider.gameObject.GetComponent<RedNeckController>().currentHp = 0;
        }
    }
}
