/*
 * A click removes this button, sets time scale back to 1 and starts the main camera's game view.
 */
using UnityEngine;

public class PlayButtonInGameEvents:MonoBehaviour
{

	
	private dfButton _button;
	private bool first = true;

	public void Start()
	{

		_button = GetComponent<dfButton>();
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent )
	{
		DestroyObject(gameObject);
		Time.timeScale = 1;	

		GameObject.Find("Main Camera").GetComponent<CameraController>().StartGameView();
		
	}
	
}
