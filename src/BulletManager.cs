/*
 * Removes the bullet one second after it wakes, or on its first trigger contact if that comes
 * sooner.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour {

    public int power = 30;

    private void Awake() {

        Destroy(gameObject, 1);
    }

    void OnTriggerEnter2D(Collider2D collider) {

        Destroy(gameObject);
    }
}
