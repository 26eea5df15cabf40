/*
 * Drives scene changes as a lazily found singleton. ChangeScene records the target and raises
 * bChanged. Update then waits for Resources.UnloadUnusedAssets before LoadScene starts an async
 * load for Title, or a coroutine for MapSelect and Battle. A loading-tip prefab covers every
 * change after the logo; Update removes it for Title, and the coroutines remove it otherwise.
 * Callers set selectMap and selectMode beforehand to choose which map scene is loaded and later
 * unloaded.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;

public class GameMain : MonoBehaviour
{
    private const string NICKNAME_NAME = "NICKNAME";
    private const string NON_SOCIALID = "-1";

    /// <summary>
    /// Login and Lobby are aliases of Title and MapSelect, so LoadScene handles them through those
    /// cases; Logo is 0, the default of curScene before any change.
    /// </summary>
    public enum SceneNum
    {
        Logo = 0,
        Title,
        MapSelect,
        Battle,
        Login = Title,
        Lobby = MapSelect
    }

    static GameMain inst = null;

    public GameObject loading;

    private SceneNum curScene;
    private bool bChanged;
    private int changeCount;

    private int selectMap;
    private int selectMode;

    private GameObject loadingObject;
    private AsyncOperation async;
    private AsyncOperation asyncRes;

    private bool bLoadingEnd = true;
    private bool bLoading;
    private bool bResUnload;
    private bool bEnterBucksShop = false;
    private float mLoadingTime = 0.0f;

    private bool m_bReleaseBattleScene = false;

    /// <summary>
    /// Finds the GameMain among loaded objects on the first call and caches it; OnDestroy clears
    /// the cache so a later call searches again.
    /// </summary>
    public static GameMain Instance()
    {
        if(inst == null) {
            inst = FindObjectOfType(typeof(GameMain)) as GameMain;
        }

        return inst;
    }

    public int SelectMap
    {
        get { return selectMap; }
        set { selectMap = value; }
    }

    public int SelectMode
    {
        get { return selectMode; }
        set { selectMode = value; }
    }

    public bool EnterBucksShop
    {
        get { return bEnterBucksShop; }
        set { bEnterBucksShop = value; }
    }

    public SceneNum CurrentScene
    {
        get { return curScene; }
    }

    public bool LoadingEnd
    {
        get { return bLoadingEnd; }
        set { bLoadingEnd = value; }
    }

    public bool Changed
    {
        get { return bChanged; }
    }

    /// <summary>
    /// Stored as Base64 of the UTF-8 text, e.g. "abc" is saved as "YWJj". An absent key yields the
    /// "-1" sentinel, and since Base64 output never contains '-', a saved nickname cannot collide
    /// with it.
    /// </summary>
    public string NICKNAME
    {
        get
        {
            if (PlayerPrefs.GetString(NICKNAME_NAME, NON_SOCIALID).Equals(NON_SOCIALID))
                return NON_SOCIALID;

            string sTemp = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(NICKNAME_NAME, NON_SOCIALID)));
            return sTemp;
        }
        set
        {
            string sTemp = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));
            PlayerPrefs.SetString(NICKNAME_NAME, sTemp);
        }
    }

    /// <summary>
    /// Opens with the logo scene added to the current one and TitleScene loaded through
    /// AssetBundleMgr; LoadingMapSelect unloads both on the first move to the lobby.
    /// </summary>
    void Awake()
    {
        SceneManager.LoadScene("logo", LoadSceneMode.Additive);
        AssetBundleMgr.LoadScene("TitleScene", true);
    }

    void Start() {
    }

    void OnDestroy()
    {
        inst = null;
    }

    /// <summary>
    /// The blocks run in reverse order of the pipeline, so each stage advances at most once per
    /// frame: bChanged starts the unload, a later frame sees it finish and calls LoadScene, and the
    /// tip is removed after that.
    /// </summary>
    void Update()
    {
        if (loadingObject == null)
        {
            bLoadingEnd = true;
        }

        if (bLoading)
        {
            mLoadingTime += Time.deltaTime;

            if (async != null && async.isDone)
            {
                // The timer runs from when the tip was shown and counts the unload too, so a 0.5 s
                // unload plus a 1 s load still keeps the tip up until 3.0 s.
                if (mLoadingTime >= 3.0f)
                {
                    Destroy(loadingObject);
                    loadingObject = null;
                    bLoading = false;
                    mLoadingTime = 0.0f;
                }
            }
        }

        if (bResUnload)
        {
            if (asyncRes.isDone) {
                // Clearing async stops the previous operation from ending the new wait; for
                // MapSelect and Battle it stays null, and the coroutines clear the tip instead.
                async = null;
                bLoading = true;
                bResUnload = false;

                LoadScene();
            }

            mLoadingTime += Time.deltaTime;
        }

        if (bChanged)
        {
            asyncRes = Resources.UnloadUnusedAssets();
            bResUnload = true;

            bChanged = false;

            mLoadingTime += Time.deltaTime;
        }
    }

    public void ShowLoadingTip()
    {
        loadingObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "LoadingTip_prf_NGUI2");
        loadingObject.name = "LoadingScreen";

        mLoadingTime = 0.0f;
    }

    /// <summary>
    /// Shows the tip only when leaving a scene past Logo, and marks a departure from Battle so that
    /// LoadingMapSelect unloads the battle scenes.
    /// </summary>
    public void ChangeScene(SceneNum nextScene)
    {
        m_bReleaseBattleScene = false;
        if (curScene == SceneNum.Battle)
        {
            RenderSettings.fog = false;

            m_bReleaseBattleScene = true;
        }

        if ((int)curScene > (int)SceneNum.Logo)
        {
            loadingObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "LoadingTip_prf_NGUI2");
            loadingObject.name = "LoadingScreen";

            RF2UI_Control.instance().init();
            
            mLoadingTime = 0.0f;
        }
        
        curScene = nextScene;
        bChanged = true;
        changeCount = 10;
    }

    void LoadScene()
    {
        bLoading = false;
        switch (curScene)
        {
            case SceneNum.Title:
                async = SceneManager.LoadSceneAsync("maintitle");
                bLoading = true;
                break;
            case SceneNum.MapSelect:
                StartCoroutine(LoadingMapSelect());
                break;
            case SceneNum.Battle:
                StartCoroutine(LoadingBattleMapScene());
                break;
        }
    }

    IEnumerator LoadingCheck()
    {
        while (!async.isDone)
        {
            yield return null;
        }

        Resources.UnloadUnusedAssets();

        GC.Collect();
    }

    /// <summary>
    /// Coming from Battle, unloads that map (e.g. selectMap 3 with selectMode 0 gives
    /// "Scene_Map3_0") plus SceneBattle, loads the lobby and holds the tip about 1.2 s longer;
    /// otherwise it unloads the startup logo and TitleScene.
    /// </summary>
    IEnumerator LoadingMapSelect()
    {
        yield return new WaitForEndOfFrame();
        if (m_bReleaseBattleScene)
        {
            if (selectMode == 0)
                SceneManager.UnloadScene("Scene_Map" + selectMap + "_0");
            else
                SceneManager.UnloadScene("Scene_Map" + selectMap + "_1");

            SceneManager.UnloadScene("SceneBattle");
        }
        float lTime = 0f;
        AssetBundleMgr.LoadSceneAsync("SceneMapSelect_New", true);
        while (!AssetBundleMgr.SceneLoadAsync.isDone)
        {
            yield return null;
        }

        if (!m_bReleaseBattleScene) // 전투 씬 로딩이 아니다.
        {
            SceneManager.UnloadScene("logo");
            SceneManager.UnloadScene("TitleScene");
        }
            
        Resources.UnloadUnusedAssets();
        GC.Collect();

        while (m_bReleaseBattleScene && lTime <= 1.2f)
        {
            lTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
                
        if (loadingObject != null)
        {
            Destroy(loadingObject);
            loadingObject = null;
        }
        bLoading = false;
        mLoadingTime = 0.0f;

        m_bReleaseBattleScene = false;
    }

    /// <summary>
    /// Loads the chosen map scene, then SceneBattle, starting each only after
    /// AssetBundleMgr.SceneLoadAsync reports the previous one done.
    /// </summary>
    IEnumerator LoadingBattleMapScene()
    {
        if (selectMode == 0)
            AssetBundleMgr.LoadSceneAsync("Scene_Map" + selectMap + "_0", true);
        else
            AssetBundleMgr.LoadSceneAsync("Scene_Map" + selectMap + "_1", true);

        while (!AssetBundleMgr.SceneLoadAsync.isDone)
        {
            yield return null;
        }

        AssetBundleMgr.LoadSceneAsync("SceneBattle", true);

        RenderSettings.fog = false;

        while (!AssetBundleMgr.SceneLoadAsync.isDone)
        {
            yield return null;
        }

        if (loadingObject != null)
        {
            Destroy(loadingObject);
            loadingObject = null;
        }
        bLoading = false;
        mLoadingTime = 0.0f;
    }
}
