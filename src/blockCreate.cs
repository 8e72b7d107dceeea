/*
 * Spawns obstacles at x = Define.w + 0.5, just right of the view, choosing a random prefab and the
 * delay before the next spawn.
 */
using UnityEngine;
using System.Collections;

public class blockCreate : MonoBehaviour {

	public GameObject[] block_list;
	float time;
	float CreatTimes = 3f;
	// Use this for initialization
	void Start () {
		time = CreatTimes;
	}
	
	// Update is called once per frame
	void Update () {
		// A time of -1 marks a spawn in progress; Create resets it to 0 after 0.1 s, so the next
		// spawn comes about CreatTimes later.
		if(time <= -1){
			return ;
		}
		if(personCon.self.block_speed <= 0){
			return ;
		}
		time += Time.deltaTime;
		if(time > CreatTimes){
			time = -1;
			StartCoroutine(Create());
		}
		
	}
	
	IEnumerator Create () {
		int index = 0;
		// Random.Range with ints excludes the maximum: below 10 points only prefabs 0 to 3 can
		// appear, below 20 prefabs up to 6, and after that up to 11.
		if(personCon.self.score < 10){
			index = Random.Range(0,4);
		}else if(personCon.self.score < 20){
			index = Random.Range(0,7);
		}else{
			index = Random.Range(0,12);
		}
		switch(index){
			case 0:CreatTimes = 0.7f;break;
			case 1:CreatTimes = 0.9f;break;
			case 2:CreatTimes = 1.2f;break;
			case 3:CreatTimes = 1.2f;break;
			case 4:CreatTimes = 1.2f;break;
			case 5:CreatTimes = 1.7f;break;
			case 6:CreatTimes = 2.2f;break;
			case 7:CreatTimes = 2.2f;break;
			case 8:CreatTimes = 2.2f;break;
			case 9:CreatTimes = 2.2f;break;
			case 10:CreatTimes = 2.7f;break;
			case 11:CreatTimes = 1.7f;break;
		}
		Instantiate(block_list[index],new Vector3(Define.w + 0.5f,0,0),Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		time = 0;
	}
}
