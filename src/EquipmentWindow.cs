/*
 * Drives the equipment panel. It shows 3D previews of the equipped rod, line and lure, their
 * durability or quantity labels with red warnings, the active reel skin, the combined repair cost
 * and the player's coins. Start fills the titles, then ChangeData rebuilds each preview through
 * the three Create methods before refreshing every label, and SetPreView restores the arrow's
 * collapsed or open state. The Create methods compare the equipped item id with the m_iSelect
 * fields, so a preview is replaced only when the equipment changed. mCoinValue is computed in
 * ChangeData and spent by the repair button handler, so ChangeData has to run before that button
 * is used.
 */
#region

using System;
using UnityEngine;

#endregion

public class EquipmentWindow : MonoBehaviour
{
    // 낚시대, 낚시줄 프리팹 위치
    public Transform trf_Rod_Point;
    /// <summary>
    /// Like trf_Rod_Point, these points hold the current preview as their first child and the
    /// Create methods replace it. The rod and line points are expected to already have a child,
    /// while the lure point may be empty.
    /// </summary>
    public Transform trf_Line_Point;
    public Transform trf_Lure_Point;

    // 릴 그룹
    public GameObject[] reel_grp;

    // 낚시도구 내구도
    public UILabel Label_Rod;
    public UILabel Label_Line;
    public UILabel Label_Lure;
    public UILabel Label_Coin_Cost;
    public UILabel Label_Title_Equip;
    public UILabel Label_Title_Repair;
    public UILabel Label_My_Coin;

    /// <summary>
    /// Warning markers set by ChangeData. The rod and line markers show at 10% of maximum
    /// durability or lower; the lure marker shows when no lure is equipped or five or fewer remain.
    /// </summary>
    public GameObject red_rod;
    public GameObject red_line;
    public GameObject red_lure;

    /// <summary>
    /// Arrow that collapses or opens the preview. SetPreView and TweenEnd_Arrow move its
    /// BoxCollider centre between x = 26 and x = -26 to match the two states.
    /// </summary>
    public UIPlayTween BTN_arrow_Sprite;

    // 현재 고르고 있는 장비들 id
    int m_iSelectRod = -1;
    /// <summary>
    /// These ids start at -1, so the first comparison with a real item id fails and the first
    /// Create call always builds a preview.
    /// </summary>
    int m_iSelectLine = -1;
    int m_iSelectLure = -1;

    /// <summary>
    /// Last coin count written to Label_My_Coin; Update compares against it so the label is
    /// rewritten only when the value changes.
    /// </summary>
    int m_iMyCoin = 0;

    // 루어 위치
    Vector3[] vLurePos = new Vector3[]
    {
        new Vector3(-30.19688f, -16.00569f, -46.64729f), new Vector3(-24.65317f, -15.45129f, -46.64729f), new Vector3(-35.74057f, -22.65811f, -46.64729f), 
        new Vector3(-32.41435f, -13.78819f, -46.64729f), new Vector3(-34.07744f, -15.45128f, -46.64729f), new Vector3(-31.85997f, -14.34254f, -46.64729f),
        new Vector3(-31.85997f, -14.34254f, -46.64729f), new Vector3(-24.65315f, -11.57069f, -46.64729f), new Vector3(-32.9687f, -15.45129f, -46.64729f),
        new Vector3(-36.29492f, -18.77753f, -46.64729f), new Vector3(-34.07747f, -16.00566f, -46.64729f), new Vector3(-34.07747f, -16.00566f, -46.64729f),       
        new Vector3(-24.65317f, -10.46198f, -46.64729f), new Vector3(-31.85999f, -16.00569f, -46.64729f), new Vector3(-35.1862f, -18.22318f, -46.64729f),   
        new Vector3(-33.5231f, -13.2339f, -46.64729f), new Vector3(-33.5231f, -13.2339f, -46.64729f),    new Vector3(-31.30562f, -13.78827f, -46.64729f),   
        new Vector3(-34.07747f, -14.34265f, -46.64729f), new Vector3(-38.51244f, -22.6582f, -46.64729f), new Vector3(-26.31628f, -13.23392f, -46.64729f),    
        new Vector3(-32.96873f, -16.00578f, -46.64729f), new Vector3(-32.96873f, -16.00578f, -46.64729f), new Vector3(-32.96873f, -16.00578f, -46.64729f),   
        new Vector3(-36.29497f, -22.6582f, -46.64729f), new Vector3(-35.18625f, -15.4514f, -46.64729f), new Vector3(-25.2076f, -14.34267f, -46.64729f),
        new Vector3(-30.7513f, -15.45142f, -46.64729f), new Vector3(-32.41443f, -16.56017f, -46.64729f), new Vector3(-35.18628f, -18.77766f, -46.64729f),
        new Vector3(-37.40376f, -19.88641f, -46.64729f), new Vector3(-34.07756f, -17.11456f, -46.64729f), new Vector3(-31.30571f, -14.89711f, -46.64729f),
        new Vector3(-24.65326f, -13.23402f, -46.64729f), new Vector3(-31.86008f, -18.22334f, -46.64729f), new Vector3(-5.804688f, 8.94075f, -46.64729f),
        new Vector3(-25.20763f, -15.45151f, -46.64729f)
    };

