/*
 * Loads scene 2 when any enemy enters this object's trigger.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider) {
	
		if(collider.gameObject.GetComponent<EnemyManager>()){
            Application.LoadLevel(2);
        }
	}
}
