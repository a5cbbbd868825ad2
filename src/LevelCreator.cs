/*
 * Recycles zombies while the level climbs upward. Zombies that reach this trigger are switched off
 * and kept in a static pool. Each "replacer" object that reaches it is moved up and sideways and
 * gets pooled zombies placed at its spawn points. Start recreates the shared pool.
 */
using UnityEngine;
using System;

public class LevelCreator : MonoBehaviour
{
	public static int gameLevel = 1;
	public static System.Collections.Generic.List<GameObject> zombies;


	public System.Collections.Generic.List<GameObject> deadlyObstacles;
	
	void Start()
	{
		zombies = new System.Collections.Generic.List<GameObject>();
	}

	void OnTriggerEnter2D(Collider2D collider)
	{

		if (collider.gameObject.tag == "replacer") {
					GameObject border = GameObject.Find("Bottom Border");
					// Bottom Border moves up 20 units on each replacement.
					border.transform.position = RespawnOffset (0, 20, border.transform);
					InstantiateRandomIsle (collider.gameObject);
					
		}
		if (collider.gameObject.tag == "zombie") {

						collider.gameObject.SetActive (false);
			zombies.Add(collider.gameObject);
		}
	}

	
	Vector3 RespawnOffset(float offsetx, float offsety, Transform o)
	{
		float y = o.position.y;
		Vector3 pos = new Vector3 (o.position.x + offsetx, y + offsety, o.position.z);
		return pos;
	}
	
	void InstantiateRandomIsle(GameObject o)
	{
		// Integer Random.Range excludes its maximum, so the object moves 7 to 11 units right and
		// 27 to 29 units up.
		Vector3 pos = new Vector3(o.transform.position.x + UnityEngine.Random.Range(7,12), o.transform.position.y + UnityEngine.Random.Range(27, 30) ,o.transform.position.z);
		o.transform.position = pos;
								
				
		// When the pool has enough zombies, every spawn point gets one, always taken from the
		// front of the pool.
		if(zombies.Count >= o.GetComponent<StripeController>().spawnList.Count){
			for(int i=0; i<o.GetComponent<StripeController>().spawnList.Count; i++){
				zombies[0].transform.position = o.GetComponent<StripeController>().spawnList[i].position;
				zombies[0].SetActive(true);
				zombies.RemoveAt(0);

			}
		} else if(zombies.Count > 1 || zombies.Count <= o.GetComponent<StripeController>().spawnList.Count){
			// When there are fewer zombies than spawn points, every pooled zombie goes to the
			// first points in order. For example, 2 zombies and 5 points fill points 0 and 1.
			int count = zombies.Count;
			for(int i=0; i< count; i++){
				zombies[0].transform.position = o.GetComponent<StripeController>().spawnList[i].position;
				zombies[0].SetActive(true);
				zombies.RemoveAt(0);
			}
		}
		
		gameLevel++;
	}	
	
	void InstantiateRandomObstacle()
	{
		// The obstacle appears at x 0, a random whole y from 0 to 99, and z 5, and it is destroyed
		// after 5 seconds.
		GameObject deadly1 = (GameObject)(Instantiate(deadlyObstacles[0], new Vector3(0, UnityEngine.Random.Range(0,100), 5), Quaternion.identity));
		Destroy(deadly1, 5);
	}
}
