/*
 * Shows the help panel and title that match the current mode. ControlContent first hides each
 * assigned panel and clears the title, then turns one panel back on only when the game type is
 * Quadrogon. Any other game type ends up with no panel and an empty title.
 */
using UnityEngine;

public class HelpDialogContentController : MonoBehaviour {
	public GameObject ContentSimple;
	public GameObject ContentHard;
	public GameObject Content3D;
	
	public exSpriteFont TitleText;
	
	private void Start () {
		
	}
	
	public void ControlContent()
	{
		if(ContentSimple!=null){
			ContentSimple.SetActiveRecursively(false);
		}
		if(ContentHard!=null){
			ContentHard.SetActiveRecursively(false);
		}
		if(Content3D!=null){
			Content3D.SetActiveRecursively(false);
		}



		TitleText.text=string.Empty;
		if(Global.type==GameType.Quadrogon){
			if(Global.gType==GameMode.Simple){
				
				if(ContentSimple!=null){
					ContentSimple.SetActiveRecursively(true);
				}
				TitleText.text="2D Simple Game";
			}
			else if(Global.gType==GameMode.Hard){
				
				if(ContentHard!=null){
					ContentHard.SetActiveRecursively(true);
				}
				TitleText.text="2D Hard Game";				
			}
			else if(Global.gType==GameMode.Quadrogon3D){
				
				if(Content3D!=null){
					Content3D.SetActiveRecursively(true);
				}
				TitleText.text="3D Game";				
			}
		}
	}

}
