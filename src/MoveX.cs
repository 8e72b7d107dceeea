/*
 * Scrolls its object left by personCon.self.block_speed world units per second and destroys it
 * once x drops below -2.
 */
using UnityEngine;

public class MoveX : MonoBehaviour {
	Vector3 pos;
	// Use this for initialization
	void Start () {
		pos = new Vector3(0,0,0);
	}
	
	void LateUpdate () {
		if(personCon.self != null){
			pos.x = Time.deltaTime*personCon.self.block_speed;
		}
		transform.position -= pos;
		
		if (transform.position.x < -2.0f) {
			Destroy (gameObject);
		}
	}
}
