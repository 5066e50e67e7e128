/*
 * Turns ended touches into menu clicks. Each touch is raycast from the camera on this same object,
 * and a hit collider carrying a GameMenuItem is passed to OnGameMenuItemClicked subscribers.
 */
using UnityEngine;

public class MenuButtonsController : MonoBehaviour {
	
	public EventListener evntListener;
	private Ray ray;
	private RaycastHit hit;
	
	private Camera cam;
	
	public delegate void GameMenuItemClicked(GameMenuItem gmi);
	public event GameMenuItemClicked OnGameMenuItemClicked;
	
	void Awake () {
		cam = this.gameObject.GetComponent<Camera>();
		evntListener.OnScreenOneTouch_Ended += OnScreenOneTouch_Ended;
	}

	/// <summary>
	/// Вызывается баблблэнтами и евентлистенером
	/// </summary>
	public void OnScreenOneTouch_Ended(Touch touch){
		ControlHit(touch);
	}
	
	
	private void ControlHit(Touch touch){
		
		if (cam == null) return;
		 
		ray = cam.ScreenPointToRay(touch.position);
		
		// The ray reaches only 2 units. A miss, a hit without a GameMenuItem, or no subscribers
		// all do nothing.
		if (!Physics.Raycast(ray, out hit, 2)){
			return;
		}
		
		GameMenuItem gmi = hit.collider.gameObject.GetComponent<GameMenuItem>();
		
		if (gmi == null) return;	
		
		if (OnGameMenuItemClicked != null){
			OnGameMenuItemClicked(gmi);
		}
	}
}
