/*
 * Holds the PlayAudio singleton. It sets the region flag, shows a banner ad on wake, quits on
 * Escape and saves a beaten best score on pause. It plays clips through a pool of child objects,
 * one AudioSource per clip name.
 */
using UnityEngine;

using System.Collections;


public class PlayAudio : MonoBehaviour {

	public AudioClip Button_Sound;
	public AudioClip fail,jump;
	ArrayList audio_list;
	public static PlayAudio self;
	public bool isChina;
	void Awake(){
		isChina = true;
		audio_list = new ArrayList ();
		self = this;
		SDK.IOS_showAdmob();
	}
	
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so a held key quits once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SDK.Quit();
		}
	}
	
	void OnApplicationPause () {
		if(personCon.self != null && personCon.self.best < personCon.self.score){
			PlayerPrefs.SetFloat("bestscore",personCon.self.score);
		}
	}
	
	public void play_loading (AudioClip audio) {
		StartCoroutine (play_effect (audio));
	}
	public void stop_loading (AudioClip audio) {
		StartCoroutine (Stop_effect (audio));
	}
	public AudioSource GetAudioSoure (AudioClip audio) {
		for(int i = 0;i<audio_list.Count;i++){
			GameObject tmp_obj = (GameObject)audio_list[i];
			// Returns null when the clip has never been played, because sources are only created
			// by play_effect.
			if(tmp_obj.name.Equals(audio.name)){
				return tmp_obj.GetComponent<AudioSource>();
			}
		}
		return null;
	}
	
	IEnumerator Stop_effect (AudioClip a) {  
		for(int i = 0;i<audio_list.Count;i++){
			GameObject tmp_obj = (GameObject)audio_list[i];
			if(tmp_obj.name == a.name){
				tmp_obj.GetComponent<AudioSource>().Stop();
				break;
			}
		}
		yield return 1;
	}
	
	public void backgroundMute () {
		GetComponent<AudioSource>().mute = true;
	}
	
	IEnumerator play_effect (AudioClip a) {  

		bool need_create = true;
		float volume = 1f;
		// Any clip whose name contains bg_music plays at 0.3 volume; every other clip plays at 1.
		if(a.name.Contains("bg_music")){
			volume = 0.3f;
		}
		for(int i = 0;i<audio_list.Count;i++){
			GameObject tmp_obj = (GameObject)audio_list[i];
			// Matching is by name only, so a different clip with the same name reuses this source
			// and still plays the first clip.
			if(tmp_obj.name == a.name){
				need_create = false;
				AudioSource cp = tmp_obj.GetComponent<AudioSource>();
				cp.volume = volume;
				cp.Stop();
				cp.Play();
				break;
			}
		}
		if(need_create){
			GameObject obj = new GameObject();
			obj.name = a.name;
			obj.transform.parent = transform;
			AudioSource cp = obj.AddComponent<AudioSource>();
			cp.clip = a;
			cp.volume = volume;
			cp.Play();
			audio_list.Add(obj);
		}
		yield return 1;
	}
}
