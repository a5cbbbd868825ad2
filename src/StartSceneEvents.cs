/*
 * Start-screen click handlers. Info disables its button and plays the panel tween only when it is
 * named SlideUp. Mute toggles the global audio pause, and play loads LevelSelect.
 */
using UnityEngine;

public class InfoButtonEvents:MonoBehaviour
{
	private dfButton _button;
	public dfPanel infoPanel;
	
	public void Start()
	{
		_button = GetComponent<dfButton>();
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent )
	{

		_button.Disable();

		if(infoPanel.GetComponent<dfTweenVector3>().TweenName == "SlideUp" )
			infoPanel.GetComponent<dfTweenVector3>().Play();



	}

}


public class MuteButtonEvents:MonoBehaviour
{
	private dfButton _button;
	/// <summary>
	/// Because this is static, all instances share the mute state, and it survives scene loads.
	/// </summary>
	public static bool muted = false;

	
	public void Start()
	{
		_button = GetComponent<dfButton>();
	}
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent )
	{
		if(!muted){
			AudioListener.pause = true;
			muted = true;
		}else{
			AudioListener.pause = false;
			muted = false;
		}
	}
	
}
public class PlayButtonEvents:MonoBehaviour
{
	public dfLabel loading;
	public dfButton more;
	public dfButton info;
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent )
	{
		Application.LoadLevel("LevelSelect");
	}
	
}
