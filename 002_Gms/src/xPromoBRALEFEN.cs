/*
 * Fetches a remote settings JSON and, when it enables promotion, a second JSON ad list, then picks
 * one ad, builds its store links and downloads its image into a Sprite. Awake starts
 * CheckAPPSETTINGS, which on success starts CheckXPROMO, which on a chosen index calls
 * DownloadImage and so GetImage. A network error or an empty selection clears _enabled and the ad
 * fields. The single instance lives across scenes, and xPromoCanvasHandler reads its sprite,
 * company and _enabled to display the ad and calls GetUrlApp when the ad is clicked.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class xPromoBRALEFEN : MonoBehaviour
{
	public string currentApp;
    public static xPromoBRALEFEN instance;
	public string URL_APPSETTINGS = string.Empty;
	public string URL_XPROMO = string.Empty;
	public Sprite sprite;
	public bool _enabled;
	public string app;
	[SerializeField]
	public string appleurl;
	[SerializeField]
	public string googleurl;
	[SerializeField]
	public string imageurl;
	[SerializeField]
	public string appleID;
	[SerializeField]
	public string package;
	public string company;
	/// <summary>
	/// Position of the chosen ad in the ads array; -100 marks no selection, and only index &gt;= 0
	/// fills the link fields.
	/// </summary>
	private int index;
	public int version;

	//-------------------------------------------------
	//INITIALIZATION

	//singleton class
	void Awake()
	{
		// A second copy, for example from reloading the scene that holds this object, destroys its
		// whole GameObject so the static instance stays the first one.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);

			// Fields are cleared before the request starts, so the canvas sees no ad until every
			// download has finished.
			sprite = null;
			_enabled = false;
			app = string.Empty;
			company = string.Empty;
			index = -100;
			StartCoroutine("CheckAPPSETTINGS");
		}
	}

	
    IEnumerator CheckAPPSETTINGS()
    {
		// URL_APPSETTINGS must be set before Awake runs, because the request is sent at once.
		WWW w = new WWW(URL_APPSETTINGS);
        yield return w;

        if(w.error != null)
		{
			Debug.Log("Error .. "+w.error);
			_enabled = false;
		}
		else
		{
			var J = JSON.Parse(w.text);
			 
			//check active
			_enabled = (bool)J["enabled"];

			//inactive, no cross promo for you
			if(!_enabled)
			{
				app = string.Empty;
				company = string.Empty;
			}
			else
			{
				//get app
				app = string.Empty;
				// Concatenating with string.Empty turns a null cast result into an empty string,
				// so later checks only need to compare against empty.
				app += (string)J["app"];
				
				Debug.Log("APP = "+ app);
				
				if(app == string.Empty || app == null)
				{
					app = string.Empty;
				}
			
				//get company
				company = string.Empty;
				company += (string)J["studio"];

				if(company == string.Empty || company == null)
				{
					company = string.Empty;
				}
				StartCoroutine("CheckXPROMO");
			}
		}
    }

	//get list of ads
	IEnumerator CheckXPROMO()
	{
		WWW w = new WWW(URL_XPROMO);
		yield return w;
		
		if(w.error != null)
		{
			Debug.Log("Error .. " + w.error);
			_enabled = false;
			app = string.Empty;
			company = string.Empty;
			index = -100;
		}
		else
		{
			Debug.Log("IS ENABLE INSIDE CHECK X PROMO" + _enabled);
			var J = JSON.Parse(w.text);

			//if the app is the same as the current app, remove the specific app
			if(app == currentApp)
			{
				Debug.Log("APP IS EQUAL THE CURRENT APP ");
				app = string.Empty;
				company = string.Empty;
			}


			//if the current APP form the APPSETTINGS its different to the current one
			if(app != string.Empty)
			{
				Debug.Log("APP IS DIFFRERNT FROM CURRENT APP ");

				string _tmpAPP	= string.Empty;
				// Linear search for the ad whose title equals the configured app; the first match
				// wins.
				for(int i = 0; i < J["ads"].Count; ++i)
				{
					_tmpAPP = J["ads"][i]["title"];
					Debug.Log("CHECKING APP = " + _tmpAPP);
					if(_tmpAPP == app)
					{
						index = i;
						Debug.Log("FOUND INDEX = " +i);
						break;
					}						
				}

				// When the configured app is already installed, the pick moves to a random
				// uninstalled ad from the same studio, excluding this game; when it is not
				// installed, index stays on that ad.
				if(IsApplicationInstalled(J["ads"][index]["package"]))
				{
					Debug.Log("INSIDE THE SEARCH");
					company = string.Empty + J["ads"][index]["studio"];
					List<int> indexes = new List<int>();
					for(int i = 0; i < J["ads"].Count; ++i)
					{
						if((string.Empty + J["ads"][i]["studio"] == company) && (!IsApplicationInstalled((string.Empty + J["ads"][i]["package"]))) && J["ads"][i]["title"] != currentApp)
						{
							indexes.Add(i);
						}
					}
					if(indexes.Count == 0)
					{
						_enabled = false;
						company = string.Empty;
						app = string.Empty;
						index = -100;
					}
					else
					{
						// Integer Random.Range excludes its upper bound, so with 3 candidates it
						// returns 0, 1 or 2, always a valid list position.
						index = indexes[UnityEngine.Random.Range(0, indexes.Count)];
						company = string.Empty;
						app =string.Empty + J["ads"][index]["title"];
					}
				}
				else
				{
					Debug.Log("IS NOT INSTALLED" + app);
				}
			
			}
			else if(company != string.Empty)
			{
				Debug.Log("COMPANY IS NOT EMPTY...promote all products of = "+ company);
				List<int> indexes = new List<int>();

				for(int i = 0; i < J["ads"].Count; ++i)
				{
					if((string.Empty + J["ads"][i]["studio"] == company) && (!IsApplicationInstalled((string.Empty + J["ads"][i]["package"]))) && (string.Empty + J["ads"][i]["title"]) != currentApp)
					{
						indexes.Add(i);
					}
				}
				if(indexes.Count == 0)
				{
					Debug.Log("FAILD to get ads by company setting");
					_enabled = false;
					company = string.Empty;
					app = string.Empty;
					index = -100;
				}
				else
				{
					index = indexes[UnityEngine.Random.Range(0, indexes.Count)];
						Debug.Log("FOUND AD by company setting, INDEX = " + index);
					app =string.Empty + J["ads"][index]["title"];
						Debug.Log("FOUND AD by company setting, INDEX = " + app);
				}
			}
			else
			{
				Debug.Log("COMPANY IS EMPTY...promote all products BRALEFEN and BRADATRO");
				List<int> indexes = new List<int>();

				for(int i = 0; i < J["ads"].Count; ++i)
				{
					if(!IsApplicationInstalled(J["ads"][i]["package"]) && (string.Empty + J["ads"][i]["title"]) != currentApp)
					{
						indexes.Add(i);
					}
				}
				if(indexes.Count == 0)
				{
					_enabled = false;
					company = string.Empty;
					app = string.Empty;
					index = -100;
				}
				else
				{
					index = indexes[UnityEngine.Random.Range(0, indexes.Count)];
					company = string.Empty;
				}
					
			}

			// All three branches meet here; only a chosen index fills the link and image fields
			// and starts the image download.
			if(index >=0)
			{
				Debug.Log("INDEX IS BIGGER THAN 0");

				if((string.Empty + J["ads"][index]["title"]) != currentApp)
				{
					app = string.Empty + J["ads"][index]["title"];
					company = string.Empty + J["ads"][index]["studio"];
					appleID = string.Empty + J["ads"][index]["appleid"];
					package = string.Empty + J["ads"][index]["package"];
					appleurl = string.Empty + J["appleurl"] + appleID;
					googleurl = string.Empty + J["googleurl"] + package;
					// Images are named after ad titles: the JSON base URL plus the title plus
					// .jpg.
					imageurl = string.Empty + J["imageurl"] + app + ".jpg";

					Debug.Log("TRACK = "+ J["ads"][index]["trackIos"]);
					Debug.Log("TRACK google = "+ J["ads"][index]["trackGoogle"]);
					// A non-empty tracking link replaces the plain store link, with this game's
					// currentApp appended as the c parameter.
					if(string.Empty + J["ads"][index]["trackGoogle"] == string.Empty)
					{
						Debug.Log("no trackLink google");
					}
					else{
						googleurl = string.Empty + J["ads"][index]["trackGoogle"] + "&c=" + currentApp;
					}

					if(string.Empty + J["ads"][index]["trackIos"] == string.Empty)
					{
						Debug.Log("no trackLink IOS");
					}
					else{
						appleurl = string.Empty + J["ads"][index]["trackIos"] + "&c=" + currentApp;
					}
					
					company = string.Empty + J["ads"][index]["studio"];
					
					DownloadImage();
				}
			}
			else
			{
				/*reset*/
				_enabled = false;
				index = -100;
				app = string.Empty;
				company = string.Empty;
				appleID = string.Empty;
				package = string.Empty; 
				appleurl = string.Empty; 
				googleurl = string.Empty; 
				imageurl = string.Empty;
				sprite = null;
			}
		}
	}

	/// <summary>
	/// ShowAD is private in the handler, so it is reached through SendMessage; if no object named
	/// xPromoAD exists, promotion is switched off.
	/// </summary>
	public void ShowInterstitialPromo()
	{
		if(GameObject.Find("xPromoAD"))
		{
			GameObject.Find("xPromoAD").GetComponent<xPromoCanvasHandler>().SendMessage("ShowAD");
		}
		else
		{
			instance._enabled = false;
		}
	}
	
	public void DownloadImage()
	{
		StartCoroutine("GetImage");
	}

	IEnumerator GetImage()
	{
		// LoadImageIntoTexture resizes the texture to the downloaded image, so 320x480 is only the
		// starting size.
		Texture2D tex = new Texture2D(320, 480, TextureFormat.RGB24, false);
		WWW www = new WWW(imageurl);
		yield return www;
		if(www.error != null){

			Debug.Log("ERROR ON DOWNLOAD IMAGE " + app + www.error+"TRY AGAIN");
			_enabled = false;
			index = -100;
			app = string.Empty;
			company = string.Empty;
			appleID = string.Empty;
			package = string.Empty; 
			appleurl = string.Empty; 
			googleurl = string.Empty; 
			imageurl = string.Empty;
			sprite = null;
			// On failure the unused texture is destroyed and every ad field is cleared, so the
			// canvas has no sprite to show.
			Destroy(tex);

		}
		else{

			www.LoadImageIntoTexture(tex);
			// The pivot is centered and pixelsPerUnit is 1, so a 320-pixel-wide image spans 320
			// world units.
			sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), new Vector2(0.5f,0.5f),1);
		}
	}

	public bool isActivePanel()
	{
		// Reads the handler's static instance, so xPromoCanvasHandler must already have run its
		// Awake.
		if (xPromoCanvasHandler.instance.Ad.activeSelf)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// Asks the Android PackageManager for all installed packages through the JNI bridge and
	/// compares names exactly; the selection loops call it once per ad, and each call walks the
	/// full package list.
	/// </summary>
	bool IsApplicationInstalled(string package)
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages",0);
		var Count = packages.Call<int>("size");
		for (int i=0 ; i < Count ; i++)
		{
			AndroidJavaObject item = packages.Call<AndroidJavaObject>("get",i);
			string packageName = item.Get<string>("packageName");
			if (packageName.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public string GetUrlApp()
	{
		return googleurl;
	}
}
