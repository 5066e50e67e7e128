using UnityEngine;

/// <summary>
/// Watches the screen each frame and raises OnScreenOneTouch_Ended when the only touch on it ends.
/// </summary>
public class EventListener : MonoBehaviour {
	
	public delegate void DoItOnScreenOneTouch_Ended(Touch touch);
	public event DoItOnScreenOneTouch_Ended OnScreenOneTouch_Ended;
	
	void Update () {
		// Two or more fingers are not a tap.
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended){
			if (OnScreenOneTouch_Ended != null){
				OnScreenOneTouch_Ended(Input.GetTouch(0));
			}
		}
	}
}
