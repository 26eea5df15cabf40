/*
 * Plays the startup logo fade, then waits for setup and a permission answer before opening the
 * title scene by build index. FadeInOut runs the whole sequence as one coroutine. Its wait loop is
 * gated by m_bIsInitFB and isPlayMoveMelvavik, which OnInitComplete and OnApplicationPause can
 * change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class csLogoPlayer : MonoBehaviour {
    private bool isPlayMoveMelvavik = false;
    private bool m_bIsInitFB = false;


    public UISprite m_SpriteLogo;       //	logo sprite
    public UISprite m_SprFadeOut;       //	fade out sprite

    private bool   m_bIsUseOBB   = false;

    private string expPath;
    private string logtxt;
    private bool downloadStarted;


    void Start()
    {
        EncryptedPlayerPrefs.SetInt("FIRST_START", 0);

        StartCoroutine(FadeInOut());
    }

    void CallFBInit() {
        Support.InitFacebook(OnInitComplete);
    }

    void OnInitComplete() {
        Support.IsLoginFB = Facebook.Unity.FB.IsLoggedIn;
        m_bIsInitFB = Facebook.Unity.FB.IsInitialized;
    }

    /// <summary>
    /// The fixed waits total 2.4 s: 0.2 s, a 0.5 s logo fade-in held to 1.2 s, a 0.4 s fade-out,
    /// then the cover sprite fades to opaque. A permission state of 0 means no answer yet, so it is
    /// polled each frame.
    /// </summary>
    IEnumerator FadeInOut()
    {
        int permissionState = 0;
        Support.InitSupport();
        m_bIsInitFB = true;
        isPlayMoveMelvavik = false;

        yield return new WaitForSeconds(0.2f);

        TweenAlpha.Begin(m_SpriteLogo.gameObject, 0.5f, 1f);
        yield return new WaitForSeconds(1.2f);

        TweenAlpha.Begin(m_SpriteLogo.gameObject, 0.4f, 0f);
        yield return new WaitForSeconds(0.5f);

        TweenAlpha.Begin(m_SprFadeOut.gameObject, 0.4f, 1f);    //	fade out start
        yield return new WaitForSeconds(0.5f);

        do {
            yield return null;
        } while(!m_bIsInitFB || isPlayMoveMelvavik);

        MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Logo_Loading");
        
        Support.SetPermission();
        permissionState = Support.GetPermissionState();

        while(permissionState == 0) {
            permissionState = Support.GetPermissionState();
            yield return null;
        }

        nextScene();

    }

    /// <summary>
    /// Build index (int)SceneNum.Title is 1. The macOS editor path skips the second InitSupport
    /// call; elsewhere, nothing loads while m_bIsUseOBB is set.
    /// </summary>
    void nextScene()
    {               
        if(Application.platform == RuntimePlatform.OSXEditor) {
            SceneManager.LoadScene((int)GameMain.SceneNum.Title);
            return;
        }

        Support.InitSupport();

        if (!m_bIsUseOBB) {
            SceneManager.LoadScene((int)GameMain.SceneNum.Title);            
        }
    }
    
    /// <summary>
    /// Resuming on Android or iOS clears isPlayMoveMelvavik, which releases the wait loop in
    /// FadeInOut.
    /// </summary>
    void OnApplicationPause(bool bPause) {
        Debug.Log("csLogoPlayer Pause:" + bPause);

        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if(false == bPause) {
                if(isPlayMoveMelvavik) {
                    isPlayMoveMelvavik = false;
                }
            }
        }
    }
}
