// Stand-in for the ex2D sprite library, not the library itself: only the members that the game's
// scripts call. Nothing is drawn; a sprite remembers its atlas frame, scale and colour.
using UnityEngine;

namespace ex2D {
}

namespace ex2D.Detail {
}

public class exAtlas : Object {
}

public class exSprite : MonoBehaviour {
	public float width;
	public float height;
	public Vector2 scale = new Vector2(1f, 1f);
	public Color color = new Color(1f, 1f, 1f, 1f);
	public exAtlas atlas { get; private set; }
	public int index { get; private set; }

	public void SetSprite(exAtlas atlas, int index) {
		SetSprite(atlas, index, true);
	}

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset) {
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteFont : MonoBehaviour {
	public string text = string.Empty;
	public Vector2 scale = new Vector2(1f, 1f);
	public Color topColor = new Color(1f, 1f, 1f, 1f);
	public Color botColor = new Color(1f, 1f, 1f, 1f);
}
