/*
 * Handles taps on the level-selection scene. Plate clicks and menu items arrive through events
 * subscribed in Awake. Each one stores the centered plate's index in Global and, except for Sound,
 * loads another scene. Before any load, the plates and menu are hidden and a loading message is
 * shown. Start restarts the start music with a fade unless that clip is already playing.
 */
using UnityEngine;

public class LevelsSceneTouchListener : MonoBehaviour {
	
	public ELTouchControl elTouchControl;
	public MenuButtonsController mbc;
	public GameObject LevelsPlatesContainer;
	public GameObject LoadingMessage;
	public GameObject Menu;
	public ButtonClickSound bcs;
	
	public Camera GameCamera;
	public Camera MenuCamera;
	
	void Awake () {
		elTouchControl.OnLevelPlateClicked += LevelPlateClicked;
		mbc.OnGameMenuItemClicked += GameMenuItemClicked;
	}
	
	void Start(){
		GameObject go = GameObject.Find("MusicPlayer");
		if (go != null){
			MusicPlayer mp = go.GetComponent<MusicPlayer>();
			// A stopped player, or one holding a different clip, is switched to StartMusic with a
			// fade.
			if (mp.state == Global.MusicPlayerState.Stoped || mp.ads.clip != mp.StartMusic){
				mp.StartCoroutine(mp.PlaySlightly(mp.StartMusic));
			}
		}
	}
	
	private void LevelPlateClicked(LevelPlate lp){

		Global.CenterLevelPlateIndex = lp.initLevelsPlatesListIndex;
		Global.LevelToStart = lp.dimention;
		
		bcs.Play();
		
		ShowLoading();
		
		// Quadrogon3D mode loads the 3D game scene, and every other mode loads the 2D one.
		if (Global.gType != GameMode.Quadrogon3D)
			Application.LoadLevel("Game");
		else
			Application.LoadLevel("Game3D");
	}
	
	private void GameMenuItemClicked(GameMenuItem gmi){
		
		// The centered plate is remembered for every menu item, including Sound, which stays on
		// this scene.
		LevelPlate cLp = elTouchControl.CenterLevelPlate.GetComponent<LevelPlate>();
		if (cLp != null){
			Global.CenterLevelPlateIndex = cLp.initLevelsPlatesListIndex;		
		}
		
		switch(gmi.Name){
			case "Back":
				bcs.Play();
				ShowLoading();
				if (Global.type == GameType.Quadrogon){
					if (Global.gType == GameMode.Quadrogon3D)
						Application.LoadLevel("LoginScreen2D3D");
					else
						Application.LoadLevel("GameMode");
				}
				else {
					Application.LoadLevel("LoginScreen");
				}
			break;
			
			case "Top":
				bcs.Play();
				ShowLoading();
				
				// With no saved results, the Top scene gets this plate's dimension with zero
				// clicks and zero time.
				LevelResults lr = Global.GetLevelResults(cLp.dimention, Global.gType);				
				
				if (lr != null){
					Global.Top99_Level = lr.dimention;
					Global.Top99_HodsCount = lr.extraClicksCount;
					Global.Top99_TimeMilliseconds = lr.time;
				}else {
					Global.Top99_Level = cLp.dimention;
					Global.Top99_HodsCount = 0;
					Global.Top99_TimeMilliseconds = 0;
				}				
				
				Application.LoadLevel("Top");
			break;
			
			case "Sound":
				bcs.Play();
				gmi.PressButton();
				Global.MusicOn = gmi.IsPressed();
				// The setting is stored as the string from bool.ToString, "True" or "False".
				Global.RemoveKey("music");
				PlayerPrefs.SetString("music", Global.MusicOn.ToString());
				
				GameObject go = GameObject.Find("MusicPlayer");
					if (go != null){
						MusicPlayer mp = go.GetComponent<MusicPlayer>();
						// Running fade coroutines are stopped first, so a PlaySlightly already in
						// progress cannot restart the music after it is turned off.
						mp.StopAllCoroutines();
				
						if (!Global.MusicOn){
							mp.Stop();
						}
						else {
							mp.Play(mp.StartMusic);
						}
				}
			break;
			
			case "Info":
				bcs.Play();
				ShowLoading();
				Application.LoadLevel("About");
			break;
			
			default: break;
		}
	}
	
	private void ShowLoading(){
		LevelsPlatesContainer.SetActiveRecursively(false);
		Menu.SetActiveRecursively(false);
		LoadingMessage.SetActiveRecursively(true);
	}
}
