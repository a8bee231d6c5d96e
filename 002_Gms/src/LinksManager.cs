/*
 * Holds the outbound links the game opens. At start it chooses the Facebook link according to
 * whether the Facebook app is installed, which it checks through Android's package manager over
 * JNI. Other code reads the links through the properties and opens them with OpenURL.
 */
using System;

using UnityEngine;

public class LinksManager : Singleton<LinksManager> {

	public bool fbInstalled = false;

	////////////////////////////
	/// Single redirect URI
	/// 
	private string link_STORE = "market://details?id=com.weldarex.dropa";

	/// <summary>
	/// Empty until Start picks the app or web variant.
	/// </summary>
	private string link_FB = string.Empty;

	private string link_FB_appinstalled = "fb://page/000000000000000";
	private string link_FB_app_not_installed = "http://facebook.com/000000000000000";

	private string link_CalviTo = "http://www.studio.example?ref=game";
	private string link_soundCloudVelviro = "https://soundcloud.com/example-composer";
	private string link_SHARE = "http://share.example/dropa";

	//////////////////////////////////////
	///////// Start
	//////////////////////////////////////
	void Start () {


		// The app link is used only when the Facebook app package is found on the device;
		// otherwise the web link is used.
		if(checkPackageAppIsPresent("com.facebook.katana")){
			fbInstalled = true;
			link_FB = link_FB_appinstalled;
		}
		else{
			fbInstalled = false;
			link_FB = link_FB_app_not_installed;
		}
	}

	public string Link_SHARE {
		get { return link_SHARE; }
	}

	public string Link_FB {
		get{return link_FB;}
	}


	public string Link_soundCloudVelviro {
		get{return link_soundCloudVelviro;}
	}

	public string Link_STORE {
		get{return link_STORE;}
	}

	public string Link_CalviTo {
		get{return link_CalviTo;}
	}

	//////////////////////////////////////
	///////// Update
	//////////////////////////////////////
	void Update () {

	}

	public void InitializeSingleton(){
	}

	//////////////////////////////////////
	///////// Functions
	//////////////////////////////////////

	public void OpenURL(string _URL){
	
		Application.OpenURL(_URL);
	}

	/// <summary>
	/// Gets the package manager from the current Unity activity and walks all installed packages.
	/// It returns true at the first package name that CompareTo reports equal to package, and false
	/// if none matches.
	/// </summary>
	public bool checkPackageAppIsPresent(string package) {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");        
	 
	
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int num = appList.Call<int> ("size");
		for(int i=0; i<num; i++) {
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
			
				// get the package name
		        string packageNew = appInfo.Get<string>("packageName");
		        // Compare to your package name of app
		        if(packageNew.CompareTo(package) == 0) {
		            return true;
		        }
		}
		return false;
	}
}
