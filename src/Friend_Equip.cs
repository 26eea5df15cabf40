/*
 * Shows another player's equipped gear in a popup. ShowUserEquip hides the popup, stores the
 * nickname on Player.Instance().EquipCheckNickName and sends request 7304; OnReceiveUserEquip
 * parses the reply into Result_7304. On success, ChangeData builds the rod, line and lure previews
 * as children of their anchor transforms, selects one reel object, fills the labels, and shows the
 * popup last. OnClickClose destroys the built children and hides everything, and checkBackKey and
 * OnClickAqua both go through it.
 */
using UnityEngine;
using JsonFx.Json;

//장착정보 
public class Json_7304 : UnityJsonDataHeader
{
    public string nickName { get; set; }
}

[System.Serializable]
public class Result_7304 : Result_JsonBase
{
    /// <summary>
    /// The rod, line and lure IDs are looked up in the local inventory tables by the Create
    /// methods. reelID selects a reel object, and the level fields are only shown as text.
    /// </summary>
    public class Result_7304_Data
    {
        public int userLv;
        public int rodID;
        public int rodLv;
        public int lineID;
        public int lineLv;
        public int lureID;
        public int reelID;
    }

    public Result_7304_Data data;
}

public class Friend_Equip : MonoBehaviour 
{
    public GameObject goPopup;
    public Transform trf_Rod_Point;
    public Transform trf_Line_Point;
    public Transform trf_Lure_Point;
    public GameObject[] reel_grp;

    public UILabel Label_UserNickName;
    public UILabel Label_RodName;
    public UILabel Label_LineName;
    public UILabel Label_LureName;
    public UILabel Label_ReelName;

    public UISprite sprRodGrade;
    public UISprite sprLineGrade;
    public UISprite sprLureGrade;

    /// <summary>
    /// Replaced on each reply and read by every Create method, so those methods must run only after
    /// a successful parse.
    /// </summary>
    private Result_7304 userEquipData;

    private int m_iSelectRod = -1;
    private int m_iSelectLine = -1;
    private int m_iSelectLure = -1;


    //------더보기 화면에서 장비 강화 이전에 정착시키기 위해 상수로 표시..
    private Vector3[] vLurePos = new Vector3[]
    { 
        new Vector3(-30.19688f,-16.00569f,-46.64729f),new Vector3(-24.65317f,-15.45129f,-46.64729f),new Vector3(-35.74057f,-22.65811f,-46.64729f),new Vector3(-32.41435f,-13.78819f,-46.64729f),
        new Vector3(-34.07744f,-15.45128f,-46.64729f),new Vector3(-31.85997f,-14.34254f,-46.64729f),new Vector3(-31.85997f,-14.34254f,-46.64729f),new Vector3(-24.65315f,-11.57069f,-46.64729f),
        new Vector3(-32.96870f,-15.45129f,-46.64729f),new Vector3(-36.29492f,-18.77753f,-46.64729f),new Vector3(-34.07747f,-16.00566f,-46.64729f),new Vector3(-34.07747f,-16.00566f,-46.64729f),
        new Vector3(-24.65317f,-10.46198f,-46.64729f),new Vector3(-31.85999f,-16.00569f,-46.64729f),new Vector3(-35.18620f,-18.22318f,-46.64729f),new Vector3(-33.52310f,-13.23390f,-46.64729f),
        new Vector3(-33.52310f,-13.23390f,-46.64729f),new Vector3(-31.30562f,-13.78827f,-46.64729f),new Vector3(-34.07747f,-14.34265f,-46.64729f),new Vector3(-38.51244f,-22.65820f,-46.64729f),
        new Vector3(-26.31628f,-13.23392f,-46.64729f),new Vector3(-32.96873f,-16.00578f,-46.64729f),new Vector3(-32.96873f,-16.00578f,-46.64729f),new Vector3(-32.96873f,-16.00578f,-46.64729f),
        new Vector3(-36.29497f,-22.65820f,-46.64729f),new Vector3(-35.18625f,-15.45140f,-46.64729f),new Vector3(-25.20760f,-14.34267f,-46.64729f),new Vector3(-30.75130f,-15.45142f,-46.64729f),
        new Vector3(-32.41443f,-16.56017f,-46.64729f),new Vector3(-35.18628f,-18.77766f,-46.64729f),new Vector3(-37.40376f,-19.88641f,-46.64729f),new Vector3(-34.07756f,-17.11456f,-46.64729f),
        new Vector3(-31.30571f,-14.89711f,-46.64729f),new Vector3(-24.65326f,-13.23402f,-46.64729f),new Vector3(-31.86008f,-18.22334f,-46.64729f),new Vector3(-5.804688f,8.94075f,-46.64729f),
        new Vector3(-25.20763f,-15.45151f,-46.64729f)
    };


    /// <summary>
    /// Hides the popup first, so gear from a previous player is not shown while the request is
    /// pending. The object itself turns on immediately.
    /// </summary>
    public void ShowUserEquip(string nickName)
    {
        goPopup.SetActive(false);

        //nickName
        Player.Instance().EquipCheckNickName = nickName;

        RF2UI_Control.instance().facebook_json.SetJsonData(7304, true, OnReceiveUserEquip);
        gameObject.SetActive(true);
    }