    /// <summary>
    /// Total repair cost of the equipped rod and line, computed in ChangeData and charged by
    /// OnClickBTN_AllRepair.
    /// </summary>
    private int mCoinValue;

    // Use this for initialization
    void Start()
    {
        Label_Title_Equip.text = RF2UI_Control.instance().m_SourceTextData.Get_EquipTxt(0);
        Label_Title_Repair.text = RF2UI_Control.instance().m_SourceTextData.Get_EquipTxt(1);

        // ChangeData both builds the previews and fills every label, so the window is complete
        // before the arrow state is restored.
        ChangeData();
        
        SetPreView();        
    }

    void Update()
    {
        // Coins is cast to int, so only a change in the whole part refreshes the label.
        if (m_iMyCoin != (int) Player.Instance().Coins)
        {
            m_iMyCoin = (int) Player.Instance().Coins;
            
            Label_My_Coin.text = m_iMyCoin.ToString();
        }        
    }

    // 낚시대 프리팹 생성
    public void CreateRodPrf()
    {
        RodData _rodData = Player.Instance().GetEquippedRodData();

        // Rebuilds only when the equipped rod differs from the one last shown, so repeated
        // ChangeData calls keep the existing instance.
        if (m_iSelectRod != (int) _rodData.id)
        {
            // Precondition: trf_Rod_Point already has a child. Unity destroys it at the end of the
            // frame, so the old and new previews coexist until then.
            Destroy(trf_Rod_Point.GetChild(0).gameObject);

            m_iSelectRod = (int) _rodData.id;

            // The rod's abPrefabPath is resolved under the rod prefab folder of the asset bundle.
            GameObject _go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", _rodData.abPrefabPath);

            _go.AddComponent<TempAniFramePause>();
            // Parenting and then resetting the local pose puts the model exactly on the point,
            // whatever transform the prefab carried.
            _go.transform.parent = trf_Rod_Point;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localRotation = Quaternion.identity;
            _go.transform.localScale = Vector3.one;

            // Copies the point's layer to the whole hierarchy so the camera drawing the point also
            // draws every part of the model.
            SetLayerRecursively(_go, trf_Rod_Point.gameObject.layer);
        }
    }

    // 낚시줄 프리팹 생성
    public void CreateLinePrf()
    {
        LineData _lineData = Player.Instance().GetEquippedLineData();

        // Same rule as the rod: only a new line id triggers a rebuild, and trf_Line_Point must
        // already hold a child.
        if (m_iSelectLine != (int) _lineData.id)
        {
            Destroy(trf_Line_Point.GetChild(0).gameObject);

            m_iSelectLine = (int) _lineData.id;

            GameObject _go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", _lineData.abPrefabPath);

            _go.transform.parent = trf_Line_Point;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localRotation = Quaternion.identity;
            _go.transform.localScale = Vector3.one;

            SetLayerRecursively(_go, trf_Line_Point.gameObject.layer);
        }
    }

