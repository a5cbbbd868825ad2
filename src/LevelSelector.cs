/*
 * Ends a level when the player crosses its border trigger. It moves the camera, disables the spawn
 * point, computes and saves the score, shows stars on the result panel, tweens the panel in and
 * pauses time. The level-select screen in GUILevelManager reads the saved "lvl"+n keys. The public
 * methods serve as button handlers that load scenes, and LoadNextLevel depends on the score set by
 * the trigger.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour {
	
	//a bool to check the state of the game.
	public bool finish;

	//the tween animation for the temp panel.
	public dfTweenVector3 tween;

	//the label to the score of the temp panel.
	public dfLabel score;
	
	/// <summary>
	/// CalculateStar indexes entries 0 to 2, so this list needs at least three sprites.
	/// </summary>
	public System.Collections.Generic.List<dfSprite> stars;
	//the spawning point.
	public GameObject respawn;

	//the goal to that level.
	public int levelGoal;
	/// <summary>
	/// Forms both the PlayerPrefs key and the scene name "lvl"+currentLevel, and LoadNextLevel adds
	/// one to it.
	/// </summary>
	public int currentLevel;
	//the progression for that level.
	private int[] progress;
	/// <summary>
	/// Stays 0 until the player crosses the border, so LoadNextLevel does nothing before a finish.
	/// </summary>
	private int finalScore = 0;

	private void OnTriggerEnter2D(Collider2D collider){

		//if the player pass the border of this level we need artifical win.
		if(collider.gameObject.tag == "Player"){
			//move the camera a litle bit back.
			Camera.main.transform.Translate(-20,0,0);
			
			//destroy the spawn point.
			respawn.SetActive(false);
			
			//the level is finish.
			finish = true;


			//create the score.
			finalScore = EnemyManager.deaths * 10 + ((int)collider.gameObject.GetComponent<RedNeckController>().currentHp/100);

			// A missing key reads as 0, so the first finish is always stored, even with a score of
			// 0. Only an equal or higher score overwrites it.
			if(PlayerPrefs.GetInt("lvl"+currentLevel) <= finalScore)
			{
				PlayerPrefs.SetInt("lvl"+currentLevel, finalScore);
			}
			
			//print the score to the panel.
			score.Text = finalScore.ToString();


			// Take 7 kills and 250 hp: currentHp is cast to int before the division, so the score
			// is 70 + 250/100 = 72.
			CalculateStar(finalScore);

			//play the tween animation to show the panel.
			tween.Play();
			
			//pause the game.
			Time.timeScale = 0;
			
			
		}
		
	}
	/// <summary>
	/// LoadLevel1 through LoadLevel16 differ only in the scene name. Each one also hides "Panel 1"
	/// and shows "loading label", found by name at call time.
	/// </summary>
	public void LoadLevel1()
	{
		Application.LoadLevel("lvl1");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	public void LoadLevel2()
	{
		Application.LoadLevel("lvl2");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}

	public void LoadLevel3()
	{
		Application.LoadLevel("lvl3");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}

	public void LoadLevel4()
	{
		Application.LoadLevel("lvl4");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	public void LoadLevel5()
	{
		Application.LoadLevel("lvl5");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}

	public void LoadLevel6()
	{
		Application.LoadLevel("lvl6");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	public void LoadLevel7()
	{
		Application.LoadLevel("lvl7");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}

	public void LoadLevel8()
	{
		Application.LoadLevel("lvl8");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	public void LoadLevel9()
	{
		Application.LoadLevel("lvl9");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel10()
	{
		Application.LoadLevel("lvl10");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel11()
	{
		Application.LoadLevel("lvl11");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel12()
	{
		Application.LoadLevel("lvl12");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel13()
	{
		Application.LoadLevel("lvl13");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel14()
	{
		Application.LoadLevel("lvl14");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel15()
	{
		Application.LoadLevel("lvl15");
		
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}
	
	public void LoadLevel16()
	{
		Application.LoadLevel("lvl16");
		GameObject.Find("Panel 1").GetComponent<dfPanel>().IsVisible = false;
		GameObject.Find("loading label").GetComponent<dfLabel>().IsVisible = true;
	}

	
	public void GoToMainMenu(){
		// The main menu is reached through the scene named "loading".
		Application.LoadLevel("loading");
	}
	
	public void LoadNextLevel(){
		// With currentLevel 3 and a positive score, this loads "lvl4". After a zero score the
		// button has no effect.
		if(finalScore > 0)
			Application.LoadLevel("lvl"+(currentLevel+1));
	}

	public void ReloadCurrentLevel(){
		// Reloading the scene restarts the level, but the pause set at finish is not undone here.
		Application.LoadLevel("lvl"+currentLevel);
	}

	//calculate the stars of the level.
	private void CalculateStar(int totalScore){
		// Integer division sets the thresholds. For example, levelGoal 5 gives goal 50, half 25
		// and third 16. A score of 30 earns two stars, 20 earns one, and 10 earns none.
		int goal = levelGoal*10;
		int halfScore = goal/2;
		int thirdScore = goal/3;
		if(totalScore >= goal){
			for(int i = 0; i<= 2; i++){
				stars[i].IsEnabled = true;
				stars[i].IsVisible = true;
			}
		}
		else if(totalScore >= halfScore && totalScore <= goal){
			for(int i = 0; i<= 1; i++){
				stars[i].IsEnabled = true;
				stars[i].IsVisible = true;
			}
		}
		else if(totalScore >= thirdScore && totalScore <= halfScore){
			stars[0].IsEnabled = true;
			stars[0].IsVisible = true;
		}		
	}
}
