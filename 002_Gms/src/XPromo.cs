/*
 * Picks one other app to cross-promote and downloads its banner. On Start it fetches a config text
 * whose first line is a version and whose later lines are name,id pairs. Entries that are this
 * game, or whose package is already installed on Android, are skipped; the rest fill appsToPromote
 * and appsIDS in parallel. indexToPromote is kept in PlayerPrefs and advances by one per fetch,
 * wrapping at the end, and it restarts at 0 when the version changes, so successive launches show
 * the next app. LoadImg then fetches the chosen app's image, stores it as TextureAD, clears
 * notShow and asks an ad view already in the scene to show it.
 */
using UnityEngine;
using System.Collections;

public class XPromo : MonoBehaviour {

	public string currentGame; //assegnato sull'inspector

	private string appName;
	private string pakage = "com.weldarex.";
	private int isFirstTime; // 0 false, 1 true
	private string urlConfig = string.Empty;
	private string textFromWWW = string.Empty;

	//parti vitali del file
	private string version = string.Empty;
	private string urlIMG = string.Empty;
	private string urlGoogle = string.Empty;
	private string urlApple = string.Empty;

	[SerializeField]
	private string url = string.Empty;
	[SerializeField]
	private System.Collections.Generic.List<string> iosAppInstalled;

	private bool notShow;

	[SerializeField]
	private System.Collections.Generic.List<string> appsToPromote;
	[SerializeField]
	private System.Collections.Generic.List<string> appsIDS;
	private Texture2D textureAD;
	[SerializeField]
	private int indexToPromote;

	public bool ignoreFirstTimeFlag = false;

	private string fixedFolder = "http://xpromo.studio.example/";
	private string appsFile = "apps.conf";

	static private XPromo _instance;

	/// <summary>
	/// Keeps a single instance: any later copy destroys its own object.
	/// </summary>
	private void Awake ()
	{
		if (!_instance)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}   
		
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		//IOS
		string[] s = PlayerPrefsXPromo.GetStringArray("apClk", string.Empty);
		if (s.Length == 0)
		{
			iosAppInstalled = new System.Collections.Generic.List<string>();
		}
		else
		{
			for (int i = 0; i < s.Length; i++) {
				iosAppInstalled.Add (s[i]);
			}
		}

		urlApple = string.Empty;

		textureAD = null;


		appsToPromote = new System.Collections.Generic.List<string>(); //nomi
		appsIDS = new System.Collections.Generic.List<string>(); //id

		// -1 means no app has been promoted yet; the first increment makes it 0.
		indexToPromote = PlayerPrefs.GetInt("XPromote_index", -1);

		notShow = true;

		textureAD = null;

		urlConfig = fixedFolder + appsFile;

		isFirstTime = PlayerPrefs.GetInt("ft",0);

		version = PlayerPrefs.GetString("conf_Version","0");

