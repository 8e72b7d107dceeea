// A small replacement for the two iTween calls GameOverCon makes: tweens run by the frame loop.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float time, t;
	bool punch;
	public static void ScaleTo (GameObject target, Vector3 scale, float time) {
		Add(target, target.transform.localScale, scale, time, false);
	}
	// Shakes the object by amount, fading out, and ends where it was.
	public static void PunchPosition (GameObject target, Vector3 amount, float time) {
		Add(target, target.transform.position, amount, time, true);
	}
	static void Add (GameObject target, Vector3 from, Vector3 to, float time, bool punch) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = from;
		tween.to = to;
		tween.time = time;
		tween.punch = punch;
	}
	void Update () {
		t = System.Math.Min(t + Time.deltaTime / time, 1);
		if (punch) {
			transform.position = from + to * (float)(System.Math.Sin(t * System.Math.PI * 4) * (1 - t));
		} else {
			transform.localScale = from + (to - from) * t;
		}
		if (t >= 1) {
			Destroy(this);
		}
	}
}
