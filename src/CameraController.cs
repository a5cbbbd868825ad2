/*
 * Follows the target with smooth damping and handles the Pause and Mute buttons, but only while a
 * target is set. Start places the camera at a fixed point with time scale at zero.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

    private GameObject scoreBG;

    public static bool first = true;

    public bool paused = false;

	// Use this for initialization
	void Start () {

        transform.position = new Vector3(0, -15, 10);
        // Because paused starts false, the first Pause press sets time scale to 0 again and sets
        // paused to true. Only the second press sets the time scale to 1.
        Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if(target) {

            AnimateCamera(dampTime);

            if(CFInput.GetButtonDown("Pause") && !paused) {
                Time.timeScale = 0;
                paused = true;
            }else if(CFInput.GetButtonDown("Pause") && paused) {
                Time.timeScale = 1;
                paused = false;
            }

            if (CFInput.GetButtonDown("Mute") && !MuteButtonEvents.muted) {
                AudioListener.pause = true;
                MuteButtonEvents.muted = true;
            }
            else if (CFInput.GetButtonDown("Mute") && MuteButtonEvents.muted) {
                AudioListener.pause = false;
                MuteButtonEvents.muted = false;
            }


        }
	}

    void AnimateCamera(float timer) {

        Vector3 point = camera.WorldToViewportPoint(target.position);
        // delta runs from the world point at viewport (0.5, 0.25), taken at the target's depth, to
        // the target. Moving by it puts the target horizontally centered and a quarter of the way
        // up from the bottom.
        Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.25f, point.z));
        Vector3 destination = transform.position + delta;

        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, timer);
    }

    public void StartGameView() {

        Vector3 point = camera.WorldToViewportPoint(target.position);
        Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.25f, point.z));
        Vector3 destination = transform.position + delta;

        // Same move as AnimateCamera but with a smooth time of 10, so a single call covers only a
        // small part of the distance.
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, 10);
    }
}
