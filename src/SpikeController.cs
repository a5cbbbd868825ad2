/*
 * Moves this object along its local y or x axis at motionSpeed units per second, and reverses on
 * touching a border trigger.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour
{

	public float motionSpeed;
	public bool isY;

	void Update()
	{

			if (isY) {
					transform.Translate (new Vector3 (0, motionSpeed * Time.deltaTime, 0));
			} else { 
					transform.Translate (new Vector3 (motionSpeed * Time.deltaTime, 0, 0));
			}

	


	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "border") {
						motionSpeed = -motionSpeed;
				}
	}
}
