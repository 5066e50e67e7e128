/*
 * At Start, matches this menu toggle's pressed state and the player's volume to Global.MusicOn. It
 * presses the toggle only when its state differs.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {
	
	private MusicPlayer mPlayer;
	
	void Awake () {
		GameObject mp = GameObject.Find("MusicPlayer");
		if (mp != null){
			mPlayer = mp.GetComponent<MusicPlayer>();
		}
	}
	
	void Start () {
	
		GameMenuItem gmi = this.gameObject.GetComponent<GameMenuItem>();
		
		if (Global.MusicOn){
			if (mPlayer != null){
				mPlayer.ads.volume = 1f;
			}
				
			if (!gmi.IsPressed()){
				gmi.PressButton();
			}
		}
		else {
			if (mPlayer != null){
				mPlayer.ads.volume = 0f;
			}
			
			if (gmi.IsPressed()){
				gmi.PressButton();
			}
		}
	}
}
