using UnityEngine;
using System.Collections;

/// <summary>
/// Sends game results to the score server.
/// </summary>
public class ServerWork {
	
	// The score server is not part of this code; by default its address is this machine.
	public static string ScoreServerUrl = "http://127.0.0.1/score";
	
	/// <summary>
	/// Posts in a coroutine on sender; a failed post changes nothing.
	/// </summary>
	public static void PostScoreOnServer(string nickName, int extraClicksCount, int dimention, string timeAsStr, long timeAsSeconds, MonoBehaviour sender){
		WWWForm form = new WWWForm();
		form.AddField("nickname", nickName);
		form.AddField("clicks_count", extraClicksCount.ToString());
		form.AddField("dimention", dimention.ToString());
		form.AddField("time", timeAsStr);
		form.AddField("time_seconds", timeAsSeconds.ToString());
		sender.StartCoroutine(PostScore(form));
	}
	
	private static IEnumerator PostScore(WWWForm form){
		WWW www = new WWW(ScoreServerUrl, form);
		yield return www;
	}
}
