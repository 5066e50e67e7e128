/*
 * At Awake, sets this object's sprite to the hexagon or quadrogon logo frame of one atlas. Every
 * non-Hexagon game type gets the quadrogon frame.
 */
using UnityEngine;

public class LogoGameTypeController : MonoBehaviour {
	
	public exAtlas LogoAtlas;
	public int HexagonLogoAtlasIndex;
	public int QuadrogonLogoAtlasIndex;
	
	// Use this for initialization
	void Awake () {
		// гексагон
		if (Global.type == GameType.Hexagon){
			exSprite sprite = this.gameObject.GetComponent<exSprite>();
			sprite.SetSprite(LogoAtlas, HexagonLogoAtlasIndex);
		}
		// квадрогон
		else {
			exSprite sprite = this.gameObject.GetComponent<exSprite>();
			sprite.SetSprite(LogoAtlas, QuadrogonLogoAtlasIndex);
		}
	}
}
