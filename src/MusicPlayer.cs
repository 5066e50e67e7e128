/*
 * Keeps one music source alive across scene loads and records in state whether it is playing. Play
 * and the two fade-in coroutines do nothing while Global.MusicOn is false, while Stop always runs
 * and zeroes the volume. Fades change the volume in 0.1 steps.
 */
using UnityEngine;
using System.Collections;

public class MusicPlayer : MonoBehaviour {
	
	public AudioSource ads;
	
	public AudioClip StartMusic;
	
	public AudioClip GameMusic;
	
	public Global.MusicPlayerState state = Global.MusicPlayerState.Stoped;
	
	void Awake () {
		// Survives scene loads. The scripts shown here find it by name with GameObject.Find.
		DontDestroyOnLoad(this.gameObject);
		ads = this.gameObject.GetComponent<AudioSource>();
		ads.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
	}
	
	public void Play(){
		if (!Global.MusicOn) return;
		
		ads.Stop();
		ads.volume = 1;
		ads.Play();
		state = Global.MusicPlayerState.Started;
	}
	
	public void Play(AudioClip ac){
		if (!Global.MusicOn) return;
		
		if (ac == null) return;
		
		ads.Stop();
		ads.clip = ac;
		ads.volume = 1;
		ads.Play();
		state = Global.MusicPlayerState.Started;
	}
	
	public void Stop(){
		ads.Stop();
		ads.volume = 0;
		state = Global.MusicPlayerState.Stoped;
	}
	
	public IEnumerator PlaySlightly(AudioClip ac){
		
		if (Global.MusicOn){
			while (ads.volume > 0){
				// The fade-out stops once another 0.1 step would drop below zero. From 1.0 that
				// takes about ten steps of 0.05 s.
				if (ads.volume - 0.1f >= 0){
					ads.volume = ads.volume - 0.1f;
					yield return new WaitForSeconds(0.05f);
				}
				else break;
			}
	
			ads.Stop();
			state = Global.MusicPlayerState.Stoped;
			ads.volume = 0;
			// One second of silence separates the old clip from the new one.
			yield return new WaitForSeconds(1);

			ads.clip = ac;
			ads.Play();
			state = Global.MusicPlayerState.Started;
			
			while (ads.volume < 1){
				if (ads.volume + 0.1f <= 1){
					yield return new WaitForSeconds(0.05f);
					ads.volume = ads.volume + 0.1f;
				}
				else break;
			}
			ads.volume = 1;
		}
	}
	
	public IEnumerator PlaySlightlyWithoutStop(AudioClip ac){
		
		if (Global.MusicOn){
			ads.Stop();
			state = Global.MusicPlayerState.Stoped;
			ads.volume = 0;
			
			yield return null;

			ads.clip = ac;
			ads.Play();
			state = Global.MusicPlayerState.Started;
			
			while (ads.volume < 1){
				if (ads.volume + 0.1f <= 1){
					yield return new WaitForSeconds(0.05f);
					ads.volume = ads.volume + 0.1f;
				}
				else break;
			}
			ads.volume = 1;
		}
	}
	
	public IEnumerator StopSlightly(){
		while (ads.volume > 0){
			if (ads.volume - 0.1f >= 0){
				ads.volume = ads.volume - 0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			else break;
		}

		ads.Stop();
		state = Global.MusicPlayerState.Stoped;
	}
}
