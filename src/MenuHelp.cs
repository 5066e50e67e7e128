/*
 * Controls one menu hint sprite. It starts transparent, measures its world-unit size at Start, and
 * offers instant or fading show and hide. Fades are coroutines that change alpha by aStep each
 * frame. Every public show or hide stops running coroutines first, so the newest call wins.
 * SetPosition relies on the sizes from Start.
 */
using UnityEngine;
using System.Collections;

public class MenuHelp : MonoBehaviour {
	
	public string Name;
	
	public Camera mc;
	
	public float Y;
	public float xOffset;
	
	private float scWidthOe;
	private exSprite sprite;
	private float widthOe;
	private float heightOe;
	private float aStep = 0.05f;
	
	void Awake () {
		sprite = this.gameObject.GetComponent<exSprite>();
		sprite.color = new Color(1f, 1f, 1f, 0f);
	}
	void Start () {
		// Without a parent, nothing is measured and the sizes stay zero.
		if (this.gameObject.transform.parent == null) return;
		
		if (mc == null) { 
			mc = this.gameObject.GetComponent(typeof(exSprite)).camera; 
			if (mc == null){
				mc = (Camera)this.gameObject.transform.parent.GetComponent("Camera");
			}
		}
		
		// Pixels per world unit is screen height over the full orthographic height, e.g. 1080 / (2
		// × 5) = 108, so a 1920-pixel width is about 17.8 units.
		float scrWidthOeScale = Screen.height / (2f*mc.orthographicSize);
		
		scWidthOe = Screen.width/scrWidthOeScale;
		
		heightOe = sprite.height * sprite.scale.y * this.gameObject.transform.localScale.y;
		widthOe = sprite.width * sprite.scale.x* this.gameObject.transform.localScale.x;
		
		ControlScaleByResolution();
	}
	
	/// <summary>
	/// Puts the sprite's left edge at the left screen edge, plus xOffset.
	/// </summary>
	public void SetPosition(){
		this.gameObject.transform.localPosition = new Vector3
					(-scWidthOe/2f + widthOe/2f + xOffset, 
					 Y,
					 0);
	}
	
	public void Show(){
		if (this.sprite == null) return;
		
		this.StopAllCoroutines();
		this.sprite.color = new Color(1f, 1f, 1f, 1f);
	}
	
	public void ShowSlowly(){
		if (this.sprite == null) return;
		
		this.StopAllCoroutines();
		StartCoroutine(ShowSlowlyC());
	}
	
	public void ShowSlowly(bool delay){
		if (this.sprite == null) return;
		
		this.StopAllCoroutines();
		StartCoroutine(ShowSlowlyC(delay));
	}
	
	public void Hide(){
		if (this.sprite == null) return;
		
		this.StopAllCoroutines();
		this.sprite.color = new Color(1f, 1f, 1f, 0f);
	}
	
	public void HideSlowly(){
		if (this.sprite == null) return;
		
		this.StopAllCoroutines();
		StartCoroutine(HideSlowlyC());
	}

	private void ControlScaleByResolution(){
		
		switch(Global.DeviceResolution){
			case Resolutions.r_4x3: 
				// Only 4:3 screens rescale the sprite, and the sizes are remeasured afterwards.
				ControlIOSMenuesScales(Global.IPadMenuItemsScaleCoef_4x3);
			break;
	
			case Resolutions.r_16x9: break;
	
			default: break;
		}
	}
	
	private void ControlIOSMenuesScales(float coef){
		sprite.scale = new Vector2(sprite.scale.x * coef, sprite.scale.y * coef);
		
		widthOe = (sprite.width * sprite.scale.x * this.gameObject.transform.localScale.x);
		heightOe = (sprite.height * sprite.scale.y * this.gameObject.transform.localScale.y);
	}
	
	IEnumerator ShowSlowlyC(){
		if (sprite != null){
			float alpha = 0f;
			sprite.color = new Color(1f, 1f, 1f, 0);
			
			yield return new WaitForSeconds(0.6f);
			while(alpha < 1){
				yield return null;
				// With aStep 0.05, the fade takes about 20 frames. The final assignment pins alpha
				// at exactly 1.
				alpha += aStep;
				if (alpha <= 1)
					sprite.color = new Color(1f, 1f, 1f, alpha);
			}
			sprite.color = new Color(1f, 1f, 1f, 1);
		}
	}
	
	IEnumerator ShowSlowlyC(bool delay){
		if (sprite != null){
			float alpha = 0f;
			sprite.color = new Color(1f, 1f, 1f, 0);
			
			if (delay) yield return new WaitForSeconds(0.6f);
			while(alpha < 1){
				yield return null;
				alpha += aStep;
				if (alpha <= 1)
					sprite.color = new Color(1f, 1f, 1f, alpha);
			}
			sprite.color = new Color(1f, 1f, 1f, 1);
		}
	}
	
	IEnumerator HideSlowlyC(){
		if (sprite!= null){
			// The fade starts from the current alpha, so hiding during a fade-in continues from
			// where it stopped.
			float alpha = sprite.color.a;
			
			while(alpha > 0){
				yield return null;
				alpha -= aStep;
				if (alpha >= 0)
					sprite.color = new Color(1f, 1f, 1f, alpha);
			}
			sprite.color = new Color(1f, 1f, 1f, 0);
		}
	}
}
