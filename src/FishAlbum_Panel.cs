/*
 * Runs the fish album screen. Awake caches localised labels and publishes the panel through the
 * static Instance, which OnDestroy clears. InitFishAlbum binds the scroll list so each row is
 * filled from the fish table and the player's album quest for that fish, then selects the first
 * fish. SelectItem moves the row highlight, fills the detail pane and mission box, asks
 * RF2UI_Control for that fish's ranking, and replaces the displayed 3D model. SetFishRankInfo
 * reads the returned ranking list, GetReward refreshes the mission box and rows after a reward,
 * and CheckIsExistComplete reports whether any quest is ready to claim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FishAlbum_Panel : MonoBehaviour
{
    public UILabel labFishName;
    public UILabel labPageValue;
    public UILabel labMission;
    
    public UISprite btnReward;
    public GameObject[] goRewardIcons;
    public UILabel labRewardValue;


    public UILabel labBestTxt;
    public UILabel labGradeTxt;
    public UILabel labWeightTxt;
    public UILabel labWeightValue;
    public UILabel labHabitatTxt;
    public UILabel[] labHabitatValue;
    public UILabel labListTxt;
    
    public UISprite sprGrade;

    public GameObject goRareIcon;
    public GameObject goBigIcon;
    public GameObject FishPoint;
    private string strMission;

    private int m_iCurrentIndex;
    private int m_iCurrentFishID;
    
    private Transform trf_FishAlbum;
    public UIDraggablePanel2 mScrollView;

    public GameObject goRanking;
    public GameObject goMyRanking;

    public UILabel labRankingTxt;
    public UILabel labMyRanking;

    private string strMyRanking;
    private int m_iMyRanking;

    List<Result_6006.Result_6006_Data> rank_list;

    private static FishAlbum_Panel instance;
    public static FishAlbum_Panel Instance
    {
        get
        {
            return instance;
        }
    }

    [HideInInspector]
    public AlbumRankPopup rankingPopupScript;

    void Awake()
    {
        labBestTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(8);
        labGradeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(5);
        labWeightTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(6);
        labHabitatTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(10);
        labListTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(11);
        labRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(4);

        // Mission template: in SetMissionInfo, "##" becomes the catch count and "@@" the goal.
        strMission = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(12);
        // Any "@" in this text is replaced by SetFishRankInfo with the player's one-based rank.
        strMyRanking = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7) + " " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);

        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void InitFishAlbum()
    {
        int iDataCount = GlobalData.Instance().fishObjectList2.Length;

        Player mPlayer = Player.Instance();

        // -1 means nothing is selected yet. Rows bound during Init therefore get no highlight, and
        // the SelectItem(0) below is not skipped by its same-index check.
        m_iCurrentIndex = -1;

        int catchCount = 0;
        int goalCount = 0;
        // The callback runs for each list row as it is bound to a data index. It fills the row
        // with the fish at that index, that fish's quest counts, and this panel for click
        // handling.
        mScrollView.Init(iDataCount,
            (UIListItem item, int index) =>
            {
                var script = item.Target.GetComponent<AlbumItem>();
                RawFishData rFishData = GlobalData.Instance().GetFishDataFromIndex(index);


                AlbumQuestData albumQuestData = mPlayer.AlbumQuestInfo.getQuestDataFromID((int)rFishData.id);

                catchCount = albumQuestData.f_count;
                goalCount = albumQuestData.fGoal;
                
                script.ChangeInfo(index, rFishData, catchCount, goalCount,
                    transform.GetComponent<FishAlbum_Panel>(), m_iCurrentIndex);
            });

        SelectItem(0);
    }

    public void SetMissionInfo(int rewardId, int rewardValue, int catchCount, int missionCount)
    {
        // For example, catch 4 and goal 10 turn "##/@@" into "4/10".
        string showText = strMission.Replace("##", catchCount.ToString());
        showText = showText.Replace("@@", missionCount.ToString());
        labMission.text = showText;

        // The claim button is white and clickable only once the goal is met. defaultColor is set
        // as well, so the button's own colour handling returns to the same tint.
        if (catchCount >= missionCount)
        {
            btnReward.color = Color.white;
            btnReward.GetComponent<UIButtonColor>().defaultColor = Color.white;
            btnReward.GetComponent<Collider>().enabled = true;
        }
        else
        {
            btnReward.color = Color.gray;
            btnReward.GetComponent<UIButtonColor>().defaultColor = Color.gray;
            btnReward.GetComponent<Collider>().enabled = false;
        }

        // Only the icon at position rewardId is shown; a rewardId outside the array shows none.
        for (int i = 0; i < goRewardIcons.Length; i++)
        {
            if (i == rewardId)
            {
                goRewardIcons[i].SetActive(true);
            }
            else
            {
                goRewardIcons[i].SetActive(false);
            }
        }
        labRewardValue.text = rewardValue.ToString();
    }

    public void SelectItem(int index)
    {
        // Reselecting the current fish does nothing.
        if (m_iCurrentIndex == index)
        {
            return;
        }

        // Walks only the row objects that currently exist under the scroll view; each row decides
        // its own highlight.
        int fishCount = mScrollView.transform.childCount;
        for (int i = 0; i < fishCount; ++i)
        {
            mScrollView.transform.GetChild(i).GetComponent<AlbumItem>().SelectedItem(index);
        }
        goBigIcon.SetActive(false);
        goRareIcon.SetActive(false);

        m_iCurrentIndex = index;

        float maxSize = 0f;

        string FishAnimName = "FS_";
        // Best recorded size for this fish, used for the weight text, the grade and the rank
        // request.
        maxSize = Player.Instance().FishTanks.GetBesFishSize(m_iCurrentIndex);
        RawFishData rFishData = GlobalData.Instance().GetFishDataFromIndex(m_iCurrentIndex);
        
        m_iCurrentFishID = (int)rFishData.id;
        
        AlbumQuestData albumQuestData = Player.Instance().AlbumQuestInfo.getQuestDataFromID((int)rFishData.id);
        int catchCount = albumQuestData.f_count;
        int missionCount = albumQuestData.fGoal;

        string fName;
        int fGrade;
        // The grade icon is shown only after the fish has been caught at least once; the name is
        // shown in both cases.
        if (catchCount > 0)
        {
            fName = rFishData.Fishname;
            fGrade = GlobalData.Instance().GetGrade(maxSize, (float)rFishData.baseSize, (int)rFishData.level);
            sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(fGrade);
            sprGrade.gameObject.SetActive(true);            
        }
        else
        {
            fName = rFishData.Fishname;
            fGrade = -1;

            sprGrade.gameObject.SetActive(false);
        }
        // The ranking block stays hidden until SetFishRankInfo runs with the new list.
        goRanking.SetActive(false);
        RF2UI_Control.instance().SendFishAlbumRank((int)rFishData.id, maxSize);
        
        labFishName.text = fName;
        labWeightValue.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), maxSize);
        labPageValue.text = (m_iCurrentIndex + 1).ToString() + "/" + GlobalData.Instance().fishObjectList2.Length.ToString();

        // IDs 500–699 show con_rare and 700 and above show con_boss, e.g. 650 gives con_rare.
        // Lower IDs keep the icon hidden from the reset above.
        if (((int)rFishData.id) >= 500)
        {
            if (((int)rFishData.id) < 700)
            {
                goRareIcon.GetComponent<UISprite>().spriteName = "con_rare";
            }
            else
            {
                goRareIcon.GetComponent<UISprite>().spriteName = "con_boss";
            }
            goRareIcon.SetActive(true);
        }
        SetMissionInfo(albumQuestData.rewardId, albumQuestData.rewardValue,
            catchCount, missionCount);

        // Only the first two habitat entries are shown, so the returned array needs at least two.
        string[] fPlace = GlobalData.Instance().GetFishAppearPlaces((int)rFishData.id);
        labHabitatValue[0].text = fPlace[0];
        labHabitatValue[1].text = fPlace[1];
        
        // The previous model is destroyed before the new one is loaded; any exception from the
        // destroy is ignored.
        if(trf_FishAlbum!= null)
        {
            try
            {
                GameObject.Destroy(trf_FishAlbum.gameObject);
                trf_FishAlbum = null;
            }
            catch { }
        }
        // Pads the ID to three digits, e.g. ID 7 gives "FS_007".
        FishAnimName += rFishData.id.ToString("000");
        
        // The load path and the album position, rotation and scale come from the fish table entry
        // for this ID.
        RawFishData fd = GlobalData.Instance().GetFishLoadPathFromID((int)rFishData.id);
        trf_FishAlbum = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fd.prefabPath).transform;
        // Gravity is switched off on the model's first child so the model stays where it is
        // placed.
        trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;

        // Parented under FishPoint's first grandchild before the local transform values are
        // applied, so they are relative to that point.
        trf_FishAlbum.parent = FishPoint.transform.GetChild(0).GetChild(0);
        trf_FishAlbum.localPosition = fd.fishAlbumPosition;
        trf_FishAlbum.localEulerAngles = fd.fishAlbumRotation;
        trf_FishAlbum.localScale = fd.fishAlbumScale;
        trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
        trf_FishAlbum.gameObject.SetActive(true);

        // Uncaught fish are drawn as a silhouette; caught fish use their natural material.
        if (catchCount > 0)
        {
            trf_FishAlbum.gameObject.GetComponent<FishMaterial>().SetMatrialType(FishMaterial.MatrialType.Naturally);
        }
        else
        {
            trf_FishAlbum.gameObject.GetComponent<FishMaterial>().SetMatrialType(FishMaterial.MatrialType.Silhouette);
        }
        // The layer change is deferred to the end of the frame.
        StartCoroutine(ChangeLayer());
    }
    private IEnumerator ChangeLayer()
    {
        yield return new WaitForEndOfFrame();
        // Moves the whole model hierarchy to the Item layer.
        SetLayerRecursively(trf_FishAlbum.gameObject, LayerMask.NameToLayer("Item"));
    }
    /// <summary>
    /// Sets the layer on obj and then, depth first, on every descendant; null objects are skipped.
    /// </summary>
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// fID is the fish ID and rewardItemIndex the list index of the rewarded fish. The mission box
    /// is refreshed only if that fish is selected. Every row receives the new counts, but only the
    /// matching row applies them.
    /// </summary>
    public void GetReward(int fID, int rewardItemIndex)
    {
        AlbumQuestData albumQuestData = Player.Instance().AlbumQuestInfo.getQuestDataFromID(fID);
        int catchCount = albumQuestData.f_count;
        int missionCount = albumQuestData.fGoal;
        if (rewardItemIndex == m_iCurrentIndex)
        {
            SetMissionInfo(albumQuestData.rewardId, albumQuestData.rewardValue,
            catchCount, missionCount);
        }

        int fishCount = mScrollView.transform.childCount;
        for (int i = 0; i < fishCount; ++i)
        {
            mScrollView.transform.GetChild(i).GetComponent<AlbumItem>().GerReward(rewardItemIndex,
            catchCount, missionCount, m_iCurrentIndex);
        }
    }

    public void OnClickClose()
    {
        RF2UI_Control.instance().CheckBackKeyFishAlbum();
    }

    public void OnClickReward()
    {
        // Sends the current fish ID and list index for the album quest claim.
        RF2UI_Control.instance().facebook_json.SendDoneAlbumQuest(m_iCurrentFishID, m_iCurrentIndex);
    }

    public void OnClickRanking()
    {
        GameObject oPopup = null;

        // Each open loads a new popup instance under the popup root and resets its position and
        // scale; the popup destroys itself on OK.
        oPopup = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "AlbumRank");
        oPopup.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
        oPopup.transform.localPosition = Vector3.zero;
        oPopup.transform.localScale = Vector3.one;

        rankingPopupScript = oPopup.GetComponent<AlbumRankPopup>();

        // m_iMyRanking comes from the last SetFishRankInfo call, so it refers to the most recently
        // received list.
        rankingPopupScript.ShowRanking(m_iMyRanking);
    }

    public void SetFishRankInfo()
    {
        if (RF2UI_Control.instance().AlbumRankingList == null)
        {
            return;
        }

        var mynick = GameMain.Instance().NICKNAME;
        // The player's position is found by matching each entry's firstname to the nickname;
        // FindIndex gives -1 when there is no match.
        var rank = RF2UI_Control.instance().AlbumRankingList.FindIndex(x => x.firstname.Equals(mynick));
        
        m_iMyRanking = rank;

        StopAllCoroutines();

        goRanking.SetActive(true);
        // A negative rank hides the personal line. Otherwise "@" gets the one-based rank, e.g.
        // index 2 shows 3.
        if (m_iMyRanking >= 0)
        {
            goMyRanking.SetActive(true);
            labMyRanking.text = strMyRanking.Replace("@", (m_iMyRanking + 1).ToString());
        }
        else
        {
            goMyRanking.SetActive(false);
        }
    }

    public void CheckIsExistComplete()
    {
        int goalCount = 0;
        int catchCount = 0;
        Player player = Player.Instance();
        int questCount = player.AlbumQuestInfo.QuestList.Count;
        bool isExistComplete = false;
        // Stops at the first quest whose catch count meets its goal; an empty list leaves the flag
        // false.
        for (int i = 0; i < questCount; ++i)
        {
            goalCount = player.AlbumQuestInfo.QuestList[i].fGoal;
            catchCount = player.AlbumQuestInfo.QuestList[i].f_count;
            if (catchCount >= goalCount)
            {
                isExistComplete = true;
                break;
            }
        }
        // The flag drives the album quest notification dot.
        RF2UI_Control.instance().facebook_json.mFriendEvent.SetAlbumQuestDot(isExistComplete);
    }
}
