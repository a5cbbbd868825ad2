using UnityEngine;

public class GUILevelManager:MonoBehaviour
{
	/*a class responsible for creating the GUI of the level selection.*/

	//total lvls.
	public int lvls;

	//total goals for each level.
	public int[] goals;

	//temp holder of 1 level buttons.
	private GameObject currentLevel;

	/// <summary>
	/// Level 1 is always open. A level with a score shows stars, and one whose previous level has a
	/// score opens without stars. goals needs lvls entries.
	/// </summary>
	private void Start(){
		//create the GUI for each level.
		for(int i = 1;i<= lvls;i++){
			// Buttons must be named lvl1 to lvlN, each with score and star1 to star3 children.
			currentLevel = GameObject.Find("lvl"+i);//pick 1 level.
			// Missing keys read as 0, so a level never finished looks the same as one scored zero.
			int levelScore = PlayerPrefs.GetInt("lvl"+i);//pick 1 level score.
			int prevLevelScore = 0;

			//pick the previous level.
			if(i>=2)
				prevLevelScore = PlayerPrefs.GetInt("lvl"+(i-1));


			//0 mean 0 score but the level already has been played and fineshed.
			if(levelScore > 0 || currentLevel.name == "lvl1"){
				//enter the score to the label
				currentLevel.transform.Find("score").gameObject.GetComponent<dfLabel>().Text = levelScore.ToString();
				//make the button clicked action true.
				currentLevel.GetComponent<dfButton>().IsEnabled = true;
				//calculate the results to the stars.
				CalculateStars(levelScore,currentLevel,goals[i-1]);	
			}	
			else if(prevLevelScore > 0){
				//enter the score to the label
				currentLevel.transform.Find("score").gameObject.GetComponent<dfLabel>().Text = levelScore.ToString();
				//make the button clicked action true.
				currentLevel.GetComponent<dfButton>().IsEnabled = true;		
			}
			else{
				//print "locked" if it's not played.
				currentLevel.transform.Find("score").gameObject.GetComponent<dfLabel>().Text = "LOCKED!";
				//make the button clicked action false.
				currentLevel.GetComponent<dfButton>().IsEnabled = false;	
			}


		}

	}

	private void CalculateStars(int totalScore, GameObject lvl, int totalGoal){
		// With integer division, a goal of 100 gives 50 for two stars and 33 for one.
		int halfScore = totalGoal/2;
		int thirdScore = totalGoal/3;
		// Stars are only ever shown here, so they must start hidden in the scene.
		if(totalScore >= totalGoal){
			lvl.transform.Find("star1").gameObject.GetComponent<dfSprite>().IsVisible = true;
			lvl.transform.Find("star2").gameObject.GetComponent<dfSprite>().IsVisible = true;
			lvl.transform.Find("star3").gameObject.GetComponent<dfSprite>().IsVisible = true;
		}
		else if(totalScore >= halfScore && totalScore <= totalGoal){
			lvl.transform.Find("star1").gameObject.GetComponent<dfSprite>().IsVisible = true;
			lvl.transform.Find("star2").gameObject.GetComponent<dfSprite>().IsVisible = true;
		}
		else if(totalScore >= thirdScore && totalScore <= halfScore){
			lvl.transform.Find("star1").gameObject.GetComponent<dfSprite>().IsVisible = true;
		}		
	}
}
