/*
 * Places and scales a text label on a level plate as linear functions of the plate's scale, and
 * fades it by writing alpha into both font gradient colors. The label starts invisible at Awake
 * and is then driven each time by ControlText or ControlTitle. Both methods share the cached alpha
 * and scale, so calls with unchanged values do no work.
 */
using UnityEngine;

public class LevelPlateTextPoser : MonoBehaviour {

	public exSprite parentLevelPlate;
	
	// text X = bX * levelPlate.scale + aX
	public float aX;
	public float bX;
	
	// text Y = bY * levelPlate.scale + aY
	public float aY;
	public float bY;
	
	// titleText Y = bTY * levelPlate.scale + aTY
	public float bTY;
	public float aTY;
	
	// font text scale = bScale * levelPlate.scale + aScale;
	public float aScale;
	public float bScale;
	
	private exSpriteFont font;
	/// <summary>
	/// The -1 sentinel makes the first call with a normal scale apply both position and font scale.
	/// </summary>
	private float parentLevelPlateScale = -1;
	
	private float prewAplpha = -1;
	
	void Awake () {
		font = this.gameObject.GetComponent<exSpriteFont>();
		font.topColor = new Color(255f, 255f, 255f, 0f);
		font.botColor = new Color(255f, 255f, 255f, 0f);
	}
	
	public void ControlText(float scale, float alpha){
		
		if (prewAplpha != alpha){
			font.topColor = new Color(255f, 255f, 255f, alpha);
			font.botColor = new Color(255f, 255f, 255f, alpha);
			prewAplpha = alpha;
		}
		
		// Alpha is handled above this early return, so a fade at constant scale still shows.
		if (parentLevelPlateScale == scale) return;
		
		parentLevelPlateScale = scale;
		
		// For example, bX = 0.2, aX = 0.1 and scale 1.5 give x = 0.2 × 1.5 + 0.1 = 0.4.
		this.gameObject.transform.localPosition = new Vector3(getTextX(parentLevelPlateScale), 
														   getTextY(parentLevelPlateScale), 
														   this.gameObject.transform.localPosition.z);
		
		float scXY = getFontScaleXY(parentLevelPlateScale);
		
		font.scale = new Vector2(scXY, scXY);
	}
	
	public void ControlTitle(float scale, float alpha){
		if (prewAplpha != alpha){
			font.topColor = new Color(255f, 255f, 255f, alpha);
			font.botColor = new Color(255f, 255f, 255f, alpha);
			prewAplpha = alpha;
		}
		
		if (parentLevelPlateScale == scale) return;
		
		parentLevelPlateScale = scale;
		
		// The title keeps its X. Its font scale equals the plate scale directly instead of going
		// through getFontScaleXY.
		this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, 
														   getTitleY(parentLevelPlateScale), 
														   this.gameObject.transform.localPosition.z);
		
		font.scale = new Vector2(parentLevelPlateScale, parentLevelPlateScale);
	}
	
	private float getTextX(float levelPlateScale){
		return bX*levelPlateScale + aX;
	}
	
	private float getTextY(float levelPlateScale){
		return bY*levelPlateScale + aY;
	}
	
	private float getFontScaleXY(float levelPlateScale){
		return bScale*levelPlateScale + aScale;
	}
	
	private float getTitleY(float levelPlateScale){
		return bTY*levelPlateScale + aTY;
	}
}
