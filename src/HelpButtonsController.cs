/*
 * Runs the help screen. Start fills the help dialog for the current mode and shrinks the camera on
 * 4:3 screens. When a one-finger touch ends on the close button, it hides the dialog, shows the
 * loading message and loads the "Levels" scene.
 */
using UnityEngine;

public class HelpButtonsController : MonoBehaviour {
	public EventListener evntListener;
	public ButtonClickSound bcs;
	public GameObject LoadingMessage;
	public GameObject HelpDialog;
	
	private Ray ray;
	private RaycastHit hit;
	
	private Camera cam;
	
	private void Awake()
	{
		cam=this.gameObject.GetComponent<Camera>();

		evntListener.OnScreenOneTouch_Ended+=OnScreenOneTouch_Ended;
	}
	
	private void Start () {
		HelpDialog.gameObject.GetComponent<HelpDialogContentController>().ControlContent();
		ControlElementsByResolution();
	}
	
	
	public void OnScreenOneTouch_Ended(Touch touch) {
		ControlHit(touch);
		
	}


	private void ControlHit(Touch touch)
	{
		if(cam==null)
			return;
	
		ray = cam.ScreenPointToRay(touch.position);
		// Rays reach only 4 units, so the close button must lie within that distance of this
		// camera.
		if (Physics.Raycast(ray, out hit, 4f)) {
			if(hit.collider.gameObject.name=="CloseHelpButton"){
					bcs.Play();
					HelpDialog.SetActiveRecursively(false);
					LoadingMessage.SetActiveRecursively(true);
					Application.LoadLevel("Levels");
			}
		}
	
	}

	private void ControlElementsByResolution()
	{
		switch(Global.DeviceResolution)
		{
			case Resolutions.r_4x3:
				SetParameters_4x3();
			break;
		}
	}

	
	
	private void SetParameters_4x3()
	{
		cam.orthographicSize=1.1f;
	}
}
