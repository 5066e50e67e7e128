/*
 * Runs the login screen. Awake picks the label frame by game type, shifts the panel to fit the
 * screen width, shows the remove-ads button only while ads are on, starts the music if stopped,
 * and shows a prompt when no nickname exists. Each ended touch from the event listener is raycast
 * from the camera. The name of the hit object then routes it to a scene load, the exit
 * confirmation, the nickname keyboard or a store page.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class LoginScreenTouchListener : MonoBehaviour {
	
	public EventListener evntListener;
	public Camera cam;
	
	public GameObject NameText;
	public GameObject RemoveAdds;
	public GameObject ControlPanel;
	public GameObject ConfirmExit;
	public GameObject LoadingMessage;
	
	/// <summary>
	/// Shown in place of the name when no nickname is stored or an entered one filters down to
	/// nothing.
	/// </summary>
	public string SignYourNameText = "Sign your name here (on english)";
	
	public int LableIndexH;
	public int LableIndexQ;
	public exAtlas LablesAtlas;
	
	public exSprite sprite;
	
	private exSpriteFont espNameText;
	
	private Ray ray;
	private RaycastHit hit;
	
	public ButtonClickSound bcs;
	
	void Awake () {
		espNameText = NameText.GetComponent<exSpriteFont>();
		evntListener.OnScreenOneTouch_Ended += OnScreenOneTouch_Ended;
		
		this.sprite = this.gameObject.GetComponent<exSprite>();
		
		if (Global.type == GameType.Quadrogon)
			sprite.SetSprite (LablesAtlas, LableIndexQ);
		else
			sprite.SetSprite (LablesAtlas, LableIndexH);
				
		ControlElementsX();
		
		if (Global.GameWithoutAds || Global.GameIsUnlim){
			RemoveAdds.SetActiveRecursively(false);
		}
		else {
			RemoveAdds.SetActiveRecursively(true);	
		} 
		
		GameObject go = GameObject.Find("MusicPlayer");
		if (go != null){
			MusicPlayer mp = go.GetComponent<MusicPlayer>();
			if (mp.state == Global.MusicPlayerState.Stoped){
				// Starts the clip at zero volume and ramps it up, without the fade-out that
				// PlaySlightly does first.
				mp.StartCoroutine(mp.PlaySlightlyWithoutStop(mp.StartMusic));
			}
		}
		
		if (string.IsNullOrEmpty(Global.NickName)){
			espNameText.text = SignYourNameText;
		}
	}
	
	void Start () {
		
	}
	
	/// <summary>
	/// Вызывается баблблэнтами и евентлистенером
	/// </summary>
	public void OnScreenOneTouch_Ended(Touch touch){
		ControlHit_TouchEnded(touch);
	}
	
	
	private void ControlHit_TouchEnded(Touch touch){
		
		ray = cam.ScreenPointToRay(touch.position);
		
		// The ray reaches only 3 units, so colliders farther from the camera are ignored.
		if (Physics.Raycast(ray, out hit, 3)){
			switch(hit.collider.gameObject.name){
				case "PlayBtn2D": 
					ControlPanel.SetActiveRecursively(false);
					LoadingMessage.SetActiveRecursively(true);
					bcs.Play();
					
					Global.gType = GameMode.Simple;
					// Both mode buttons reset the centered plate to the first entry, so the level
					// list opens at its start.
					Global.CenterLevelPlateIndex = 0;
					
					Application.LoadLevel("GameMode");
				break;
				
				case "PlayBtn3D": 
					ControlPanel.SetActiveRecursively(false);
					LoadingMessage.SetActiveRecursively(true);
					bcs.Play();
					
					Global.gType = GameMode.Quadrogon3D;
					Global.CenterLevelPlateIndex = 0;
					
					// 3D mode skips the GameMode scene and goes straight to Levels.
					Application.LoadLevel("Levels");
				break;
				
				case "PlayBtn": 
				
					ControlPanel.SetActiveRecursively(false);
					LoadingMessage.SetActiveRecursively(true);
					bcs.Play();
				
					// PlayBtn leaves gType unchanged. It goes through GameMode for Quadrogon and
					// straight to Levels otherwise.
					if (Global.type == GameType.Quadrogon){
						
						Application.LoadLevel("GameMode");
					}
					else {
						Application.LoadLevel("Levels");
					}
				break;
				
				case "ExitBtn":
					ControlPanel.SetActiveRecursively(false);
					ConfirmExit.SetActiveRecursively(true);
					bcs.Play();
				break;
				
				case "EnterNameBtn":
					// The keyboard coroutine runs on its own, and the name is applied only after
					// the keyboard closes.
					StartCoroutine(TextInput());
					bcs.Play();
				break;
				
				case "YesExitGame":
					bcs.Play();
					Global.StopAudioPlayerSound();
					GameObject go = GameObject.Find("MusicPlayer");
					if (go != null){
						MusicPlayer mp = go.GetComponent<MusicPlayer>();
						mp.Stop();
					}
					Application.Quit();
				break;
				
				case "NoExitGame":
					bcs.Play();
					// Reactivating the whole panel turns RemoveAdds back on, so it is hidden again
					// when ads are already removed.
					ControlPanel.SetActiveRecursively(true);
					if (Global.GameWithoutAds || Global.GameIsUnlim){
						RemoveAdds.SetActiveRecursively(false);						
					}
					ConfirmExit.SetActiveRecursively(false);
				break;
				
				case "CancelExitGame":
					bcs.Play();
					ControlPanel.SetActiveRecursively(true);
					if (Global.GameWithoutAds || Global.GameIsUnlim){
						RemoveAdds.SetActiveRecursively(false);						
					}
					ConfirmExit.SetActiveRecursively(false);
				break;
				
				case "RemoveAddsBtn":
					bcs.Play();
					OpenUnlimLink();
				break;
				
				default: break;
			}
		}
	}
	
	/// <summary>
	/// Opens the unlimited-version page for the current game type and platform. Other platforms and
	/// game types open nothing.
	/// </summary>
	private void OpenUnlimLink(){
		if (Global.type == GameType.Hexagon){
			switch(Application.platform){
				case RuntimePlatform.Android: Application.OpenURL(Global.ANDROID_GameRateHttp_Hexagon_Unlim);
				break;
				
				case RuntimePlatform.IPhonePlayer: Application.OpenURL(Global.IOS_GameRateHttp_Hexagon_Unlim);
				break;
				
				case RuntimePlatform.WindowsPlayer: Application.OpenURL(Global.WINDOWS_GameRateHttp_Hexagon_Unlim);
				break;
				
				default: break;
			}
		} else if (Global.type == GameType.Quadrogon){
			switch(Application.platform){
				case RuntimePlatform.Android: Application.OpenURL(Global.ANDROID_GameRateHttp_Quadrogon_Unlim);
				break;
				
				case RuntimePlatform.IPhonePlayer: Application.OpenURL(Global.IOS_GameRateHttp_Quadrogon_Unlim);
				break;
				
				case RuntimePlatform.WindowsPlayer: Application.OpenURL(Global.WINDOWS_GameRateHttp_Quadrogon_Unlim);
				break;
				
				default: break;
			}
		}
	}
	
	private	void ControlElementsX(){
		
		// This gives half the visible width in world units, because orthographicSize is half the
		// view height. For example, 1920 × 5 / 1080 ≈ 8.89.
		float oeScreenW = Screen.width * cam.orthographicSize / Screen.height;
		
		float aeOffset;
		
		exSprite aeSprite = this.gameObject.GetComponent<exSprite>();
		
		// Half the panel's width. If it exceeds half the screen, the panel moves left by the
		// excess and RemoveAdds gets a fixed X per aspect ratio.
		float aeW = aeSprite.width * aeSprite.scale.x/2f;
		
		if (aeW > oeScreenW){
			aeOffset = aeW - oeScreenW;
			
			this.gameObject.transform.localPosition = new Vector3(-aeOffset, 
																  this.gameObject.transform.localPosition.y, 
															  	  this.gameObject.transform.localPosition.z);
			
			if (Global.DeviceResolution == Resolutions.r_4x3){
				RemoveAdds.transform.localPosition = new Vector3(-0.812934f, 
															     RemoveAdds.transform.localPosition.y, 
															  	 RemoveAdds.transform.localPosition.z);			
			}
			else {
				RemoveAdds.transform.localPosition = new Vector3(-0.65f, 
															     RemoveAdds.transform.localPosition.y, 
															  	 RemoveAdds.transform.localPosition.z);			

			}
		}
	}
	
	IEnumerator TextInput() {
		// The keyboard opens prefilled with the current nickname and is polled once per frame
		// until it closes.
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(Global.NickName, TouchScreenKeyboardType.Default);
		while (keyboard.active) {
			yield return null;
		}
		
		// An empty keyboard text leaves the stored name unchanged.
		if (!string.IsNullOrEmpty(keyboard.text)){
			string nick = keyboard.text;	
			
			// Keeps only ASCII letters, digits, dots, underscores and whitespace, so "Bob-#1!"
			// becomes "Bob1". Truncation happens after filtering.
			nick = Regex.Replace(nick, "[^A-Za-z\\d\\._\\s]", string.Empty);
			
			if (string.IsNullOrEmpty(nick)){
				espNameText.text = SignYourNameText;
				Global.SetNickName(string.Empty);
			}
			else { 
				if (nick.Length > Global.MaxNickNameSymbolsCount){ 
						nick = nick.Substring(0, Global.MaxNickNameSymbolsCount);
				}
					
				espNameText.text = nick;
				Global.SetNickName(nick);
			}
		}
	}
}