    void OnReceiveUserEquip(string wwwdata)
    {
        if (userEquipData != null)
        {
            userEquipData = null;
        }

        userEquipData = JsonFx.Json.JsonReader.Deserialize<Result_7304>(wwwdata);
        if (userEquipData.ret == 1)
        {
            ChangeData();
        }
        else
        {
            // On a failed reply this object is closed.
            OnClickClose();
        }
    }

    /// <summary>
    /// Every Create method reads userEquipData. goPopup is activated last so the popup appears with
    /// all parts built.
    /// </summary>
    public void ChangeData()
    {
        CreateRodPrf();
        CreateLinePrf();

        CreateLurePrf();
        CreateReelPrf();

        Label_UserNickName.text = "[92EE41FF]" + Player.Instance().EquipCheckNickName + "[-]" + "  LV " + userEquipData.data.userLv; 
        goPopup.SetActive(true);
    }

    /// <summary>
    /// DestroyChildren removes the previous rod before the new prefab is loaded from the asset
    /// bundle. The prefab is reset to the anchor's origin, identity rotation and unit scale, then
    /// moved to the anchor's layer so it renders with it.
    /// </summary>
    public void CreateRodPrf()
    {
        RodData currRodData = Player.Instance().Inventory.GetRodDataFromID(userEquipData.data.rodID); 

        NGUITools.DestroyChildren(trf_Rod_Point);
        GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", currRodData.abPrefabPath);
        go.AddComponent<TempAniFramePause>();
        go.transform.parent = trf_Rod_Point;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        NGUITools.SetLayer(go, trf_Rod_Point.gameObject.layer);

        // The bracketed hex and [-] are NGUI color markup around the level text.
        Label_RodName.text = currRodData.RodName_lang + "  [FFF180FF]LV" + userEquipData.data.rodLv + "[-]";

        sprRodGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(currRodData.RodGrade);
    }

    public void CreateLinePrf()
    {
        LineData currLineData = Player.Instance().Inventory.GetLineDataFromID(userEquipData.data.lineID); 

        NGUITools.DestroyChildren(trf_Line_Point);
        GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", currLineData.abPrefabPath);
        go.transform.parent = trf_Line_Point;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        NGUITools.SetLayer(go, trf_Line_Point.gameObject.layer);

        Label_LineName.text = currLineData.LineName_lang + "  [FFF180FF]LV" + userEquipData.data.lineLv + "[-]";

        sprLineGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(currLineData.LineGrade);
    }

    public void CreateLurePrf()
    {
        LureData currLureData = Player.Instance().Inventory.GetLureDataFromID(userEquipData.data.lureID); 

        NGUITools.DestroyChildren(trf_Lure_Point);
        GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", currLureData.abPrefabPath);
        go.transform.parent = trf_Lure_Point;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        NGUITools.SetLayer(go, trf_Lure_Point.gameObject.layer);
        //=========================================
        go.GetComponent<Rigidbody>().useGravity = false;
        Destroy(go.GetComponent<Rigidbody>());
        Destroy(go.GetComponent<CapsuleCollider>());
        // The index comes from the text before the first underscore in the created object's name;
        // for example, a name starting with 12_ moves the anchor to vLurePos[12]. The table has 37
        // entries, so a prefix that is not numeric or is above 36 throws. The anchor moves, not
        // the lure.
        string[] selLure = go.name.Split('_');
        int lurePosIndex = int.Parse(selLure[0].ToString());
        trf_Lure_Point.localPosition = vLurePos[lurePosIndex];
        //=========================================

        Label_LureName.text = currLureData.LureName_lang;
        sprLureGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(currLureData.LureGrade);
    }

    public void CreateReelPrf()
    {
        // Example: reelID 803 gives instID 3, so only reel_grp[3] is active. An instID outside the
        // array leaves every reel hidden.
        int instID = userEquipData.data.reelID - 800; 

        for(int n = 0; n < reel_grp.Length; n++)
        {
            reel_grp[n].SetActive(instID == n);
        }

        Label_ReelName.text = RF2UI_Control.instance().m_UI_SystemFont.getReelName( userEquipData.data.reelID  );
        
    }

    /// <summary>
    /// Destroys the built previews so the next opening starts empty, then hides the popup and this
    /// object.
    /// </summary>
    public void OnClickClose()
    {
        NGUITools.DestroyChildren(trf_Rod_Point);
        NGUITools.DestroyChildren(trf_Line_Point);
        NGUITools.DestroyChildren(trf_Lure_Point);

        goPopup.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reports the back key as handled whenever this object is active. It closes only when goPopup
    /// is showing, so during a pending request the key is consumed and the view stays open.
    /// </summary>
    public bool checkBackKey()
    {
        if (gameObject.activeSelf == true)
        {
            if (goPopup.activeSelf == true)
            {
                OnClickClose();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Closes first, then opens the aquarium by the stored nickname, which OnClickClose leaves set.
    /// </summary>
    public void OnClickAqua()
    {
        OnClickClose();
        AquariumUI.Instance.OpenUserAquarium(Player.Instance().EquipCheckNickName);
    }
}
