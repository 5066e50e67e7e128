using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Pings a fixed IP once and raises one of two events with the result.
/// </summary>
public class InternetAvailability : MonoBehaviour {

	//if the internet is available, we initiate the sending of data to the server
	public delegate void DoItIfInternetIsAvailable();
	public event DoItIfInternetIsAvailable OnInternetAvailable;

	//it the internet is not available, we do nether do something.We can show a message probably
	public delegate void DoItIfInternetIsNotAvailable();
    public event DoItIfInternetIsNotAvailable OnInternetNotAvailable;
	
	public string IpForPing="87.242.112.39"; //yandex.ru
	
	public float MaxPingDelayMillisecond=5000;//5 seconds
	
	
	/// <summary>
	/// The coroutine runs on this MonoBehaviour and stops if it is disabled or destroyed.
	/// </summary>
	public void  CheckInternetAvailability() {
		StartCoroutine(IsInternetAvailable());
	}
	//checks the internet connection
	
	private  IEnumerator IsInternetAvailable() {
		bool IsInternetReachable = false;
		DateTime startTime = DateTime.Now;
		Ping ping = new Ping(IpForPing);
		while (true) {
			//if we managed to get ping to the server, it means that the internet connection
			//to it is available, but it doesn't mean, that the server is available as well
			if (ping.isDone) {
				// A finished ping with time 0 or less is counted as a failure.
				if (ping.time > 0)  {
					IsInternetReachable = true;
					break;
				}
				else {
					IsInternetReachable = false;
					break;
				}
			}
			
			// Gives up after MaxPingDelayMillisecond of wall-clock time, checked once per frame.
			if (DateTime.Now.Subtract(startTime).TotalMilliseconds > MaxPingDelayMillisecond) {
				IsInternetReachable = false;
				break;
			}

			// Waits one frame between checks.
			yield return 0;
		}
		if (IsInternetReachable) {
			if (OnInternetAvailable != null)
			{
				OnInternetAvailable();
			}
		} else {
			if (OnInternetNotAvailable != null)
			{
				OnInternetNotAvailable();
			}
		}
		yield return 0;
	}
}
