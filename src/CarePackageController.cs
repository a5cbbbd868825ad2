/*
 * When the player touches the package, adds a random 100 to 2499 to the player's currentHp and
 * destroys the package.
 */
using UnityEngine;

public class CarePackageController : MonoBehaviour {

    public int restoreHp;

	void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.GetComponent<RedNeckController>()) {
            restoreHp = Random.Range(100, 2500);
            collider.gameObject.GetComponent<RedNeckController>().currentHp += restoreHp;
            DestroyObject(gameObject);
        }
    }
}
