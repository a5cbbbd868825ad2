/*
 * Removes this object 0.2 seconds after a RedNeckController body touches it.
 */
using UnityEngine;

public class Destroyables : MonoBehaviour
{

	
	void OnCollisionEnter2D(Collision2D collider)
	{
		if(collider.gameObject.GetComponent<RedNeckController>()){
			DestroyObject(gameObject,0.2f);
		}
	}
}
