using UnityEngine;

public class block_con : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Any physical contact with this obstacle ends the run.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		Debug.Log("OnCollisionEnter"+collision.gameObject.name);
		personCon.self.GameisOver();
		
		
	}
	
	void OnTriggerEnter(Collider other) {
	}
}
