/*
 * Holds game-wide state in static fields and saves parts of it to PlayerPrefs as XML strings.
 * Level results live in three lists, one per mode. ReadResults fills them from the "results" key,
 * and WriteGameResults rewrites them in full after each RememberGameResult. The nickname and the
 * rating, ad and 3D flags are stored together under "SavedScore", so each setter re-saves all
 * four. Other helpers format times, find level plate entries, read sound and music prefs, drive
 * the persistent audio player and detect 4:3 screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class Global  {
	public static GameType type=GameType.Quadrogon;
	public static GameMode gType=GameMode.Simple;
	public static bool GameWithoutAds=false;
	public static bool GameWasRated=false;
	public static bool GameWith3DMode=false;//from newly created 3d level
    public static bool GameIsUnlim=false;
	public static bool SoundOn=true;
	public static bool MusicOn=true;
	
	/// <summary>
	/// This stays r_Other unless ControlResolution detects a 4:3 screen; the menu and camera
	/// scripts branch on it.
	/// </summary>
	public static Resolutions DeviceResolution= Resolutions.r_Other;
	
	/// <summary>
	/// GameMenuItem multiplies menu sprite scale by this on 4:3 screens.
	/// </summary>
	public static float IPadMenuItemsScaleCoef_4x3=0.8f;
	public static float IPadLevelsSceneLevelsCameraSize_4x3=1.3f;
	
	public static int CenterLevelPlateIndex=0;
	public static int LevelPlatesCount=0;
    public static string IOS_GameRateHttp_Hexagon = string.Empty;
    public static string ANDROID_GameRateHttp_Hexagon = "market://details?id=com.garvovo.hexagon";
    public static string WINDOWS_GameRateHttp_Hexagon = string.Empty;
    public static string IOS_GameRateHttp_Hexagon_Unlim = string.Empty;
    public static string ANDROID_GameRateHttp_Hexagon_Unlim = "market://details?id=com.garvovo.hexagonunlim";
    public static string WINDOWS_GameRateHttp_Hexagon_Unlim = string.Empty;
    public static string IOS_GameRateHttp_Quadrogon = string.Empty;
    public static string ANDROID_GameRateHttp_Quadrogon = "market://details?id=com.garvovo.quadrogon";
    public static string WINDOWS_GameRateHttp_Quadrogon = string.Empty;
    public static string IOS_GameRateHttp_Quadrogon_Unlim= string.Empty;
    public static string ANDROID_GameRateHttp_Quadrogon_Unlim = "market://details?id=com.garvovo.quadrogonunlim";
    public static string WINDOWS_GameRateHttp_Quadrogon_Unlim = string.Empty;
	
	
	/// <summary>
	/// These are PlayerPrefs key names; the startup reader deletes both keys on each launch.
	/// </summary>
	public static string GameAdsShown="GameAdsShown";
	public static string JustRated="JustRated";

	public static float MaxSoundPlayerVolume=0.7f;

	public static int Top99_Level=12;
	public static int Top99_HodsCount=634;
	public static Int64 Top99_TimeMilliseconds=12345674;
	public static string LoadingScores="Loading Scores ...";
	public static string NickName=string.Empty;
	public static int MaxNickNameSymbolsCount=13;
	
	
	public static bool GAMING=false;
	#region Level to start



	public static int MaxLevelToStart=0;
	public static int MinLevelToStart=10000000;
	public static int LevelToStart=3;//the default lvl
    #endregion

    #region Game Results
    /// <summary>
    /// createLevelInfo fills this in call order, and GetNextLevelPlateInfo relies on that order to
    /// find the following plate.
    /// </summary>
    public static List<LevelShortInfo> levelsInfo=new List<LevelShortInfo>();
	
	public static List<LevelResults> simpleResults=new List<LevelResults>();
	public static List<LevelResults> hardResults=new List<LevelResults>();
	public static List<LevelResults> _3DResults=new List<LevelResults>();

	/// <summary>
	/// Pads a single character with a leading zero, so "7" becomes "07"; longer strings such as
	/// "123" pass through unchanged.
	/// </summary>
	public static String FormatDateValueToTwoDigitString(String val) {
		if (val.Length == 1) {
			return "0" + val;
		}
		return val;
	}
	
	public static void createLevelInfo(LevelPlate lp){
		LevelShortInfo lInfo=new LevelShortInfo();
		lInfo.index=lp.initLevelsPlatesListIndex;
		lInfo.dimention=lp.dimention;
		levelsInfo.Add(lInfo);
	}
	/// <summary>
	/// Returns the entry stored right after the one whose index matches, or null when the match is
	/// last or nothing matches. For example, with indices 4, 9, 2 stored in that order, index 9
	/// gives the entry for 2.
	/// </summary>
	public static LevelShortInfo GetNextLevelPlateInfo(int index){
		if(levelsInfo==null){
			return null;
		}
		for(int i=0;i<levelsInfo.Count;i++){
			if(levelsInfo[i].index==index){//we found the index of the level plate
				if(i==levelsInfo.Count-1){//this is the last level plate
					return null;
				}
				else{//we return the next level
					return levelsInfo[i+1];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// A missing or empty "results" value leaves all three lists as they are. Otherwise the first
	/// simple, hard and q3D elements, where present, pass their children to FillGlobalResultsList.
	/// </summary>
	public  static void ReadResults(){
		
		if(PlayerPrefs.HasKey("results")==false)
			return;
		string gameResultsStr=PlayerPrefs.GetString("results");
		if(String.IsNullOrEmpty(gameResultsStr)==true)
			return;
		
		XmlDocument doc=new XmlDocument();
		// With the resolver cleared, external references in the stored XML are not fetched.
		doc.XmlResolver=null;
		doc.LoadXml(gameResultsStr);
		
		XmlNodeList sList=doc.GetElementsByTagName("simple");
		if(sList.Count!=0){
			FillGlobalResultsList(sList[0].ChildNodes,GameMode.Simple);
		}
		XmlNodeList hList=doc.GetElementsByTagName("hard");
		if(hList.Count!=0){
			FillGlobalResultsList(hList[0].ChildNodes,GameMode.Hard);
		}
		XmlNodeList rList=doc.GetElementsByTagName("q3D");
		if(rList.Count!=0){
			FillGlobalResultsList(rList[0].ChildNodes,GameMode.Quadrogon3D);
		}
	}
	/// <summary>
	/// Appends one LevelResults per child node to whatever the chosen list already holds; a mode
	/// other than the three listed falls back to simpleResults. Each node needs all five attributes
	/// as numbers, since a missing one or bad text makes parsing throw.
	/// </summary>
	public static void  FillGlobalResultsList(XmlNodeList nodes,GameMode type){
		if(nodes.Count==0)
			return;
		List<LevelResults> list=simpleResults;
		if(type==GameMode.Simple){
			list=simpleResults;
		}
		else if(type==GameMode.Hard){
			list=hardResults;
		}
		else if(type==GameMode.Quadrogon3D){
			list=_3DResults;
		}
		foreach(XmlNode node in nodes){
			LevelResults lr=new LevelResults();
			lr.dimention=int.Parse((node.Attributes.GetNamedItem("dimention") as XmlAttribute).Value);
			lr.time=long.Parse((node.Attributes.GetNamedItem("time") as XmlAttribute).Value);
			lr.bestTime=long.Parse((node.Attributes.GetNamedItem("best_time") as XmlAttribute).Value);
			lr.extraClicksCount=int.Parse((node.Attributes.GetNamedItem("clicks_count") as XmlAttribute).Value);
			lr.bestExtraClicksCount=int.Parse((node.Attributes.GetNamedItem("best_clicks_count") as XmlAttribute).Value);
			
			list.Add(lr);
			
		}
		
	}
	/// <summary>
	/// Records a finished level. A first result for this dimension and mode becomes both current
	/// and best; a repeat overwrites the current time and clicks and lowers each best only if
	/// beaten. All results are then saved, and the score is posted only when something was new or
	/// improved. For example, a best of 100 s and a new 90 s lowers the best to 90 and posts.
	/// </summary>
	public static  void RememberGameResult(int dimention,GameMode qType,int extraClicksCount,int seconds,int minutes,int hours,int days,MonoBehaviour sender)
	{
		LevelResults lr=GetLevelResults(dimention,qType);
		long currentTimeAsSeconds=GetTimeAsSeconds(seconds,minutes,hours,days);
		string currentTimeAsStr= GetTimeAsStr(seconds,minutes,hours,days);
		bool sendResultToServer=false;
		
		if(lr==null){
			CreateNewLevelResult(dimention,qType,currentTimeAsSeconds,extraClicksCount);
			sendResultToServer=true;
		}
		else{
			lr.time=currentTimeAsSeconds;
			lr.extraClicksCount=extraClicksCount;
			// This runs after lr.time is overwritten, so it compares the new time with the old
			// best.
			if(lr.time<lr.bestTime){
				lr.bestTime=lr.time;
				sendResultToServer=true;
			}
			if(lr.extraClicksCount<lr.bestExtraClicksCount){
				lr.bestExtraClicksCount=lr.extraClicksCount;
				sendResultToServer=true;
			}
		}
		
		WriteGameResults();
		if(sendResultToServer==true){
			ServerWork.PostScoreOnServer(NickName,extraClicksCount,dimention,currentTimeAsStr,currentTimeAsSeconds,sender);
		}
	}
	/// <summary>
	/// Converts to total seconds: 5 s, 3 min, 1 h and 0 days give 5 + 180 + 3600 = 3785.
	/// </summary>
	public static Int64 GetTimeAsSeconds(int seconds,int minutes,int hours,int days){
		return seconds+minutes*60+hours*60*60+days*24*60*60;
	}
	
	/// <summary>
	/// With 0 days and 0 hours the result is "MM:SS", so 3 min 5 s gives "03:05". Nonzero hours add
	/// a field, and a nonzero day count forces all four fields even when hours are zero.
	/// </summary>
	public  static string GetTimeAsStr(int seconds, int minutes, int hours , int days)
	{
		string sTime="";
		if(days==0){
			if(hours==0){
				sTime=FormatDateValueToTwoDigitString(minutes.ToString())+":"+FormatDateValueToTwoDigitString(seconds.ToString());
			}
			else{
				sTime=FormatDateValueToTwoDigitString(hours.ToString())+":"+FormatDateValueToTwoDigitString(minutes.ToString())+":"+FormatDateValueToTwoDigitString(seconds.ToString());
			}
		}
		else{
			sTime=FormatDateValueToTwoDigitString(days.ToString())+":"+FormatDateValueToTwoDigitString(hours.ToString())+":"+FormatDateValueToTwoDigitString(minutes.ToString())+":"+FormatDateValueToTwoDigitString(seconds.ToString());
		}
		return sTime;
	}
	public static void RemoveKey(string dim){
		if(PlayerPrefs.HasKey(dim)){
			PlayerPrefs.DeleteKey (dim);
		}
	}
	public static bool KeyExists(string dim){
		return PlayerPrefs.HasKey (dim);
	}
	
	/// <summary>
	/// Splits a total of seconds by repeated division, taking each remainder from the fraction
	/// part. For 3725, 62.083 leaves 5 seconds; 62 over 60 is 1.033, leaving 2 minutes; 1 over 24
	/// leaves 0 in tmpHours and 1 hour, giving "01:02:05". A nonzero tmpHours adds a leading field.
	/// </summary>
	public static string GetTimeAsString(Int64 time){
		float fSecs=(float)time/(60);
		int tmpSecs=(int)((float)time/(60));
		float secsFraction= fSecs - tmpSecs;
		int roundedLowSecs= Mathf.RoundToInt(secsFraction*60);
		float fMins=(float)tmpSecs/(60);
		int tmpMins=(int)((float)tmpSecs/(60));
		secsFraction= fMins - tmpMins;
		int roundedHiSecs= Mathf.RoundToInt( secsFraction*60);
		float fHours=(float)tmpMins/24;
		int tmpHours=(int)((float)tmpMins/24);
		secsFraction= fHours - tmpHours;
		int roundedHiMins= Mathf.RoundToInt( secsFraction*24);
		
		string sTime;
		
		if(tmpHours==0){
			sTime=FormatDateValueToTwoDigitString(roundedHiMins.ToString())+":"+FormatDateValueToTwoDigitString(roundedHiSecs.ToString())+":"+FormatDateValueToTwoDigitString(roundedLowSecs.ToString());
		}
		else{
			sTime=FormatDateValueToTwoDigitString(tmpHours.ToString())+":"+FormatDateValueToTwoDigitString(roundedHiMins.ToString())+":"+FormatDateValueToTwoDigitString(roundedHiSecs.ToString())+":"+FormatDateValueToTwoDigitString(roundedLowSecs.ToString());
		}
		return sTime;
	}
	/// <summary>
	/// Rebuilds the whole document from the three lists and replaces the stored string. Element and
	/// attribute names must match what ReadResults and FillGlobalResultsList look for.
	/// </summary>
	private static void WriteGameResults(){
		RemoveKey("results");

		XmlDocument doc=new XmlDocument();
		XmlNode results=doc.CreateElement("results");
		XmlNode simple=doc.CreateElement("simple");
		XmlNode hard=doc.CreateElement("hard");
		XmlNode q3d=doc.CreateElement("q3D");
		
		WriteLevels(simpleResults,simple,doc);
		WriteLevels(hardResults,hard,doc);
		WriteLevels(_3DResults,q3d,doc);
		
		results.AppendChild(simple);
		results.AppendChild(hard);
		results.AppendChild(q3d);
		doc.AppendChild(results);

		PlayerPrefs.SetString("results",doc.InnerXml);
	}
	private static void WriteLevels(List<LevelResults> lrList,XmlNode node,XmlDocument xmlD){
		foreach(LevelResults lr in lrList){
			XmlNode levelNode=xmlD.CreateElement("level");
			XmlAttribute attr= xmlD.CreateAttribute("dimention");
			attr.Value=lr.dimention.ToString();
			levelNode.Attributes.Append(attr);
			
			attr= xmlD.CreateAttribute("time");
			attr.Value=lr.time.ToString();
			levelNode.Attributes.Append(attr);
			
			attr= xmlD.CreateAttribute("clicks_count");
			attr.Value=lr.extraClicksCount.ToString();
			levelNode.Attributes.Append(attr);
			
			attr= xmlD.CreateAttribute("best_time");
			attr.Value=lr.bestTime.ToString();
			levelNode.Attributes.Append(attr);
			
			attr= xmlD.CreateAttribute("best_clicks_count");
			attr.Value=lr.bestExtraClicksCount.ToString();
			levelNode.Attributes.Append(attr);
			
			node.AppendChild(levelNode);
		}
	}
	
	/// <summary>
	/// A new entry starts with best values equal to its current ones; a mode outside the three
	/// lists is stored nowhere.
	/// </summary>
	private static void CreateNewLevelResult(int dimention,GameMode qType,Int64 time,int extraClicksCount){
		LevelResults lr=new LevelResults();
		lr.dimention=dimention;
		lr.time=time;
		lr.extraClicksCount=extraClicksCount;
		lr.bestTime=time;
		lr.bestExtraClicksCount=extraClicksCount;
		if(qType==GameMode.Simple){
			simpleResults.Add(lr);
		}
		else if(qType==GameMode.Hard){
			hardResults.Add(lr);
		}
		else if(qType==GameMode.Quadrogon3D){
			_3DResults.Add(lr);	
		}											
	}
	
	
	public static LevelResults GetLevelResults(int dimention,GameMode qType){
		if(qType==GameMode.Simple){
			foreach(LevelResults lr in simpleResults){
				if(lr.dimention==dimention){
					return lr;
				}
			}
		}
		else if(qType==GameMode.Hard){
			foreach(LevelResults lr in hardResults){
				if(lr.dimention==dimention){
					return lr;
				}
			}
		}
		else if(qType==GameMode.Quadrogon3D){
			foreach(LevelResults lr in _3DResults){
				if(lr.dimention==dimention){
					return lr;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the first entry in stored order whose dimension is at least the given one, not the
	/// closest. For example, with 6, 4, 5 stored, a request for 5 returns 6.
	/// </summary>
	public static LevelResults GetLevelResultsMoreEqualsThisDimention(int dimention,GameMode qType){
		if(qType==GameMode.Simple){
			foreach(LevelResults lr in simpleResults){
				if(lr.dimention>=dimention){
					return lr;
				}
			}
		}
		else if(qType==GameMode.Hard){
			foreach(LevelResults lr in hardResults){
				if(lr.dimention>=dimention){
					return lr;
				}
			}
		}
		else if(qType==GameMode.Quadrogon3D){
			foreach(LevelResults lr in _3DResults){
				if(lr.dimention>=dimention){
					return lr;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Only a stored value changes SoundOn. The string must parse with bool.Parse, such as "True"
	/// or "False"; anything else throws.
	/// </summary>
	public static void ReadSoundPref(){
		if(PlayerPrefs.HasKey("sound")){
			string buff=PlayerPrefs.GetString("sound");
			SoundOn=bool.Parse(buff);
		}
	}
	public static void ReadMusicPref(){
		if(PlayerPrefs.HasKey("music")){
			string buff=PlayerPrefs.GetString("music");
			MusicOn=bool.Parse(buff);
		}
	}
	
	
	
	
	public static void ReadPreferences(){
		ReadSoundPref();
		ReadMusicPref();
	}

	public static void SetKey(string key,string val){
		PlayerPrefs.SetString(key,val);
	}

	public static void SetNickName(string nickName){
		NickName=nickName;
		Save__NickName_WasRated_AdsSate_3DMode();
	}
	public static void SetWasRated(){
		GameWasRated=true;
		Save__NickName_WasRated_AdsSate_3DMode();
	}
	
	/// <summary>
	/// Sets each flag or the nickname from its matching child element. Unknown elements are
	/// skipped, and absent ones leave their field at its current value.
	/// </summary>
	public static void Read__NickName_WasRated_AdsSate_3DMode(){
		string saveScoreStr=PlayerPrefs.GetString("SavedScore");
		if(String.IsNullOrEmpty(saveScoreStr)==true)
			return;
		XmlDocument doc=new XmlDocument();
		doc.XmlResolver=null;
		doc.LoadXml(saveScoreStr);
		XmlNodeList nl= doc.DocumentElement.ChildNodes;
		foreach (XmlNode node in nl){
			switch(node.Name){
			case "FullVersion":
		     		GameWithoutAds =bool.Parse(node.Attributes["IsBay"].Value);
			    break;
			case "GetMark":
			    GameWasRated=bool.Parse(node.Attributes["Mark"].Value);
			    break;
			    case "NickName":
			    NickName=node.Attributes["Name"].Value;			    
			    break;
			case "Mode3D":
			    GameWith3DMode=bool.Parse(node.Attributes["Mode"].Value);
			    break;
                		default:
			    break;
			}
		}
		
	}
	
	/// <summary>
	/// Writes all four values every time, so a setter that calls this also re-saves the other three
	/// from their current static values.
	/// </summary>
	public static void Save__NickName_WasRated_AdsSate_3DMode()
	{
		Global.RemoveKey("SavedScore");
		XmlDocument doc=new XmlDocument();
		XmlNode root=doc.CreateElement("GameScore");
		 
		XmlNode fullVersionNode=doc.CreateElement("FullVersion");
		XmlAttribute atr=doc.CreateAttribute("IsBay");
		atr.Value=GameWithoutAds.ToString();
		fullVersionNode.Attributes.Append(atr);
		root.AppendChild(fullVersionNode);
		 
		XmlNode getMarkNode=doc.CreateElement("GetMark");
		XmlAttribute atr2=doc.CreateAttribute("Mark");
		atr2.Value=GameWasRated.ToString();
		getMarkNode.Attributes.Append(atr2);
		root.AppendChild(getMarkNode);
		 
		XmlNode nickNameNode=doc.CreateElement("NickName");
		XmlAttribute atr3=doc.CreateAttribute("Name");
		atr3.Value=NickName;
		nickNameNode.Attributes.Append(atr3);
		root.AppendChild(nickNameNode);
		
		XmlNode Mode3DNode=doc.CreateElement("Mode3D");
		XmlAttribute atr4=doc.CreateAttribute("Mode");
		atr4.Value=GameWith3DMode.ToString();
		Mode3DNode.Attributes.Append(atr4);
		root.AppendChild(Mode3DNode);

		
		doc.AppendChild(root);
		 
		PlayerPrefs.SetString("SavedScore",doc.InnerXml);
	}

	/// <summary>
	/// Keeps the object named "AudioPlayer" alive across scene loads; nothing happens if the scene
	/// has none.
	/// </summary>
	public static void SetDontDestroyOnLoadAudioPlayer(){
		GameObject aPlayer=GameObject.Find("AudioPlayer");
		if(aPlayer!=null){
			MonoBehaviour.DontDestroyOnLoad(aPlayer);
		}
	}

	public static void SetDontDestroyOnLoadAudioPlayerAndStartPlay(bool StartPalying){
		GameObject aPlayer=GameObject.Find("AudioPlayer");
		if(aPlayer!=null){
			MonoBehaviour.DontDestroyOnLoad(aPlayer);
			if(StartPalying){
				aPlayer.GetComponent<AudioSource>().Play();				
			}
		}
	}

	/// <summary>
	/// Plays or stops the player's AudioSource to match SoundOn.
	/// </summary>
	public static void ControlAudioPlayerSound(){
		GameObject aPlayer=GameObject.Find("AudioPlayer");
		if(aPlayer!=null)
		{
			if(SoundOn){
				aPlayer.GetComponent<AudioSource>().Play();
			} else {
				aPlayer.GetComponent<AudioSource>().Stop();				
			}
		}
	}
	
	public static void StopAudioPlayerSound(){
		GameObject aPlayer=GameObject.Find("AudioPlayer");
		if(aPlayer!=null){
			aPlayer.GetComponent<AudioSource>().Stop();
		}
	}
	
	#endregion
	public static void ControlResolution() {
		// Matches ratios within 0.01 of 1.33; 1024x768 gives 1.333 and counts. Other screens leave
		// DeviceResolution unchanged rather than resetting it.
		if (Mathf.Abs(((float)Screen.width/Screen.height) - 1.33f) < 0.01f) {
			DeviceResolution = Resolutions.r_4x3;
			return;
		}
		
	}
	
	public enum MusicPlayerState{
		Started,
		Stoped
	}
}
