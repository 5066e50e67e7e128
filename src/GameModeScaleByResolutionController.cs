/*
 * On 4:3 screens, Start sets the orthographic size of the camera on this same object to 1.1; other
 * resolutions keep the scene value.
 */
using UnityEngine;

public class GameModeScaleByResolutionController : MonoBehaviour {

	private void Start () 
	{
		ControlElementsByResolution();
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
		Camera cam=this.gameObject.GetComponent<Camera>();
		cam.orthographicSize=1.1f;
	}
}
