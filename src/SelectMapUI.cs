/*
 * Scene-side part of map selection: SelectMapControl.StartUI calls StartUI, which parents the
 * panel, shows the map select and destroys the objects tagged TitleTag, MapCamera and CheckFBID;
 * EndUI destroys the panel and the TagMapSelect object and unloads the map-select scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SelectMapUI : MonoBehaviour, TouchObject 
{
    public SelectMapControl selectMapControl;
    public SelectMapPanel selectmapPanel;
    
    public AudioClip[] mapSnd;
    
    
    #region only Data Processing
	void Awake()
	{
	}
	
	void Start() 
	{
	}

    void Update()
    {
        // Keeps the control's music volume in step with the setting every frame.
        selectMapControl.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
    }
    #endregion


    public void StartUI()
    {
        selectmapPanel.SetParent();
        RF2UI_Control.instance().ShowSelectMap();

        NGUITools.Destroy(GameObject.FindGameObjectWithTag("TitleTag"));
        NGUITools.Destroy(GameObject.FindGameObjectWithTag("MapCamera"));
        NGUITools.Destroy(GameObject.FindGameObjectWithTag("CheckFBID"));
    }


    public void EndUI()
    {
        if (selectmapPanel.gameObject != null)
        {
            Destroy(selectmapPanel.gameObject);
        }

        GameObject goTag = GameObject.FindWithTag("TagMapSelect");
        if (goTag != null)
        {
            Destroy(goTag);
        }

        SceneManager.UnloadScene("SceneMapSelect_New");
    }


    public void ExModeButtonEnable(bool bEnable)
    {
        
    }

    /// <summary>
    /// Any playing clip is stopped first; with bPlay false nothing new plays, otherwise
    /// mapSnd[index] plays at the music volume.
    /// </summary>
    public void MapSoundPlay(bool bPlay, int index)
    {
        if (GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();
    
        if (!bPlay)
            return ;

        GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;

        GetComponent<AudioSource>().clip = mapSnd[index];
        GetComponent<AudioSource>().Play();
    }

    #region TouchEvent
    public void TouchEnabled(bool bEnable)
    {
    }
    public void TouchBegin(Touch touch)
    {
    }
    public void TouchMoved(Touch touch)
    {
    }
    public void TouchEnded(Touch touch)
    {
    }
    #endregion

    public void SelectMapUI_BackBTN()
    {
        // The scene is torn down before the title scene is requested.
        EndUI();
        GameMain.Instance().ChangeScene(GameMain.SceneNum.Title);
    }
}