    // 루어 프리팹 생성
    public void CreateLurePrf()
    {
        // Three cases: no lure equipped (remove the preview), a different lure or an empty point
        // (rebuild), or the same lure still shown (realign only).
        LureData _lureData = Player.Instance().GetEquippedLureData();

        if (_lureData == null)
        {
            // m_iSelectLure keeps its old id here. The childCount == 0 test below is what makes
            // re-equipping that same lure rebuild it.
            if (trf_Lure_Point.childCount > 0)
            {
                Destroy(trf_Lure_Point.GetChild(0).gameObject);
            }
        }
        else if (m_iSelectLure != (int) _lureData.id || trf_Lure_Point.childCount == 0)
        {
            if (trf_Lure_Point.childCount > 0)
            {
                Destroy(trf_Lure_Point.GetChild(0).gameObject);
            }

            m_iSelectLure = (int) _lureData.id;

            GameObject _go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", _lureData.abPrefabPath);

            _go.transform.parent = trf_Lure_Point;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localRotation = Quaternion.identity;
            _go.transform.localScale = Vector3.one;

            SetLayerRecursively(_go, trf_Lure_Point.gameObject.layer);

            // Gravity is switched off at once because the Destroy calls below take effect only at
            // the end of the frame.
            _go.GetComponent<Rigidbody>().useGravity = false;
            Destroy(_go.GetComponent<Rigidbody>());
            Destroy(_go.GetComponent<CapsuleCollider>());

            // The number before the first underscore in the instance name picks this lure's
            // offset. A name starting "12_" uses vLurePos[12]; int.Parse throws if that part is
            // not an integer.
            string[] sName = _go.name.Split('_');

            int _iIndex = int.Parse(sName[0].ToString());

            // Moves the lure point itself, not the lure, using the 37-entry position table, so the
            // parsed index has to be between 0 and 36.
            trf_Lure_Point.localPosition = vLurePos[_iIndex];
        }
        else
        {
            if (_lureData != null)
            {
                // 정렬
                if (trf_Lure_Point.childCount > 0)
                {
                    // If the lure was moved off the point, its local pose is restored before the
                    // point offset is reapplied.
                    if (trf_Lure_Point.GetChild(0).localPosition != Vector3.zero)
                    {
                        trf_Lure_Point.GetChild(0).localPosition = Vector3.zero;
                        trf_Lure_Point.GetChild(0).localRotation = Quaternion.identity;
                        trf_Lure_Point.GetChild(0).localScale = Vector3.one;
                    }

                    // Recomputes the table offset from the existing child's name, the same way a
                    // fresh build does.
                    string[] sName = trf_Lure_Point.GetChild(0).name.Split('_');

                    int _iIndex = int.Parse(sName[0].ToString());

                    trf_Lure_Point.localPosition = vLurePos[_iIndex];
                }
            }
        }
    }

    /// <summary>
    /// Depth-first: sets the layer on obj, then recurses into each child transform.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
            return;

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
                continue;

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    // 장비 상태값 동기화 후 프리팹 생성
    public void ChangeData()
    {
        // Previews are rebuilt first; each Create call does nothing when its equipped id is
        // unchanged.
        CreateRodPrf();
        CreateLinePrf();
        CreateLurePrf();

        RodData rd = Player.Instance().GetEquippedRodData();
        LineData ld = Player.Instance().GetEquippedLineData();
        LureData lurd = Player.Instance().GetEquippedLureData();

        // 장비, 루어 내구도 표시
        Label_Rod.text = ((int) rd.CurDuration) + "/" + rd.CurMaxDuration;
        // Durability labels read "current/max", with the current value truncated to an int.
        Label_Line.text = ((int) ld.CurDuration) + "/" + ld.CurMaxDuration;

        // With no lure equipped, the quantity label is hidden and the warning is shown.
        if (lurd == null)
        {
            Label_Lure.gameObject.SetActive(false);
            
            red_lure.SetActive(true);
        }
        else
        {
            Label_Lure.gameObject.SetActive(true);
            
            int quantity = lurd.Quantity;

            Label_Lure.text = quantity.ToString();

            // Six or more lures clear the warning; five or fewer, including zero, show it.
            if (quantity > 5)
                red_lure.SetActive(false);
            else
                red_lure.SetActive(true);
        }

        // The warning threshold is 10% of the maximum, rounded up. A maximum of 95 gives 9.5,
        // rounded to 10, so a rod at 10 or less shows red_rod.
        int iDur = Mathf.CeilToInt((rd.CurMaxDuration*0.1f));

        if (rd.CurDuration <= iDur)
            red_rod.SetActive(true);
        else
            red_rod.SetActive(false);

        // The line uses the same rule; a maximum of 30 gives a threshold of 3.
        iDur = Mathf.CeilToInt((ld.CurMaxDuration*0.1f));

        if (ld.CurDuration <= iDur)
            red_line.SetActive(true);
        else
            red_line.SetActive(false);

        // 릴 스킨
        for (int i = 0; i < reel_grp.Length; i++)
        {
            // Only the reel group whose index equals reelSkinType stays active; a value outside
            // the array leaves all of them hidden.
            if (SettingData.Instance().reelSkinType != i)
                reel_grp[i].SetActive(false);
            else
                reel_grp[i].SetActive(true);
        }

        // Only the first element of each cost array is used: a rod cost of 120 and a line cost of
        // 30 give mCoinValue 150.
        int[] _iTemp0 = RF2UI_Control.instance().GetRodRepairCost(rd);
        int[] _iTemp1 = RF2UI_Control.instance().GetLineRepairCost(ld);

        mCoinValue = _iTemp0[0] + _iTemp1[0];
        Label_Coin_Cost.text = mCoinValue.ToString();

        // Syncing m_iMyCoin here keeps Update from rewriting the same value next frame.
        m_iMyCoin = (int) Player.Instance().Coins;
        Label_My_Coin.text = m_iMyCoin.ToString();
    }

