using UnityEngine;

/// <summary>
/// Click of the screen buttons, played on this object's AudioSource.
/// </summary>
public class ButtonClickSound : MonoBehaviour {
	
	private AudioSource ads;
	
	void Awake () {
		ads = this.gameObject.GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Silent while sound is off in the settings.
	/// </summary>
	public void Play(){
		if (!Global.SoundOn) return;
		
		ads.Play();
	}
}
