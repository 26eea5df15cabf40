/*
 * Runs the title screen and the startup chain that follows it. Start resolves the language and
 * string table, then plays the intro; after it, FinishTitleAni shows the terms popup or calls
 * CheckABVersion. Requests go out through SendJsonWait, which encrypts the JSON body, posts it and
 * routes the decrypted reply by socket number through GetResult_Json. A successful 2081 reply
 * reaches EndCheckABVer, which may ask the user to confirm a download. CheckAssetBundle then
 * fetches two bundles while CheckAssetBundleProgress polls the shared www field. It loads
 * MainScene, and CheckLoading drives the bar and starts login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;


public class Title : MonoBehaviour
{
	public GameObject TitleAni;

	public GameObject OpeningAni;

	public UILabel labVer;

	/// <summary>
	/// Set true when the download coroutine ends, by success or error; CheckAssetBundleProgress
	/// loops until then.
	/// </summary>
	private bool m_bAssetCheckDone = false;
	/// <summary>
	/// Shared field: CheckAssetBundle assigns each bundle request here and CheckAssetBundleProgress
	/// reads its progress; null between requests.
	/// </summary>
	private WWW www;
	
	public GameObject progressBar;
	
	public UISprite sprProgress;
	public UISprite sprProgressLight;
	public UILabel labProgress;
	private AsyncOperation async;
	/// <summary>
	/// Bundles downloaded so far; the progress label shows this plus one as the current item.
	/// </summary>
	private int m_iDownCount = 0;
	public Camera titleCamera;
	
	// Asset
	private bool	m_bIsCached;
	
	#region POPUP
	/// <summary>
	/// Open popup kind: 0 asks to download, 1 asks again on mobile data, 2 is the error popup whose
	/// single button quits.
	/// </summary>
	private int m_iPopupKind = 0;
	public GameObject PopupPanel;
	public UILabel PopupMsg;
	public GameObject[] PopupBtn;
	#endregion

	/// <summary>
	/// For each entry of the server's asset list, whether that version is already in Unity's cache;
	/// filled by EndCheckABVer.
	/// </summary>
	private bool[] assetCashed;
	/// <summary>
	/// Count and summed byte size of the uncached entries; the size is shown in megabytes in popup
	/// 0.
	/// </summary>
	private int assetTotalCount;
	private int m_iTotalSize;
	
	#region NetWork
	Dictionary<string, object> dicTitleTxt = new Dictionary<string, object>();
	/// <summary>
	/// Request body and endpoint parts; callers set all three before starting SendJsonWait, which
	/// reads them.
	/// </summary>
	private string strJson;
	private string url_socket_number;
	private string url_port_number;
	
	private readonly string key = "REPLACE_WITH_32_CHAR_AES_KEY_000";	
	
	/// <summary>
	/// Server reply listing asset bundles; set by GetResult_Json and read by EndCheckABVer and
	/// CheckAssetBundle.
	/// </summary>
	private Result_2081 ABInfo;
	#endregion		

	public UIAtlas Localize_01_UI;

	public UIAtlas[] Localize_01_grp;

	private int m_iLoadingTxtNum = 0;
	
	#region SingleTon
    private static Title sInstance = null;
	/// <summary>
	/// Searches the scene on first use and caches the result; the search repeats on each access
	/// while no Title exists.
	/// </summary>
	public static Title Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType(typeof(Title)) as Title;
            }
            return sInstance;
        }
    }
	#endregion
	
	private float soundVolume;
	private AudioSource audio;
	public AudioClip[] audioClip;

	/// <summary>
	/// The language must be resolved first, because it loads the string table that GetStringByKey
	/// reads for the rest of startup.
	/// </summary>
	void Start () 
	{
		GetLanguage();
		
		soundVolume = EncryptedPlayerPrefs.GetFloat("T_SOUND_VOL",1);
		audio = GetComponent<AudioSource>();
		
		// ProgressBar 초기화
		sprProgress.fillAmount = 0;
		Vector3 spos = sprProgressLight.transform.localPosition;
		sprProgressLight.transform.localPosition = spos;
		
		progressBar.SetActive(false);
		StartCoroutine(StartTitleAni());
	}

	IEnumerator StartTitleAni()
	{
		GlobalData.BuildServerKind = Support.GetBuildKind();
		// The build kind indexes SERVER_IP, so it must lie within that array; every later request
		// targets this address.
		GlobalData.Str_Server_Ip = GlobalData.SERVER_IP[GlobalData.BuildServerKind];
		yield return new WaitForEndOfFrame();
		TitleAni.SetActive(true);
		yield return new WaitForEndOfFrame();
		OpeningAni.SetActive(true);
		yield return new WaitForEndOfFrame();
		
		audio.volume = soundVolume;
		audio.PlayOneShot(audioClip[0]);
		// Schedules the second clip 1.2 seconds later at the same saved volume.
		iTween.Stab(gameObject,iTween.Hash("delay",1.2f,"audioclip",audioClip[1],"pitch",1f,"volume",soundVolume));
		
		int myVer = RF2Facebook_Json.gamever;
		labVer.text = "Ver " + VersionIntToString(myVer);
		// Build kinds 0 and 1 add a suffix to the label; any other kind shows only the version.
		if(GlobalData.BuildServerKind == 0)
		{
			labVer.text += " (D" + 43.ToString() + ")";
		}
		else if(GlobalData.BuildServerKind == 1)
		{
			labVer.text += " (Q" + 43.ToString() + ")";
		}
		
		labVer.gameObject.SetActive(true);
		// After the title holds for 2.5 seconds, FinishTitleAni moves on to the version check.
		yield return new WaitForSeconds(2.5f);
		
		FinishTitleAni();
	}
	
	/// <summary>
	/// Splits the number into digits: 123 gives 1.2.3. Hundreds are not capped, so 1234 gives
	/// 12.3.4.
	/// </summary>
	private static string VersionIntToString(int tver)
	{
		string str = string.Empty;
		str = (tver / 100) + "." + (tver % 100 /10) + "." + ((tver % 100) % 10);
		return str;
	}
	
	public void FinishTitleAni()
	{
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Title_Loading");
		
		// Reset so that the progress loop started later runs until this download ends.
		m_bAssetCheckDone = false;
		labProgress.text = GetStringByKey ("check_version");
		
		// Only Korean users who have not yet agreed see the terms popup; in that case the version
		// check is not started here.
		if(GlobalData.AppLanguage == 0 && EncryptedPlayerPrefs.GetInt("AgreeTerm",0) == 0)
		{
			GameObject popup = Resources.Load("TermNPolicy") as GameObject;
			NGUITools.AddChild(TitleAni.transform.parent.gameObject,popup);
		}
		else
		{
			CheckABVersion();
		}
	}
	
	/// <summary>
	/// Called after a successful 2081 reply. The set counts as cached only if every entry is
	/// cached. For example, two entries with only the second uncached at 5 MB give assetTotalCount
	/// 1, m_iTotalSize 5 MB and popup 0.
	/// </summary>
	public void EndCheckABVer()
	{
		m_bIsCached = true;
		
		assetTotalCount = 0;
		m_iTotalSize = 0;
		int assetCount = ABInfo.data.asset_list.Count;
		assetCashed = new bool[assetCount];		
		
		for(int i = 0 ; i < assetCount; ++i)
		{
			// The cache check uses URL and version number, so a new version on the server shows as
			// uncached.
			assetCashed[i] = Caching.IsVersionCached(ABInfo.data.asset_list[i].URL, ABInfo.data.asset_list[i].assetVer);
			if(!assetCashed[i])
			{
				assetTotalCount++;
				m_bIsCached = false;
				m_iTotalSize += ABInfo.data.asset_list[i].size;
			}
		}
		
		// A fully cached set skips the confirmation popup and loads straight away.
		if(m_bIsCached)
		{
			StartDownAsset();
		}
		else
		{
			ShowPopup(0);
		}	
	}
	
	
	
	/// <summary>
	/// The progress coroutine runs only when something must be downloaded, so cached bundles load
	/// without the download bar.
	/// </summary>
	public void StartDownAsset()
	{
		if(!m_bIsCached)
		{
			StartCoroutine(CheckAssetBundleProgress());
		}
		StartCoroutine(CheckAssetBundle());		
	}
	
	public void ShowPopup(int kind)
	{
		m_iPopupKind = kind;
		// The message is looked up in the title string table with the kind number as the key.
		string strMsg = GetStringByKey (kind.ToString());
		if(kind == 0)
		{
			// Converts bytes to megabytes for the message's format slot: 3145728 bytes shows as 3.
			float fTotalSize = m_iTotalSize / (1024f * 1024f);
			strMsg = string.Format (strMsg, fTotalSize);
		}
		PopupMsg.text = strMsg;
		
		// Kinds 0 and 1 are yes/no questions; kind 2 and above shows only the OK button.
		if(kind < 2)
		{
			PopupBtn[0].SetActive(true);
			PopupBtn[1].SetActive(true);
			PopupBtn[2].SetActive(false);
		}
		else
		{
			PopupBtn[0].SetActive(false);
			PopupBtn[1].SetActive(false);
			PopupBtn[2].SetActive(true);
		}
			
		PopupPanel.SetActive(true);
	}
	
	public void OnClickPopup(GameObject go)
	{
		// Routes by button object name, so the scene's button names must match these strings; any
		// other name does nothing.
		switch(go.name)
		{
			case "2_no_btn":
				PopupPress(false);
				break;
			case "2_yes_btn":
			case "2_ok_btn":
				PopupPress(true);	
				break;
		}
	}
	
	public void PopupPress(bool bYes)
	{
		PopupPanel.SetActive(false);
		
		if(bYes)
		{
			// Yes on the download prompt checks the network: no connection shows the error popup,
			// mobile data asks a second time, and a local network starts the download at once.
			if(m_iPopupKind == 0)
			{
				switch(Application.internetReachability)
				{
					case NetworkReachability.NotReachable :
						ShowPopup(2);
						break;
					case NetworkReachability.ReachableViaCarrierDataNetwork  :
						ShowPopup(1);
						break;
					case NetworkReachability.ReachableViaLocalAreaNetwork :
						StartDownAsset();
						break;
				}
			}
			else if(m_iPopupKind == 1)
			{
				StartDownAsset();
			}
			
			if(m_iPopupKind == 2)
			{
				Application.Quit();
			}
		}
		else
		{
			// No on either download question quits the app.
			if(m_iPopupKind == 0 || m_iPopupKind == 1)
			{
				Application.Quit();
			}
		}
	}
	
	
	#region ASSET BUNDLE
	/// <summary>
	/// Polls the shared www each frame until m_bAssetCheckDone is set; while www is null between
	/// requests, the bar is left as it is.
	/// </summary>
	public IEnumerator CheckAssetBundleProgress()
	{
		progressBar.SetActive(false);
		Vector3 lightPos = sprProgressLight.transform.localPosition;
		float basePosX = sprProgress.transform.localPosition.x;
		
		sprProgress.fillAmount = 0f;
		lightPos.x = basePosX;
		sprProgressLight.transform.localPosition = lightPos;
		
		
		string msg = GetStringByKey("downloading");
		while(!m_bAssetCheckDone)
		{
			if(www != null && www.progress >= 0f)
			{
				float fValue = www.progress;
				// The first time a request is seen, the bar is shown at zero and updates pause for
				// half a second.
				if(!progressBar.activeSelf)
				{
					progressBar.SetActive(true);
					sprProgress.fillAmount = 0f;
					labProgress.text = string.Format(msg +"\n{0}/{1} 0%)", (m_iDownCount+1).ToString(), assetTotalCount.ToString());
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					if(fValue >= 1f)
					{
						fValue = 1f;
					}
					sprProgress.fillAmount = fValue;
					
					// The light sprite follows the fill over 564 units: at 50% it sits 282 units
					// right of the bar's start.
					lightPos.x = basePosX + (564f * fValue);
					sprProgressLight.transform.localPosition = lightPos;
					labProgress.text = string.Format(msg +"\n{0}/{1} ({2}%)", (m_iDownCount+1).ToString(), assetTotalCount.ToString(), ((int)(fValue * 100f)).ToString());
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Downloads entry 0 and then entry 1 of the asset list, so the list needs at least two
	/// entries. Any error stops the chain, ends the progress loop and shows the error popup.
	/// </summary>
	public IEnumerator CheckAssetBundle()
	{
		yield return new WaitForSeconds(0.15f);

		m_iDownCount = 0;
		labProgress.text = GetStringByKey("downloading");
		
		// 최대 Caching 용량 - 400m로 할당
		Caching.maximumAvailableDiskSpace = 1024L* 1024 * 400;
		// Returns the cached copy when this URL and version are cached; otherwise it downloads and
		// caches the bundle.
		www = WWW.LoadFromCacheOrDownload (ABInfo.data.asset_list[0].URL, ABInfo.data.asset_list[0].assetVer);
		yield return www;
		if (!string.IsNullOrEmpty (www.error))
		{
			Debug.Log("err:" + www.error);
			www.Dispose();
			www = null;
			m_bAssetCheckDone = true;
			ShowPopup(2);
			yield break;
		}
		else
		{
            AssetBundleMgr.bundle = www.assetBundle;
		}

		// Only downloaded bundles count toward the item number shown, in line with
		// assetTotalCount.
		if(!assetCashed[0])
		{
			m_iDownCount++;
		}
		
		// Nulled before the next request so the progress loop does not read a finished request.
		www.Dispose();
		www = null;
		
		www = WWW.LoadFromCacheOrDownload (ABInfo.data.asset_list[1].URL, ABInfo.data.asset_list[1].assetVer);
		yield return www;
		if (!string.IsNullOrEmpty (www.error))
		{
			Debug.Log("err:" + www.error);
			www.Dispose();
			www = null;
			m_bAssetCheckDone = true;
			ShowPopup(2);
			yield break;
		}
		else
		{
            AssetBundleMgr.sceneBundle = www.assetBundle;
		}
		www.Dispose();
		www = null;

		
		// Frees memory left from the downloads before the scene load begins.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		// Ends the progress loop so CheckLoading can take over the bar.
		m_bAssetCheckDone = true;
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Asset_Down");
		
        AssetBundleMgr.LoadSceneAsync("MainScene", true);
		StartCoroutine(CheckLoading());
	}
	
	/// <summary>
	/// Shows loading in two stages. The first 80% of the bar follows the slower of the scene load
	/// and a 4-second timer; the last 20% follows the shop prefab load.
	/// </summary>
	public IEnumerator CheckLoading()
	{
		bool isLoadingDone = false;
		float loadingTime = 0f;
		float loadingValue = 0f;
		float loadingMaxTime = 4f;
		m_iLoadingTxtNum = 0;
		
		progressBar.SetActive(false);
		Vector3 lightPos = sprProgressLight.transform.localPosition;
		float basePosX = sprProgress.transform.localPosition.x;
		labProgress.text = GetStringByKey("LoadingStr_" + m_iLoadingTxtNum);
		
		float value = 0f;
		while(!isLoadingDone)
		{
			yield return new WaitForEndOfFrame();
			if(!progressBar.activeSelf)
			{
				progressBar.SetActive(true);
			}
			
			loadingTime += Time.deltaTime;
			// Fraction of the minimum 4-second display time; the loop cannot end before this
			// reaches 1, even if the scene is ready.
			loadingValue = loadingTime / loadingMaxTime;
			if(loadingValue > 1)
			{
				loadingValue = 1;
			}
			
			
			if(!AssetBundleMgr.SceneLoadAsync.isDone)
			{
				value = AssetBundleMgr.SceneLoadAsync.progress;
			}
			else
			{
				value = 1f;
				if(loadingValue >= 1)
				{
					isLoadingDone = true;
				}
			}
			
			// Takes the slower of the two and scales it into 0–0.8. For example, timer 0.5 and
			// scene 0.9 give 0.5 × 0.8 = 0.4, which is label 1.
			float minValue = Mathf.Min (loadingValue, value);
				minValue *= 0.8f;
			sprProgress.fillAmount = minValue;
			lightPos.x = basePosX + (564f * minValue);
			sprProgressLight.transform.localPosition = lightPos;
			
			int strNum = 0;
			// With the 0.8 scale the value here tops out at 0.8, so only labels 0 to 4 can appear
			// in this loop.
			if(minValue <= 0.3f)
			{
				strNum = 0;
			}
			else if(minValue <= 0.45f)
			{
				strNum = 1;
			}
			else if(minValue <= 0.6f)
			{
				strNum = 2;
			}
			else if(minValue <= 0.75f)
			{
				strNum = 3;
			}
			else if(minValue <= 0.9f)
			{
				strNum = 4;
			}
			else 
			{
				strNum = 5;
			}
			// The text changes only when the band changes, not every frame.
			if(m_iLoadingTxtNum != strNum)
			{
				m_iLoadingTxtNum = strNum;
				labProgress.text = GetStringByKey ("LoadingStr_" + m_iLoadingTxtNum);
			}
		}
		
		yield return new WaitForEndOfFrame();
		// Waits for the login singleton from the loaded scene to exist before continuing.
		while (FaceBookID_Login_NGUI.Instance == null)
		{
			yield return new WaitForEndOfFrame();
		}

		AssetBundleRequest request = AssetBundleMgr.LoadABPrefabAsync("Assets/AB_Prefab/prefabs/ShopItem/", "Shop_Inven_new");
		while (!request.isDone)
		{
			yield return new WaitForEndOfFrame();
			// Maps prefab progress into 0.8–1.0: 0.5 gives 0.9, still label 4, and anything higher
			// gives label 5.
			value = 0.8f + (request.progress * 0.2f);
			if(value > 1f)
			{
				value = 1f;
			}
			sprProgress.fillAmount = value;
			lightPos.x = basePosX + ((564f) * value);
			sprProgressLight.transform.localPosition = lightPos;
			
			
			int strNum = 0;
			if(value <= 0.9f)
			{
				strNum = 4;
			}
			else 
			{
				strNum = 5;
			}
			if(m_iLoadingTxtNum != strNum)
			{
				m_iLoadingTxtNum = strNum;

				labProgress.text = GetStringByKey("LoadingStr_" + m_iLoadingTxtNum);
			}
		}
	
		// The shop prefab is placed under the shop manager with zero offset and unit scale, and
		// its ShopInven component is handed to the manager.
		GameObject go = Instantiate(request.asset) as GameObject;
		go.transform.parent = ShopInvenMgr.Instance.transform;
		
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		ShopInvenMgr.Instance.shopInven = go.GetComponent<ShopInven>();
		
		
		sprProgress.fillAmount = 1f;
		
		yield return new WaitForEndOfFrame();
		progressBar.SetActive(false);
		
		// On first launch, stores the flag and starts the social connection; later launches mark
		// that connection as finished without connecting.
		int firstStart = EncryptedPlayerPrefs.GetInt("FIRST_START",0); 
		if(firstStart == 0)
		{
			firstStart = 1;
			EncryptedPlayerPrefs.SetInt("FIRST_START",firstStart);
			MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = false;
			MonoSingleton<SocialMgr>.Instance.ConnectSocial();
		}
		else
		{
			MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = true;
		}
		FaceBookID_Login_NGUI.Instance.StartLogin();
	}
	#endregion

	/// <summary>
	/// In the editor the sign check is skipped and the version check runs directly; elsewhere a
	/// 2092 request is sent and OnCheckSign continues the chain.
	/// </summary>
	public void CheckSignData()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			CheckABVersion();
		}
		else
		{
			int gamever = RF2Facebook_Json.gamever;
            string device = "IOS";
            device = "AOS";
            Json_2092 json = new Json_2092();
			
			json.SetHeader (
				device,
				"-1",
                "-1",
				-1,
				gamever,
				0,
				0);
			
			strJson = LitJson.JsonMapper.ToJson (json);
			
			url_socket_number = "2092";
			url_port_number = "13000";
			
			StartCoroutine(SendJsonWait());
		}
	}
	
	private void OnCheckSign(string wwwdata)
	{
		Result_JsonBase js2003 = new Result_JsonBase();
		js2003 = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);
		
		// ret 1 moves on to the version check; any other value shows a short OK popup and the
		// chain stops here.
		if(js2003.ret == 1)
		{
			CheckABVersion();
		}
		else
		{
			PopupManager.Instance().ShowPopup (PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
		}
	}
	
	public void CheckABVersion()
	{
		int gamever = RF2Facebook_Json.gamever;
		string device = "IOS";
		device = Support.getHeaderDeviceName();
		
		Json_2081 json = new Json_2081();
		
		json.SetHeader (
			device,
			"-1",
			"-1",
			-1,
			gamever,
			0,
			0);
		
		
		// type is 1 on the Mac editor and iOS and 2 on Android; on other platforms it is not set
		// here.
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			json.type = 1;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			json.type = 1;
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			json.type = 2;
		}	
		
		strJson = LitJson.JsonMapper.ToJson (json);
		
		url_socket_number = "2081";
		url_port_number = "13000";
		
		StartCoroutine(SendJsonWait());
	}
	
	#region JSON
	/// <summary>
	/// Reads the socket number, port and body set by the caller. The socket number is both the URL
	/// path and the key GetResult_Json routes on, e.g. port 13000 and path /2081. strJson is
	/// replaced by its encrypted form, so each call needs a fresh body.
	/// </summary>
	IEnumerator SendJsonWait()
	{
		// Parse throws if url_socket_number is not numeric, before any request is sent.
		int m_iSocketNum = System.Int32.Parse (url_socket_number);
		string url = "http://" + GlobalData.Str_Server_Ip + ":" + url_port_number + "/"+ url_socket_number;
		
		// AES256 WWW 연결 변경
		strJson = AESEncrypt256(strJson, key);
		
		// To POST Json string to server.
        // 딕셔너리 생성
        Dictionary<string, string> header = new Dictionary<string, string>();
        // 요청 타입 지정
        header.Add("Content-Type" , "text/plain");
        // Json 사이즈를 넣어줌.
        header.Add("Content-Length", strJson.Length.ToString());

        WWW www = null;
        
		www = new WWW (url, Encoding.UTF8.GetBytes (strJson), header);

        // 여기서 리턴 값을 받기 위해 잠시 코루틴을 정지
        yield return www;

		if (www.error == null)
		{
			// Decryption or parse failures fall into the catch and show the error popup, the same
			// as a network error.
			try
			{
				string wwwData = Decrypt256(www.text,key);
				GetResult_Json (m_iSocketNum, wwwData);
			}
			catch (System.Exception e)
			{
				Debug.LogError ("FJON_ERROR_parse : " + m_iSocketNum + " : " + e.Message);
				ShowPopup(2);
			}
		}
		else 
		{
			Debug.LogError ("FJON_ERROR_www.error : " + m_iSocketNum + " : " + www.error);
			ShowPopup(2);
		}
        // WWW 클래스 메모리 해제.
        www.Dispose();
        www = null;
	}
	
	
	/// <summary>
	/// For 2081, ret 0 shows the error popup and ret 1 continues to EndCheckABVer; other ret values
	/// and socket numbers do nothing.
	/// </summary>
	public void GetResult_Json(int m_iSocketKind , string wwwData)
	{
		if(m_iSocketKind == 2081)
		{
			ABInfo = JsonFx.Json.JsonReader.Deserialize<Result_2081>(wwwData);
			if(ABInfo.ret == 0)
			{
				ShowPopup(2);
			}
			else if(ABInfo.ret == 1)
			{
				EndCheckABVer();
			}
		}
		else if (m_iSocketKind == 2092)
		{
			OnCheckSign(wwwData);
		}	
	}

	/// <summary>
	/// AES in CBC mode with PKCS7 padding. The key is the UTF-8 bytes of the key string, so it must
	/// be 32 bytes for a 256-bit key, and the result is the Base64 of the ciphertext.
	/// </summary>
	private string AESEncrypt256(string data_Input, string key)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		//AES 256
		RijndaelCipher.KeySize = 256;
		// 128 bit/8 = 16byte
		RijndaelCipher.BlockSize = 128;

		RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.Padding = PaddingMode.PKCS7;

		RijndaelCipher.Key = Encoding.UTF8.GetBytes (key);
		RijndaelCipher.IV = new byte[16];

		var encryptTransform = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key , RijndaelCipher.IV);
		byte[] encryptedBytes = null;

		// MemoryStream로 CryptoStream 만들기.
		using(var TargetMemoryStream = new MemoryStream()){
			
			// Disposing the CryptoStream writes the final padded block, so ToArray is read only
			// after this using block closes.
			using(var cryptoStream = new CryptoStream(TargetMemoryStream , encryptTransform ,CryptoStreamMode.Write)){
				// utf8기준 문자열 byte 배열로 바꾸기.
				byte[] targetBytes = Encoding.UTF8.GetBytes(data_Input);
				// cryptoStream에 data write
				cryptoStream.Write(targetBytes , 0 , targetBytes.Length);
			}
			
			// memoryStream에서 반환하기 cryptoStream 인코딩된거       
			encryptedBytes = TargetMemoryStream.ToArray();
		}

		// Base64에서 인덱스롤 반환해서 String으로 만들어 뱉어냄. 문자열의 길이가 4배수
		string encryptEDtxt = System.Convert.ToBase64String(encryptedBytes);

		return encryptEDtxt;
    }
	
	/// <summary>
	/// Reverses AESEncrypt256 with the same settings: decodes Base64, decrypts and reads UTF-8. Bad
	/// Base64 or bad padding throws, and SendJsonWait catches it.
	/// </summary>
	private string Decrypt256(string data_Input, string key){
		
        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        // AES256
        RijndaelCipher.KeySize = 256;

        RijndaelCipher.BlockSize = 128;
        RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.Padding = PaddingMode.PKCS7;
        // Utf8형식으로 암호화/복호화키를 변환해서 사용하기때문에 바이트배열을 넣어줍니다.
        RijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
        RijndaelCipher.IV = new byte[16];

        // Without arguments, CreateDecryptor uses the Key and IV set above.
        var encryptTransform = RijndaelCipher.CreateDecryptor();
        
		byte[] encryptedBytes = null;

		// MemoryStream의 CryptoStream 만들기.
		using(var TargetMemoryStream = new MemoryStream())
        {

            using (var cryptoStream = new CryptoStream(TargetMemoryStream, encryptTransform, CryptoStreamMode.Write))
            {
                // 받은 문자를 Base64로 변환
                byte[] targetBytes = System.Convert.FromBase64String(data_Input);
                // cryptoStream에 data write
                cryptoStream.Write(targetBytes, 0, targetBytes.Length);
            }

            // memoryStream에서 반환하기 cryptoStream 디코딩된거       
            encryptedBytes = TargetMemoryStream.ToArray();
        }

        // 받은 바이트배열 string으로 변환 Utf8로 설정된 것으로 사용에 유의
        string encryptEDtxt = Encoding.UTF8.GetString(encryptedBytes);

        return encryptEDtxt;
    }
	
	#endregion
	
	/// <summary>
	/// A saved choice wins. Only when none is saved is the system language mapped, first to a
	/// two-letter code and then to one of ten app languages; unsupported codes fall back to English
	/// (1).
	/// </summary>
	void GetLanguage()
	{
		string lang = Application.systemLanguage.ToString();
		
		string temp = string.Empty;
		int iAppLanguage = EncryptedPlayerPrefs.GetInt ("APPLanguage", -1);
		if (iAppLanguage == -1)
		{
			switch (lang)
			{
				case "Afrikaans":
					temp = "AF";
					break;
					
				case "Arabic":
					temp = "AR";
					break;
					
				case "Basque":
					temp = "EU";
					break;
					
				case "Belarusian":
					temp = "BY";
					break;
					
				case "Bulgarian":
					temp = "BG";
					break;
					
				case "Catalan":
					temp = "CA";
					break;
					
				case "ChineseTraditional":
					temp = "CT";
					break;
					
				case "ChineseSimplified":
					temp = "CS";
					break;
					
				// Plain Chinese is treated as traditional.
				case "Chinese":
					lang = "ChineseTraditional";
					temp = "CT";
					break;
					
				// Czech maps to EN rather than to its own code.
				case "Czech":
					temp = "EN";
					break;
					
				case "Danish":
					temp = "DA";
					break;
					
				case "Dutch":
					temp = "NL";
					break;
					
				case "English":
					temp = "EN";
					break;
					
				case "Estonian":
					temp = "ET";
					break;
					
				case "Faroese":
					temp = "FO";
					break;
					
				case "Finnish":
					temp = "FI";
					break;
					
				case "French":
					temp = "FR";
					break;
					
				case "German":
					temp = "DE";
					break;
					
				case "Greek":
					temp = "EL";
					break;
					
				case "Hebrew":
					temp = "HE";
					break;
					
				case "Icelandic":
					temp = "IS";
					break;
					
				case "Indonesian":
					temp = "ID";
					break;
					
				case "Italian":
					temp = "IT";
					break;
					
				case "Japanese":
					temp = "JA";
					break;
					
				case "Korean":
					temp = "KO";
					break;
					
				case "Latvian":
					temp = "LV";
					break;
					
				case "Lithuanian":
					temp = "LT";
					break;
					
				case "Norwegian":
					temp = "NO";
					break;
					
				case "Polish":
					temp = "PL";
					break;
					
				case "Portuguese":
					temp = "PT";
					break;
					
				case "Romanian":
					temp = "RO";
					break;
					
				case "Russian":
					temp = "RU";
					break;
					
				case "SerboCroatian":
					temp = "SH";
					break;
					
				case "Slovak":
					temp = "SK";
					break;
					
				case "Slovenian":
					temp = "SL";
					break;
					
				case "Spanish":
					temp = "ES";
					break;
					
				case "Swedish":
					temp = "SV";
					break;
					
				case "Thai":
					temp = "TH";
					break;
					
				case "Turkish":
					temp = "TR";
					break;
					
				case "Ukrainian":
					temp = "UK";
					break;
					
				case "Vietnamese":
					temp = "VI";
					break;
					
				case "Unknown":
					temp = "Un";
					break;
					
				case "Hungarian":
					temp = "HU";
					break;
					
				default:
					temp = "EN";
					break;
			}
			
			// 코드 군내 동일 스위치 분리
			string appLang = string.Empty;
			// Only these ten codes get their own index. For example, Dutch gives NL, which falls
			// to the default and becomes 1.
			switch(temp)
			{
				case "KO":
					GlobalData.AppLanguage = 0;
					appLang = "0_kr";
					break;
					
				case "EN":
					GlobalData.AppLanguage = 1;
					appLang = "1_en";
					break;
					
				case "CS":
					GlobalData.AppLanguage = 2;
					appLang = "2_cs";
					break;
					
				case "CT":
					GlobalData.AppLanguage = 3;
					appLang = "3_ct";
					break;
					
				case "JA":
					GlobalData.AppLanguage = 4;
					appLang = "4_ja";
					break;
					
				case "DE":
					GlobalData.AppLanguage = 5;
					appLang = "5_de";
					break;
					
				case "FR":
					GlobalData.AppLanguage = 6;
					appLang = "6_fr";
					break;
					
				case "ES":
					GlobalData.AppLanguage = 7;
					appLang = "7_es";
					break;
					
				case "PT":
					GlobalData.AppLanguage = 8;
					appLang = "8_pt";
					break;
					
				case "RU":
					GlobalData.AppLanguage = 9;
					appLang = "9_ru";
					break;
					
				default:
					GlobalData.AppLanguage = 1;
					appLang = "1_en";
					break;
			}
			
			// Saved so later launches skip detection; AppBaseLanguage is set only on this
			// detection path.
			EncryptedPlayerPrefs.SetInt ("APPLanguage", GlobalData.AppLanguage);
			GlobalData.AppBaseLanguage = appLang;
		}
		else
		{
			GlobalData.AppLanguage = iAppLanguage;
		}
		
		// 언어 코드 외 국적코드
		GlobalData.AppContryCode = Support.GetContryCode();
		// Swaps the shared atlas for the selected language's atlas, indexed by app language.
		SetLocalizeChange(GlobalData.AppLanguage);
		
		// Loads the title strings for the chosen language, which every GetStringByKey call depends
		// on.
		dicTitleTxt = loadJsonData("Data/Title/");
	}

	public string GetStringByKey(string key)
	{
		// A missing key throws KeyNotFoundException, so every key used on this screen must exist
		// in every language's table.
		return dicTitleTxt [key].ToString ();
	}
	
	public Dictionary<string, object> loadJsonData(string path)
	{
		// langStrPath is indexed by app language, so it needs an entry for each index that can be
		// stored.
		TextAsset textFiles = Resources.Load(path + GlobalData.langStrPath[GlobalData.AppLanguage]) as TextAsset;
		return Facebook.MiniJSON.Json.Deserialize (textFiles.ToString ()) as Dictionary<string, object>;
	}

	public void SetLocalizeChange(int kind)
	{
		// kind must be a valid index into Localize_01_grp.
		Localize_01_UI.replacement = Localize_01_grp [kind];
	}
}
