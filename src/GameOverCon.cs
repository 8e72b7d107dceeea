/*
 * Runs the game-over panel. Start picks localized sprites, shows a full-screen ad on every eighth
 * game over, saves a beaten best score to PlayerPrefs and starts the intro animation. PlayMovie
 * scales and shakes the panel, then runs MoveClipBar alongside its own score count-up. MoveClipBar
 * reveals the bar, counts the best up on a new record, and only then stores it in
 * personCon.self.best before uploading the rank. The button handlers play the click sound first;
 * share saves a screenshot as a PNG for SDK.FenXiang.
 */
using UnityEngine;
using System.Collections;

public class GameOverCon : MonoBehaviour {
	public static int gameoverTimes = 0;
	public tk2dTextMesh scroe_text;
	public tk2dTextMesh Best_text;
	public GameObject New_o;
	public tk2dClippedSprite clipped_sp;
	public tk2dSprite title_sp;
	public tk2dSprite review_sp;
	public GameObject rank_obj;
	// Use this for initialization
	void Start () {
		if(PlayAudio.self.isChina){
			title_sp.SetSprite("Title");
			review_sp.SetSprite("review");
			rank_obj.SetActive(false);
		}else{
			title_sp.SetSprite("Title_en");
			review_sp.SetSprite("review_en");
			rank_obj.SetActive(true);
		}
		if (scroe_text != null) {
			gameoverTimes++;
			// gameoverTimes is static, so it keeps counting across scene loads; counts 8, 16 and
			// 24 trigger the ad.
			if(gameoverTimes % 8 == 0){
				SDK.IOS_showAdmobFull();
			}
			StartCoroutine (PlayMovie ());
			if(personCon.self.best < personCon.self.score){
				PlayerPrefs.SetFloat("bestscore",personCon.self.score);
			}
			// personCon.self.best has not been updated yet at this point, so this shows the old
			// best; MoveClipBar later counts it up to the new score.
			Best_text.text = "best: " + personCon.self.best + "";
			Best_text.Commit();
		}
	}
	
	IEnumerator PlayMovie () {
		yield return new WaitForSeconds (0.1F);
		iTween.ScaleTo (gameObject, new Vector3 (1F, 1F, 1F), 0.5F);
		yield return new WaitForSeconds (0.4F);
		iTween.PunchPosition (gameObject, new Vector3 (0.4F, 0.2F, 0F), 0.3F);
		yield return new WaitForSeconds (0.3F);
		StartCoroutine (MoveClipBar ());
		for (int i = 0; i <= personCon.self.score; i++) {
			scroe_text.text = "score: " + i + "";
			scroe_text.Commit ();
			yield return new WaitForSeconds (0.05F);
		}
		
	}
	
	IEnumerator MoveClipBar () {
		for (int i = 0; i <= personCon.self.score; i++) {
			// The clip's left edge moves in by 0.01 per point, one step every 0.05 s: a score of
			// 30 ends at x = 0.7.
			clipped_sp.ClipRect = new Rect (1 - i / 100F, 0, 1, 1);
			yield return new WaitForSeconds (0.05F);
		}
		if(personCon.self.best < personCon.self.score){
			New_o.SetActive(true);
			iTween.ScaleTo (New_o, new Vector3 (1F, 1F, 1F), 0.3F);
			for(float i = personCon.self.best; i <= personCon.self.score; i++){
				Best_text.text = "best: " + i + "";
				Best_text.Commit ();
				yield return new WaitForSeconds (0.05F);
			}
			personCon.self.best = personCon.self.score;
		}
		SDK.UpLoadRank((int)personCon.self.best);
	}
	// Update is called once per frame
	void Update () {
	}
	
	void startGame () {
		PlayAudio.self.play_loading(PlayAudio.self.Button_Sound);
		Application.LoadLevel ("main");
	}
	
	void Rank () {
		PlayAudio.self.play_loading(PlayAudio.self.Button_Sound);
		SDK.Rank();
	}
	void Review () {
		PlayAudio.self.play_loading(PlayAudio.self.Button_Sound);
		SDK.Review();
	}
	
	void Shares () {
		PlayAudio.self.play_loading(PlayAudio.self.Button_Sound);
		StartCoroutine(share());
	}
	IEnumerator share(){
		
		// ReadPixels has to wait for the end of the frame, or it may capture a frame that has not
		// finished rendering.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0,width,height),0,0);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		string path = SDK.PngPath;
		System.IO.File.WriteAllBytes(path, bytes);
		
		yield return new WaitForSeconds(0.5f);
		SDK.FenXiang();
	}
}
