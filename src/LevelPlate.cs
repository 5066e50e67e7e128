/*
 * Drives one level-selection plate: the game type and board dimension pick one of three atlases,
 * and the plate's sprite (found at Awake) is drawn from it.
 */
using UnityEngine;

public class LevelPlate : MonoBehaviour {
	
	public int initLevelsPlatesListIndex;
	public int dimention;
	public exSpriteFont TimeTextYourResult;
	public exSpriteFont TimeTextBestResult;
	public exSpriteFont ClicksTextYourResult;
	public exSpriteFont ClicksTextBestResult;
	public exSpriteFont Title;
	/// <summary>
	/// Setting the index reselects the atlas first, so dimention must be set beforehand. Quadrogon
	/// boards up to 13 use the small-board atlas and the rest use the large one.
	/// </summary>
	public int atlasImageIndex {
		get { return _atlasImageIndex; }
		set {
			_atlasImageIndex = value;
			ControlAtlas();
			sprite.SetSprite(levelsPlatesAtlas, _atlasImageIndex);
		}
	}
	private int _atlasImageIndex;
	
	public exAtlas levelsPlatesAtlasH;
	public exAtlas levelsPlatesAtlasQ_2x2_13x13;
	public exAtlas levelsPlatesAtlasQ_14x14_25x25;
	private exAtlas levelsPlatesAtlas;
	
	private exSprite sprite;
	
	public float oeWidth {
		get { 
			// World width is sprite width × sprite scale × object scale, e.g. 2 × 0.5 × 1.5 = 1.5.
			exSprite lpSprite = this.gameObject.GetComponent<exSprite>();
			return lpSprite.width * lpSprite.scale.x * this.gameObject.transform.localScale.x;
		}
	}
				
	void Awake () {
		sprite = this.gameObject.GetComponent<exSprite>();
	}
	
	void ControlAtlas(){
		if (Global.type == GameType.Quadrogon){
			if (dimention <= 13){
				levelsPlatesAtlas = levelsPlatesAtlasQ_2x2_13x13;
			}
			else{
				levelsPlatesAtlas = levelsPlatesAtlasQ_14x14_25x25;
			}
		}
		else {
			levelsPlatesAtlas = levelsPlatesAtlasH;
		}
	}
}
