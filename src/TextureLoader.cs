/*
 * Groups textures under a code, with a Step counter starting at zero. OneTexture wraps a single
 * Texture so it can be stored in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyTexture{
	public List<OneTexture> Textures;
	public int Step;
	public string Code;
	
	public MyTexture (){
		Textures = new List<OneTexture>();
		Step = 0;
		Code = string.Empty;
	}
	
	public MyTexture (string Code) {
		Textures = new List<OneTexture>();
		Step = 0;
		this.Code = Code;
	}
	
	public void Add (OneTexture ot){
		Textures.Add(ot);
	}
	
}

public class OneTexture {
	public Texture txt;
	
	public OneTexture (Texture txt){
		this.txt = txt;
	}
}
