// A small replacement for the 2D Toolkit members GameOverCon calls; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public void Commit () {
		Debug.Log(gameObject.name + " text: " + text);
	}
}

public class tk2dSprite : MonoBehaviour {
	public void SetSprite (string spriteName) {
		Debug.Log(gameObject.name + " sprite: " + spriteName);
	}
}

public class tk2dClippedSprite : MonoBehaviour {
	public Rect ClipRect;
}