		// isFirstTime is 0 only on the very first launch, and "ft" is set to 1 at once. The fetch
		// therefore runs from the second launch on, or on the first launch if ignoreFirstTimeFlag
		// is set.
		if (isFirstTime == 0)
		{//first time launch
			PlayerPrefs.SetInt("ft",1);
			if (!ignoreFirstTimeFlag)
			{
				notShow = true;
			}
			else
			{
				ignoreFirstTimeFlag = false;
				StartCoroutine(GetTextFromWWW());
			}
		}
		else
		{
			if (ignoreFirstTimeFlag) ignoreFirstTimeFlag = false;
			StartCoroutine (GetTextFromWWW ());
		}
	}

	public int IsFirstTime
	{
		get{ return isFirstTime;}
	}

	public System.Collections.Generic.List<string> AppsIDS
	{
		get{ return appsIDS;}
	}

	public int IndexToPromote
	{
		get{ return indexToPromote;}
	}

	private void SetNoShow()
	{
		notShow = true;
	}

	public bool  NotShow
	{
		get{ return notShow;}
	}

	public Texture2D TextureAD
	{
		get{ return textureAD;}
	}

	public string Url
	{
		get{ return url;}
	}

	private IEnumerator GetTextFromWWW()
	{
		WWW www = new WWW (urlConfig);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("step 1");
			notShow = true;
			Reset ();
		}
		else
		{ 

			if (www.isDone)
			{
				Debug.Log("step 2");
				textFromWWW = www.text;
				// Appending a final newline makes the last line end at an index in indexNextLine,
				// like every other line.
				if (!textFromWWW.EndsWith("\n")) textFromWWW += "\n"; // anche l'ultima riga senza a capo finale
				char[] allText = textFromWWW.ToCharArray();
				System.Collections.Generic.List<int> indexNextLine = new System.Collections.Generic.List<int>();
				for (int i = 0; i < allText.Length; i++)
				{
					if (allText[i] == '\n')
					{
						indexNextLine.Add(i);
					}
				}

				Debug.Log ("a capo ? " + indexNextLine.Count);

				string currentVersionOnLine = string.Empty;
				// The characters before the first newline form the version string.
				for (int i = 0; i < indexNextLine[0] ; i++)
				{
					currentVersionOnLine += allText[i].ToString();
				}

				// A changed version sets the index to -1, so the increment below selects the first
				// app again.
				if (currentVersionOnLine != version)
				{//nuova versione caricata
					indexToPromote = -1;
				}
				Debug.Log("step 3B");

				version = currentVersionOnLine;
				PlayerPrefs.SetString("conf_Version",version);

					// Each pass first stores the name and id read on the previous pass, then reads
					// the line after newline i into tmp (before the comma) and tmpIDS (after it).
					// For "3\nfoo,11\nbar,22\n" the newlines are at 1, 8 and 15. Pass 0 stores
					// nothing and reads foo/11, pass 1 stores foo/11 and reads bar/22, and pass 2
					// stores bar/22 and reads nothing.
					bool isName = true;
					string tmp = string.Empty;
					string tmpIDS = string.Empty;
					bool canAdd = true;

					for (int i = 0; i < indexNextLine.Count; i++)
					{
						isName = true;
						if (tmp != string.Empty)
						{
							// A name equal to currentGame sets canAdd to false, so its id is
							// dropped too; canAdd keeps the two lists in step.
							if (tmp != currentGame)
							{
								canAdd = CheckIfAppAlreadyInstalled(tmp);
								if (canAdd)
								{
									appsToPromote.Add(tmp);
								}
							}
							else
								canAdd = false;
							tmp = string.Empty;
						}
						else
						{
							tmp = string.Empty;
						}

						if (tmpIDS != string.Empty)
						{
							if (canAdd)
							{
								appsIDS.Add(tmpIDS);
							}
							tmpIDS = string.Empty;
						}
						else
						{
							tmpIDS = string.Empty;
						}

						int toIndex = i+1;
						// The last newline has no following newline, so its line is read to the
						// end of the text, which is empty after the appended newline.
						if (indexNextLine.Count > toIndex)
						{
							for (int j = indexNextLine[i]+1; j < indexNextLine[toIndex] ; j++)
							{
								if (allText[j] == ',')
								{
									isName = false;
								}
								else if (isName)
								{
									tmp+=allText[j].ToString();
								}
								else
								{
									tmpIDS+=allText[j].ToString();
								}
							}
						}
						else
						{
							for (int j = indexNextLine[i]+1; j < allText.Length ; j++)
							{
								if (allText[j] == ',')
								{
									isName = false;
								}
								else if (isName)
								{
									tmp+=allText[j].ToString();
								}
								else
								{
									tmpIDS+=allText[j].ToString();
								}
							}
						}

					}

					if (appsToPromote.Count > 0)
					{
						Debug.Log("step 4A");
						indexToPromote++;

						Debug.Log("indexPromote = " + indexToPromote);

						// Wraps to 0 past the end; for example, with 3 apps a stored index of 2
						// becomes 3 and then 0.
						if (indexToPromote > appsToPromote.Count - 1)
						{
							indexToPromote = 0;
						}

						// The index is saved at once, so the next launch continues from this app.
						PlayerPrefs.SetInt("XPromote_index",indexToPromote);

						appName = appsToPromote[indexToPromote];
						// Both store links are built from the chosen name and id at the same
						// index; url is set to the Android store link.
						urlApple = "https://itunes.apple.com/app/id" + appsIDS[indexToPromote];
						urlGoogle = "https://play.google.com/store/apps/details?id=com.weldarex." + appName;
						urlIMG = fixedFolder + appName + ".jpg";

						url = urlGoogle;

						if (urlIMG != string.Empty)
						{
							Debug.Log ("step 5A");
							StartCoroutine(LoadImg());
						}
						else
						{
							Debug.Log ("step 5B");
						}

					}
					else
					{
						Debug.Log("step 4B");
						indexToPromote = -1;
						PlayerPrefs.SetInt("XPromote_index",-1);
						notShow = true;
					}



			}
			else
			{
				notShow = true;
			}

		}
	}

	private IEnumerator LoadImg()
	{	
		WWW wwwIMG = new WWW (urlIMG);
		yield return wwwIMG;
		if (wwwIMG.error != null)
		{
			Debug.Log("7A");
			notShow = true;
		}
		else
		{
			Debug.Log("7B");
			if (wwwIMG.isDone)
			{
				Debug.Log("8A");
				textureAD = wwwIMG.texture;
				notShow = false;
				// An ad view named BRALEFEN_ads, if one exists, is told to show the image only
				// when it has not loaded one yet.
				if (GameObject.Find("BRALEFEN_ads"))
				{
					Debug.Log("9A");
					GameObject tmp = GameObject.Find("BRALEFEN_ads");
					if (!tmp.GetComponentInChildren<LoadImage>().LoadedImage)
					{
						Debug.Log("10A");
						tmp.GetComponentInChildren<LoadImage>().SendMessage("ActiveADS");
					}
					else
						Debug.Log("10B");
				}
				else
				{
					Debug.Log("9B");
				}
			}
			else
			{
				Debug.Log("8B");
				notShow = true;
			}
		}
		Destroy(wwwIMG.texture);
	}

	/// <summary>
	/// Returns false when the package formed from the fixed prefix plus appName is in the Android
	/// package manager's installed list, and true otherwise. It walks the whole list through JNI
	/// calls.
	/// </summary>
	private bool CheckIfAppAlreadyInstalled(string appName)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int countOfApps = appList.Call<int>("size");
		
		for (int i = 0; i < countOfApps; i++)
		{ 
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
			string package = appInfo.Get<string>("packageName");
			
			if (package.CompareTo(pakage + appName) == 0)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Appends the promoted app's id to the stored clicked list, saves that list, then opens url.
	/// </summary>
	private void SetClicked()
	{
		iosAppInstalled.Add(appsIDS[indexToPromote]);

		PlayerPrefsXPromo.SetStringArray("apClk",iosAppInstalled.ToArray());

		Application.OpenURL(url);
	}

	/// <summary>
	/// Clears the version and every link after a failed config fetch.
	/// </summary>
	private void Reset()
	{
		version = string.Empty;
		appName =string.Empty;
		urlIMG = string.Empty;
		urlApple = string.Empty;
		urlGoogle = string.Empty;
		url = string.Empty;
	}
}
