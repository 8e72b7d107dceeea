using UnityEngine;

public class Define : MonoBehaviour {
	public static int frameRate = 60;
	public static int baseFrameRate = 60;
	/// <summary>
	/// Degrees per radian (180 / pi); multiply a radian angle by this to get degrees.
	/// </summary>
	public static float pi180 = 57.29578F;
	
	public static float w;
	public static float h;
	public static float posToPixel;
	public static float pixelToPos;
	
	// w and h are half the width and height that the camera sees, in world units.
	void Awake () {
		h = Camera.main.orthographicSize;
		w = h * Screen.width / Screen.height;
	}
	
}
