/*
 * Keeps the HUD score and HP text current. Start resets the shared kill counter and the labels.
 * Each OnGUI call sets the score to ten per kill and shows HP as a percentage of maxHP, colored by
 * the current value.
 */
using UnityEngine;
using System;
using System.Linq;

public class GameController : MonoBehaviour {

    private const string MY_AD_UNIT_ID = "ca-app-pub-0000000000000000/2222222222";
    
    public GameObject playerPrefab;
    public GUIText score, hp;

    public Transform target;

    private bool spawnedObstacle;

    void Start() {

        hp.text = "100%";
        score.text = "0";

        EnemyManager.deaths = 0; 
    }

    void OnGUI() {

        GUI.depth = 10;

        float curHp = playerPrefab.GetComponent<RedNeckController>().currentHp;
        float maxHp = playerPrefab.GetComponent<RedNeckController>().maxHP;

        score.text = (EnemyManager.deaths*10).ToString();

        if (curHp <= 0) {

            hp.text = "0%";
        }
        else {

            // For example, currentHp 1200 of maxHP 2000 shows "60%", and since 1200 is under 1500
            // the text turns red.
            hp.text = Math.Round(curHp * 100 / maxHp).ToString() + "%";
        }

        if (curHp < 1500) {
            hp.color = Color.red;

        }
        else if (curHp > maxHp) {

            hp.color = Color.green;
        }
        else {

            hp.color = Color.white;
        }
    }

    void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.name.Contains("obstacle") && !spawnedObstacle) {

            spawnedObstacle = true;
        }
    }
}
