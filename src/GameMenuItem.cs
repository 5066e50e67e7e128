/*
 * Pins a sprite menu button to one corner of an orthographic camera's view and swaps its atlas
 * frame when toggled. Awake caches the sprite. Start finds a camera, converts the screen width and
 * the sprite's size into world units, and shrinks the sprite on 4:3 screens before placing it,
 * since placement uses the scaled size. SetPressedValue and PressButton keep a pressed flag and
 * show the normal or the pressed atlas index.
 */
using UnityEngine;

public class GameMenuItem : MonoBehaviour
{
	public exAtlas atlas;
	
	public MenuButtonPosition position;
	public float yOffset = 0.2f;
	public string Name;
	
	/// <summary>
	/// Both indices start at -1, and while they are equal SetPressedValue changes only the flag,
	/// never the frame.
	/// </summary>
	public int normalAtlasIndex = -1;
	public int pressedAtlasIndex = -1;
	
	public float Y;
	public Camera mc;
	
	private float scWidthOe;
	private bool _pressed;
	private exSprite sprite;
	private float widthOe,heightOe;
	
	///////////////////////////
	private void Awake() {
		sprite = gameObject.GetComponent<exSprite>();
	}
	
	void Start () {
		// Without a parent, Start exits before any sizing, so the item keeps its scene position.
		if (gameObject.transform.parent == null) {
			return;
		}
		if (mc == null) {
			mc = gameObject.GetComponent<exSprite>().camera;
			if (mc == null) {
				mc = gameObject.transform.parent.GetComponent<Camera>();
			}
		}
		// The visible height is twice the orthographic size. For example, a 768-pixel-high screen
		// with size 1 gives 384 pixels per unit, so a 1024-pixel width is about 2.67 units.
		float pixelPerOE = Screen.height/ (2 * mc.orthographicSize);
		scWidthOe = Screen.width/ pixelPerOE;
		heightOe=sprite.height*sprite.scale.y*gameObject.transform.localScale.y;
		widthOe = sprite.width * sprite.scale.x * gameObject.transform.localScale.x;
			
		ControlScaleByResolution();
		
		SetPosition();
	}
	
	public void SetPosition() {
		switch (position) {
		case MenuButtonPosition.LeftTop:
			// Moving in by half the sprite width keeps its edge on the screen edge. The camera's
			// vertical extent maps to z here, while the y coordinate is the fixed Y field.
			gameObject.transform.position = new Vector3(-scWidthOe/2 + widthOe/2, Y, mc.orthographicSize - heightOe/2 - yOffset);
			break;
		case MenuButtonPosition.LeftButtom:
			gameObject.transform.position = new Vector3(-scWidthOe/2 + widthOe/2, Y, - mc.orthographicSize + heightOe/2  + yOffset);			
			break;
		case MenuButtonPosition.RightTop :
			gameObject.transform.position = new Vector3(scWidthOe/2 - widthOe/2, Y, mc.orthographicSize - heightOe/2 - yOffset);			
			break;
		case MenuButtonPosition.RightButtom:
			gameObject.transform.position = new Vector3(scWidthOe/2 - widthOe/2, Y, - mc.orthographicSize + heightOe/2 + yOffset);						
			break;
		// Any other position value leaves the transform untouched.
		default:
			break;
		}
	}
	
	public void SetPressedValue (bool val) {
		// The flag is stored even when one of the checks below stops the frame swap.
		_pressed = val;
		if (pressedAtlasIndex == normalAtlasIndex) {
			return;
		}
		if (atlas == null) {
			return;
		}
		if (sprite == null) {
			return;
		}
		if (val) {
			sprite.SetSprite(atlas, pressedAtlasIndex, false);
		} else {
			sprite.SetSprite(atlas, normalAtlasIndex, false);		
		}
	}
	
	public void PressButton () {
		SetPressedValue(!_pressed);
	}
	
	public bool IsPressed () {
		return _pressed;
	}
	
	private void  ControlScaleByResolution() {
		switch(Global.DeviceResolution) {
			case Resolutions.r_4x3 :
				ControlIOSMenuesScales(Global.IPadMenuItemsScaleCoef_4x3);
				break;
		}
	}


	/// <summary>
	/// Recomputes size from the new sprite scale and the transform scale, as Start does.
	/// </summary>
	private void ControlIOSMenuesScales(float coef) {
		// Each call multiplies the current scale again, so repeated calls compound.
		this.sprite.scale=new Vector2(this.sprite.scale.x*coef,this.sprite.scale.y*coef);
		this.widthOe = this.sprite.width*this.sprite.scale.x*gameObject.transform.localScale.x;
		this.heightOe=this.sprite.height*this.sprite.scale.y*gameObject.transform.localScale.y;
	}
} 
