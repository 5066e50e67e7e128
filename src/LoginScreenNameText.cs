/*
 * At Start, shows the stored nickname on this object's sprite font if one is set.
 */
using UnityEngine;

public class LoginScreenNameText : MonoBehaviour {
	
	void Start () {
		if (!string.IsNullOrEmpty(Global.NickName)){
			exSpriteFont ef = this.gameObject.GetComponent<exSpriteFont>();
			ef.text = Global.NickName;
		}
	}
	
	void Update () {
	
	}
}
