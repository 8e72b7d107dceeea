/*
 * Acts as a static bridge to a Java class on Android. Each call first runs CheckPackage, which
 * reads PlayAudio.self, so PlayAudio must already have woken. It then invokes a static method on
 * the class named by package. Rank and UpLoadRank return early when isChina is set, and FenXiang
 * picks its Java method by the system language.
 */
using UnityEngine;

public class SDK : MonoBehaviour {
	public static string package = "com.tortetia.running.UnityPlayerNativeActivity";
	public static string png_path = "/data/data/com.tortetia.running/files/";
	public static void CheckPackage(){
		if(PlayAudio.self.isChina){
			package = "com.tortetia.running.UnityPlayerNativeActivity";
			png_path = "/data/data/com.tortetia.running/files/";
		}else{
			package = "com.tortetia.running.UnityPlayerNativeActivity";
			png_path = "/data/data/com.tortetia.running/files/";
		}
	}
	public static void FenXiang () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		if(Application.systemLanguage == SystemLanguage.Chinese){
			jc.CallStatic ("FenXiang");
		}else{
			jc.CallStatic ("FenXiang_JieTu");
		}
	}
	
	public static void IOS_unity_review () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("rate");
	}
	
	public static void IOS_showAdmob () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("showAdmob");
	}
	public static void IOS_hideAdmob () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("HideAdmob");
	}
	
	public static void IOS_showAdmobFull () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("showAdmobFull");
	}
	
	public static void Rank () {
		CheckPackage();
		if(PlayAudio.self.isChina){
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("openRank");
	}
	
	public static void UpLoadRank (int s) {
		CheckPackage();
		if(PlayAudio.self.isChina){
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("submitScore",s);
	}
	
	public static void Quit () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("Quit");
	}
	
	public static void Review () {
		CheckPackage();
		AndroidJavaClass jc = new AndroidJavaClass (package);
		jc.CallStatic ("Review");
	}
	
	
	
	public static string PngPath{
		get{
			string path = null;
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// Drops the last five characters of dataPath and then cuts at the last slash: for
				// example, /a/b/App.app/Data becomes /a/b/App.app, then /a/b, and finally
				// /a/b/Documents/.
				path = Application.dataPath.Substring (0, Application.dataPath.Length - 5); 
				path = path.Substring(0, path.LastIndexOf('/'))+"/Documents/";
			} else if (Application.platform == RuntimePlatform.Android) {
				path = png_path;
			} else {
				path = Application.dataPath+"/Documents/";
			}
			// The folder is created if it is missing, so the File.WriteAllBytes call in
			// GameOverCon.share has a directory to write into.
			if(!System.IO.Directory.Exists(path))
				System.IO.Directory.CreateDirectory(path);
			
			// The file name is the same on every call, so each share overwrites the previous
			// image.
			return path+"scoreShare.png";
		}
	}
}
