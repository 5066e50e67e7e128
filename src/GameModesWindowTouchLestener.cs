/*
 * Handles taps on the game mode window. When a one-finger touch ends, it casts a ray from the
 * camera and acts on the name of the collider it hits. Each button plays the click sound, swaps
 * the window for the loading message and loads a scene. The two mode buttons first set the chosen
 * mode and reset the centred level plate index in Global, whose static fields survive the scene
 * change.
 */
using UnityEngine;

public class GameModesWindowTouchLestener : MonoBehaviour {
	public EventListener evntListener;
	public Camera cam;
	public GameObject LoadingMessage;
	public GameObject GameModesWindow;
	public ButtonClickSound bcs;
	
	private Ray ray;
	private RaycastHit hit;

	private void Awake()
	{
		evntListener.OnScreenOneTouch_Ended+=OnScreenOneTouch_Ended;
	}

	private void Start () {
		
	}
	
	private void Update () {
		
	}
	
	public void OnScreenOneTouch_Ended(Touch touch) {
		ControlHit_TouchEnded(touch);
	}
	private void ControlHit_TouchEnded(Touch touch)
	{
		ray = cam.ScreenPointToRay(touch.position);
		// The ray only reaches orthographicSize + 1 units, so colliders further from the camera
		// are ignored.
		if (Physics.Raycast(ray, out hit, cam.orthographicSize+1f)) {
			switch(hit.collider.gameObject.name)
			{
				case "Back":
					bcs.Play();
					ShowLoading();
					Application.LoadLevel("LoginScreen2D3D");
			    break;
				case "GoSimple":
					bcs.Play();
					ShowLoading();
					
					Global.gType=GameMode.Simple;
					Global.CenterLevelPlateIndex=0;			
					
					Application.LoadLevel("Levels");
			    break;
				case "GoHard":
					bcs.Play();
					ShowLoading();

					Global.gType=GameMode.Hard;
					Global.CenterLevelPlateIndex=0;
					
					Application.LoadLevel("Levels");
			    break;
			}
		}
		 
	}
	
	private void ShowLoading()
	{
		GameModesWindow.SetActiveRecursively(false);
		LoadingMessage.SetActiveRecursively(true);
		// This needs an ArrowsController on this same object; its coroutines are stopped before
		// the arrows are hidden.
		ArrowsController arCon=this.gameObject.GetComponent<ArrowsController>();  
		arCon.StopAllCoroutines();
		arCon.ArrowsHorizontal.gameObject.SetActiveRecursively(false);
		arCon.ArrowsVertical.gameObject.SetActiveRecursively(false);
	}
}
