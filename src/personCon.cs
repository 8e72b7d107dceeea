/*
 * Runs the player's runner: the first tap sets block_speed, starting the run, the score clock and
 * gravity; later taps jump only from the starting height, where falling stops. GameisOver halts
 * Update through isOver, zeroes block_speed, plays the fail clip and shows the game-over panel.
 */
using UnityEngine;

public class personCon : MonoBehaviour {
	public static personCon self;
	public GameObject gameover_obj;
	public float run_speed = 3f;
	public float jump_speed = 9f;
	public float gravity = 25f;
	public float best;
	public int score;
	public float block_speed;
	float ground, up_speed, run_time;
	bool isOver;
	void Awake () {
		self = this;
		best = PlayerPrefs.GetFloat("bestscore");
	}
	// Use this for initialization
	void Start () {
		ground = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(isOver){
			return ;
		}
		Vector3 pos = transform.position;
		if(Input.GetMouseButtonDown(0)){
			// The first tap starts the run; later ones jump from the ground.
			if(block_speed <= 0){
				block_speed = run_speed;
			}else if(pos.y <= ground){
				up_speed = jump_speed;
				PlayAudio.self.play_loading(PlayAudio.self.jump);
			}
		}
		if(block_speed <= 0){
			return ;
		}
		run_time += Time.deltaTime;
		// Score is whole seconds run: 1.52 s gives 1.
		score = (int)run_time;
		up_speed -= gravity * Time.deltaTime;
		pos.y += up_speed * Time.deltaTime;
		if(pos.y <= ground){
			pos.y = ground;
			up_speed = 0;
		}
		transform.position = pos;
	}
	
	public void GameisOver () {
		isOver = true;
		block_speed = 0;
		PlayAudio.self.play_loading(PlayAudio.self.fail);
		gameover_obj.SetActive(true);
	}
}
