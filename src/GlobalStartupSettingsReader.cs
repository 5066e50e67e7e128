/*
 * In Awake, loads saved results, preferences and profile flags, forces the ad-free and 3D flags on
 * when GameIsUnlim is set, clears two per-session keys and detects the screen ratio. Start then
 * loads the login scene that matches the game type.
 */
using UnityEngine;

public class GlobalStartupSettingsReader : MonoBehaviour {
		private void Awake () {
			Global.ReadResults();
			Global.ReadPreferences();
			Global.Read__NickName_WasRated_AdsSate_3DMode();

		if((Global.GameIsUnlim==true) && (Global.GameWithoutAds==false || Global.GameWith3DMode==false))
		{
			Global.GameWithoutAds=true;
			Global.GameWith3DMode=true;
			Global.Save__NickName_WasRated_AdsSate_3DMode();
		}
			
			Global.RemoveKey(Global.GameAdsShown);
			Global.RemoveKey(Global.JustRated);

			Global.ControlResolution();
		}

		private void Start () 
		{
			if(Global.type==GameType.Quadrogon)
				Application.LoadLevel("LoginScreen");
			else
			Application.LoadLevel("LoginScreen2D3D");
		}
}