    public void SetPreView()
    {
        // If the preview was left hidden, the arrow tween is played forward to reach that state
        // and the collider moves to +26. If it is shown, only the collider is placed at -26.
        if (Player.Instance().IsShowEquipMentPreView == false)
        {            
            BTN_arrow_Sprite.Play(true);

            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(26f, 0f,0f);
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().size = new Vector3(80f,170f,0f);            
        }
        else
        {
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(-26f, 0f, 0f);
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().size = new Vector3(80f, 170f, 0f);            
        }
    }

    // 장비창 토글버튼
    public void TweenEnd_Arrow(GameObject go)
    {
        // Runs when the arrow tween ends, and an exact z rotation of 0 counts as collapsed. The
        // state is saved on Player so the next SetPreView call restores it, and the collider
        // positions mirror SetPreView's.
        if (go.transform.localEulerAngles.z == 0)
        {
            Player.Instance().IsShowEquipMentPreView = false;

            go.GetComponent<BoxCollider>().center = new Vector3(26f, 0f, 0f);
            go.GetComponent<BoxCollider>().size = new Vector3(80f, 170f, 0f);
        }
        else
        {
            Player.Instance().IsShowEquipMentPreView = true;

            go.GetComponent<BoxCollider>().center = new Vector3(-26f, 0f, 0f);
            go.GetComponent<BoxCollider>().size = new Vector3(80f, 170f, 0f);
        }
    }

    // 콜백
    public void OnClickBTN_AllRepair(GameObject go)
    {
        // Dispatches on the clicked object's name, so renaming a button in the scene disconnects
        // it from this handler.
        switch (go.name)
        {
            case "220_2_0_orange_btn":
            case "220_2_0_blue_btn":

                // With a cost of 0, nothing is charged and popup 29 is shown.
                if (mCoinValue > 0)
                {
                    // Change_Coins_Check is passed the negative cost. When it returns false, popup
                    // 27 with yes/no buttons is shown and no repair is requested.
                    if (Player.Instance().Change_Coins_Check(-mCoinValue))
                    {
                        // 장비들 내구도 회복과 돈소모
                        RF2UI_Control.instance().popup_control.SetAllRepairValue_Coin((int) Player.Instance().GetEquippedRodData().id, (int) Player.Instance().GetEquippedLineData().id, mCoinValue);

                        // After the repair request, the repair popup is shown with id 99 and the
                        // amount charged.
                        RF2UI_Control.instance().popup_control.ShowRepairPopup(99, mCoinValue);
                    }
                    else
                    {
                        RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
                    }
                }
                else
                {
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;

            // Slot-to-tab mapping is not in order: slot 1 opens 0, slot 2 opens 2, slot 3 opens 1
            // and slot 4 opens 3.
            case "equip_slot_1": // 낚시대 상자
                {
                    ShopInvenMgr.Instance.ShowMyInven(0);
                    break;
                }

            case "equip_slot_2": // 루어 통
                {
                    ShopInvenMgr.Instance.ShowMyInven(2);
                    break;
                }

            case "equip_slot_3": // 낚시줄 통
                {
                    ShopInvenMgr.Instance.ShowMyInven(1);
                    break;
                }

            case "equip_slot_4": // 외형
                {
                    ShopInvenMgr.Instance.ShowMyInven(3);
                    break;
                }

            case "220_2_0_plus_btn": // RechargeCoin
                {
                    RF2UI_Control.instance().ShowRechargeCoin();
                    break;
                }
        }
    }
}
