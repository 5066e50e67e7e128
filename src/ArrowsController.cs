using UnityEngine;

/// <summary>
/// Arrow hints of the game-mode screen; GameModesWindowTouchLestener hides them before a scene load.
/// </summary>
public class ArrowsController : MonoBehaviour {
	
	public GameObject ArrowsHorizontal;
	public GameObject ArrowsVertical;
}
