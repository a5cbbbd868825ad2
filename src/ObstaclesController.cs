/*
 * Spins rotatingObstacle about z at rotationSpeed degrees per second. When isMoving is set, it
 * also moves the obstacle along its local y or along world x, with z set to 0. A border trigger
 * reverses motionSpeed.
 */
using UnityEngine;

public class ObstaclesController : MonoBehaviour
{
	public GameObject rotatingObstacle;
	public float rotationSpeed;
	public bool isMoving;
	public bool isY;
	public float motionSpeed;

	void Update()
	{
		if (!isMoving) {
						rotatingObstacle.transform.Rotate (new Vector3 (0, 0, rotationSpeed * Time.deltaTime));
				} else {
			rotatingObstacle.transform.Rotate (new Vector3 (0, 0, rotationSpeed * Time.deltaTime));
						if (isY) {
								// Translate uses the obstacle's own axes, which the spin keeps
								// turning, so this path curves.
								rotatingObstacle.transform.Translate (new Vector3 (0, motionSpeed * Time.deltaTime, 0));		
						} else {
			
								float x= rotatingObstacle.transform.position.x + motionSpeed * Time.deltaTime;
								float y= rotatingObstacle.transform.position.y;

			
								rotatingObstacle.transform.position = new Vector3(x,y,0);
								
						}
			
				}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "border") {
						motionSpeed = -motionSpeed;
				}
	}
}
