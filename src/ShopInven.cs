/*
 * Runs the equipment inventory screen, which has four tabs: rod, line, lure and reel. Add*Item
 * builds one scroll-grid child per owned item, named "item_NN_id". Set*Item then renames and
 * places each child by its current inventory index, and records which slot matches the item chosen
 * in the shop. ChangeInvenTab shows a tab and picks a target slot, and WaitAndPrintKind springs
 * the scroll panel to it. ChangedScrollBarValue turns the panel's x position back into a selected
 * slot. The equip, repair, upgrade and sell handlers act on that selection, charge or credit
 * coins, and report to the server, with the sell flow sharing the Sell* fields and bWaitNet.
 */
using UnityEngine;
using System.Collections;

public class ShopInven : MonoBehaviour {
    //C_2.2(강화레벨제한)
    public const int MAX_LEVEL = 20;

    public UILabel[] labLocaliizeText;

    public UISprite[] sideMenuIcon;

    public GameObject[] goDisplay;

    public GameObject[] Inven_Scroll_Grid;

    public UIPanel[] Panel_Scroll_View;

    public GameObject VFX_rod_repair;
    public GameObject VFX_rod_upgrade;
    public GameObject VFX_line_repair;
    public GameObject VFX_line_upgrade;

    public GameObject goLockGrp;
    public GameObject goLockRank;
    public GameObject goLockGotcha;
    public GameObject goLockRankRodLine;

    public UILabel labUnlockLevel;
    public UILabel labUnlockLevel_RodLine;
    public UILabel labPossGetGotcha;
    public UILabel labGotchaPoint;

    public Camera Camera_Item;
    public Camera Camera_Front;

    private int m_iTapIndex;

    private int m_iRepairGear;
    private int m_iRepairCost;
    private int m_iRepairID;

    private int m_iUpgradeGear;
    private int m_iUpgradeCost;
    private int m_iUpgradeID;

    private int m_iEquippedIndex;
    private int m_iTargetIndex;

    private int m_iInitIndexRod;
    private int m_iInitIndexLine;
    private int m_iInitIndexLure;
    private int m_iInitIndexReel;

    private InvenRod invenRod;
    private InvenLine invenLine;
    private InvenLure invenLure;
    private InvenReel invenReel;

    public GameObject RedDotRod;
    public GameObject RedDotLine;

    private int nextTapIndex;

    /// <summary>
    /// Cached on the first lookup. FindObjectOfType returns only active objects, so this stays null
    /// until a ShopInven is active when Instance is first read.
    /// </summary>
    private static ShopInven sInstance = null;
    public static ShopInven Instance {
        get {
            if (sInstance == null) {
                sInstance = FindObjectOfType(typeof(ShopInven)) as ShopInven;
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Setting -1 marks "no tab shown", so the first ChangeInvenTab call passes its same-tab early
    /// return for any kind from 0 to 3.
    /// </summary>
    private void Awake() {
        ChangeLang_Inven();
        m_iTapIndex = -1;
        SetRedDot();
    }

    /// <summary>
    /// Fills the six tab and title labels from the localized system font tables; labLocaliizeText
    /// must hold at least six entries.
    /// </summary>
    public void ChangeLang_Inven() {
        labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0);
        labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1);
        labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(2);
        labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(3);
        labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_9");
        labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);
    }

    /// <summary>
    /// Shows tab kind (0 rod, 1 line, 2 lure, 3 reel) and chooses the slot to scroll to. With
    /// isNewOpen, the rod, line and lure grids are re-laid out and the target is the item selected
    /// in the shop (m_iInitIndex*). Otherwise the target is the equipped item. Calling it again for
    /// the tab already shown does nothing.
    /// </summary>
    public void ChangeInvenTab(int kind, bool isNewOpen) {
        if (m_iTapIndex == kind) {
            return;
        }

        bool useEquip = true;
        if (isNewOpen) {
            SetRodItem();
            SetLineItem();
            SetLureItem();
            useEquip = false;
            isNewOpen = false;
        }

        // Leaving a tab clears the network-wait flag, so IsPossClose allows closing again.
        bWaitNet = false;

        // The loop covers only four tabs, so sideMenuIcon, goDisplay and Inven_Scroll_Grid need at
        // least four entries. The active tab's icon is dimmed to half alpha.
        for (int i = 0; i < 4; i++) {
            if (i == kind) {
                sideMenuIcon[i].alpha = 0.5f;
                goDisplay[i].SetActive(true);
            } else {
                sideMenuIcon[i].alpha = 1f;
                goDisplay[i].SetActive(false);
            }
            // Every grid is hidden here and only the chosen tab's grid is shown again below, after
            // its selection is reset.
            Inven_Scroll_Grid[i].SetActive(false);
        }
        m_iTapIndex = kind;
        if (m_iTapIndex == 0) {
            if (invenRod == null) {
                invenRod = goDisplay[0].transform.GetComponent<InvenRod>();
            }
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;
            if (useEquip) {
                m_iTargetIndex = m_iEquippedIndex;
            } else {
                m_iTargetIndex = m_iInitIndexRod;
            }
            // Selecting slot 0 first refreshes the panel; WaitAndPrintKind later moves to
            // m_iTargetIndex.
            invenRod.ChangeRodSelectItem(0, true);
            Inven_Scroll_Grid[0].SetActive(true);
        }
        else if (m_iTapIndex == 1) {
            if (invenLine == null) {
                invenLine = goDisplay[1].transform.GetComponent<InvenLine>();
            }
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;
            if (useEquip) {
                m_iTargetIndex = m_iEquippedIndex;
            } else {
                m_iTargetIndex = m_iInitIndexLine;
            }
            invenLine.ChangeLineSelectItem(0, true);
            Inven_Scroll_Grid[1].SetActive(true);
        }
        else if (m_iTapIndex == 2) {
            if (invenLure == null) {
                invenLure = goDisplay[2].transform.GetComponent<InvenLure>();
            }
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLureIndex;
            if (useEquip) {
                m_iTargetIndex = m_iEquippedIndex;
            }
            else {
                m_iTargetIndex = m_iInitIndexLure;
            }
            invenLure.ChangeLureSelectItem(0, true);
            Inven_Scroll_Grid[2].SetActive(true);
        }
        else if (m_iTapIndex == 3) {
            // The reel component is fetched and its grid repositioned only the first time. The
            // reel target is always the equipped reel, whether or not isNewOpen is set.
            if (invenReel == null) {
                invenReel = goDisplay[3].transform.GetComponent<InvenReel>();
                SetReelItem();
            }
            invenReel.ChangeReelSelectItem(0, true);
            Inven_Scroll_Grid[3].SetActive(true);
            m_iEquippedIndex = invenReel.getEquippedIndex();
            m_iTargetIndex = m_iEquippedIndex;
        }
        // The wait-time argument is passed through, but the coroutine waits by polling for a
        // SpringPanel instead.
        StartCoroutine(WaitAndPrintKind(0.2f, kind, false));
    }

    /// <summary>
    /// Re-selects the current slot of the visible tab with the refresh flag true, so detail labels
    /// reflect changed data (equip, repair, sell). It also recomputes the red dots.
    /// </summary>
    public void ReflashItemInfo() {
        if (m_iTapIndex == 0) {
            if (invenRod != null) {
                invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
            }
        }
        else if (m_iTapIndex == 1) {
            if (invenLine != null) {
                invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
            }
        }
        else if (m_iTapIndex == 2) {
            if (invenLure != null) {
                invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
            }
        }
        else if (m_iTapIndex == 3) {
            if (invenReel != null) {
                invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
            }
        }
        SetRedDot();
    }

    /// <summary>
    /// Maps the scroll panel's x position to a slot index: (x - half spacing) / spacing, truncated
    /// toward zero, then made positive. Rod and line use spacing 372; at x = -744, (-744-186)/372 =
    /// -2.5, which truncates to -2, giving slot 2. At x = -900, -2.92 gives slot 2; at x = -950,
    /// -3.05 gives slot 3. So for x at or below the half spacing, the nearest slot wins.
    /// </summary>
    public void ChangedScrollBarValue() {
        int index = 0;
        Vector3 panelPos = Panel_Scroll_View[m_iTapIndex].transform.localPosition;
        switch (m_iTapIndex) {
            case 0:
                index = (int)((panelPos.x - 186) / 372);
                if (index < 0) {
                    index *= (-1);
                }
                if (invenRod != null) {
                    invenRod.ChangeRodSelectItem(index, false);
                }
                break;
            case 1:
                index = (int)((panelPos.x - 186) / 372);
                if (index < 0) {
                    index *= (-1);
                }
                if (invenLine != null) {
                    invenLine.ChangeLineSelectItem(index, false);
                }
                break;
            case 2:
                // Lures and reels use 420 spacing (half 210) to match the x = 420 * index layout
                // in SetLureItem and the reel grid.
                index = (int)((panelPos.x - 210) / 420);
                if (index < 0) {
                    index *= (-1);
                }
                invenLure.ChangeLureSelectItem(index, false);
                break;
            case 3:
                index = (int)((panelPos.x - 210) / 420);
                if (index < 0) {
                    index *= (-1);
                }
                invenReel.ChangeReelSelectItem(index, false);
                break;
        }
    }

    /// <summary>
    /// Re-lays out the rod grid from current inventory order. Each child's name must be
    /// "prefix_NN_id"; the third part is parsed as the rod ID, so a name with fewer parts or a
    /// non-number there throws. For example, ID 1203 at inventory index 4 becomes "item_04_1203" at
    /// x = 1488.
    /// </summary>
    private void SetRodItem() {
        Inventory inventory = Player.Instance().Inventory;
        int childCount = Inven_Scroll_Grid[0].transform.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform item = Inven_Scroll_Grid[0].transform.GetChild(i);
            string[] str_Split = item.name.Split('_');

            int rodID = int.Parse(str_Split[2].ToString());
            int index = inventory.GetRodIndexFromID(rodID);
            // Zero-padding keeps two-digit names for indexes under 10; indexes of 100 or more get
            // three digits.
            if (index < 10) {
                item.name = str_Split[0] + "_0" + index.ToString() + "_" + str_Split[2];
            }
            else {
                item.name = str_Split[0] + "_" + index.ToString() + "_" + str_Split[2];
            }
            Vector3 pos = Vector3.zero;
            pos.x = 372 * index;
            item.localPosition = pos;

            // Records the slot of the rod chosen in the shop, which ChangeInvenTab scrolls to on a
            // new open. If no child matches, the previous value stays.
            if (rodID == ShopInvenMgr.Instance.selectShopRodID) {
                m_iInitIndexRod = index;
            }
        }
    }

    /// <summary>
    /// Creates one rod entry under grid 0, named "item_NN_id" so SetRodItem can parse it. It does
    /// not set the entry's position; SetRodItem or CompleteSell place it. The rod model goes under
    /// the entry's first child at 0.8 scale, on the entry's layer so the item camera renders it.
    /// </summary>
    public void AddRodItem(RodData rodData, int index) {
        GameObject tempGameobj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemRod");
        tempGameobj.transform.parent = Inven_Scroll_Grid[0].transform;
        tempGameobj.transform.localPosition = Vector3.zero;
        tempGameobj.transform.localScale = Vector3.one;

        tempGameobj.name = "item_";
        if (index < 10) {
            tempGameobj.name += "0" + index;
        }
        else {
            tempGameobj.name += index;
        }
        tempGameobj.name += "_" + rodData.id;

        Transform root = tempGameobj.transform.GetChild(0);

        GameObject icon = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
        // TempAniFramePause is attached to the rod model before it is parented under the entry.
        icon.AddComponent<TempAniFramePause>();
        icon.transform.parent = root;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one * 0.8f;
        icon.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(icon, tempGameobj.layer);
    }

    /// <summary>
    /// Same layout pass as SetRodItem for the line grid (grid 1), using line IDs and 372 spacing,
    /// and recording the shop-selected line in m_iInitIndexLine.
    /// </summary>
    private void SetLineItem() {
        Inventory inventory = Player.Instance().Inventory;
        int childCount = Inven_Scroll_Grid[1].transform.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform item = Inven_Scroll_Grid[1].transform.GetChild(i);
            string[] str_Split = item.name.Split('_');

            int lineID = int.Parse(str_Split[2].ToString());
            int index = inventory.GetLineIndexFromID(lineID);
            if (index < 10) {
                item.name = str_Split[0] + "_0" + index.ToString() + "_" + str_Split[2];
            }
            else {
                item.name = str_Split[0] + "_" + index.ToString() + "_" + str_Split[2];
            }
            Vector3 pos = Vector3.zero;
            pos.x = 372 * index;
            item.localPosition = pos;

            if (lineID == ShopInvenMgr.Instance.selectShopLineID) {
                m_iInitIndexLine = index;
            }
        }
    }

    /// <summary>
    /// Builds one line entry under grid 1, named "item_NN_id" like rod entries. The line model is
    /// loaded at full scale and its Animation component is removed.
    /// </summary>
    public void AddLineItem(LineData lineData, int index) {
        GameObject tempGameobj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLine");
        tempGameobj.transform.parent = Inven_Scroll_Grid[1].transform;
        tempGameobj.transform.localPosition = Vector3.zero;
        tempGameobj.transform.localScale = Vector3.one;

        tempGameobj.name = "item_";
        if (index < 10) {
            tempGameobj.name += "0" + index;
        }
        else {
            tempGameobj.name += index;
        }
        tempGameobj.name += "_" + lineData.id;

        Transform root = tempGameobj.transform.GetChild(0);

        GameObject icon = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
        icon.transform.parent = root;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one;

        icon.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(icon, tempGameobj.layer);

        Destroy(icon.GetComponent<Animation>());
    }

    /// <summary>
    /// Same layout pass for lures (grid 2), but with 420 spacing; the shop-selected lure sets
    /// m_iInitIndexLure.
    /// </summary>
    private void SetLureItem() {
        Inventory inventory = Player.Instance().Inventory;
        int childCount = Inven_Scroll_Grid[2].transform.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform item = Inven_Scroll_Grid[2].transform.GetChild(i);
            string[] str_Split = item.name.Split('_');

            int lureID = int.Parse(str_Split[2].ToString());
            int index = inventory.GetLureIndexFromID(lureID);
            if (index < 10) {
                item.name = str_Split[0] + "_0" + index.ToString() + "_" + str_Split[2];
            }
            else {
                item.name = str_Split[0] + "_" + index.ToString() + "_" + str_Split[2];
            }
            Vector3 pos = Vector3.zero;
            pos.x = 420 * index;
            item.localPosition = pos;

            if (lureID == ShopInvenMgr.Instance.selectShopLureID) {
                m_iInitIndexLure = index;
            }
        }
    }

    /// <summary>
    /// Builds one lure entry under grid 2. The entry's second child is destroyed, and the model
    /// root is shifted for a few specific lure IDs before the model is placed.
    /// </summary>
    public void AddLureItem(LureData lureData, int index) {
        int pID = 0;
        GameObject tempGameobj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLure");
        tempGameobj.transform.parent = Inven_Scroll_Grid[2].transform;
        tempGameobj.transform.localPosition = Vector3.zero;
        tempGameobj.transform.localScale = Vector3.one;

        tempGameobj.name = "item_";
        if (index < 10) {
            tempGameobj.name += "0" + index;
        }
        else {
            tempGameobj.name += index;
        }
        tempGameobj.name += "_" + lureData.id; ;

        Destroy(tempGameobj.transform.GetChild(1).gameObject);

        Transform root = tempGameobj.transform.GetChild(0);

        Vector3 rootPos = root.localPosition;
        pID = (int)(lureData.id);
        // Per-ID display offsets applied to the model root: +60 x for the first group, +40 x for
        // the second, and +150 x, +100 y for 335. All other IDs keep the prefab position.
        if (pID == 301 || pID == 307 || pID == 312 || pID == 320 || pID == 326) {
            rootPos.x += 60.0f;
            root.localPosition = rootPos;
        }
        else if (pID == 347 || pID == 348 || pID == 333 || pID == 336) {
            rootPos.x += 40.0f;
            root.localPosition = rootPos;
        }
        else if (pID == 335) {
            rootPos.x += 150.0f;
            rootPos.y += 100.0f;
            root.localPosition = rootPos;
        }


        GameObject icon = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);
        icon.transform.parent = root;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one;

        icon.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(icon, tempGameobj.layer);
        // The lure's Rigidbody and CapsuleCollider are removed so the display model stays static.
        // The code reads these components without a null check, so every lure prefab must have a
        // Rigidbody.
        icon.GetComponent<Rigidbody>().useGravity = false;
        Destroy(icon.GetComponent<Rigidbody>());
        Destroy(icon.GetComponent<CapsuleCollider>());
        // For IDs above 336, the code expects a VFX_LureParticle on the model and sets its
        // _isBattle flag to false.
        if (pID > 336) {
            VFX_LureParticle tempVFXLure = icon.GetComponent<VFX_LureParticle>();
            tempVFXLure._isBattle = false;
        }
    }

    private void SetReelItem() {
        // This repositions grid 3, the reel grid.
        Inven_Scroll_Grid[3].GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Builds one reel entry under grid 3. Unlike the other kinds, the name has no ID part and the
    /// model is instantiated from reel_pref_org[index], so index must be within that array. Reel
    /// layout relies on UIGrid.Reposition instead of parsing names.
    /// </summary>
    public void AddReelItem(int index) {
        GameObject tempGameobj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemReel");
        tempGameobj.transform.parent = Inven_Scroll_Grid[3].transform;
        tempGameobj.transform.localPosition = Vector3.zero;
        tempGameobj.transform.localScale = Vector3.one;

        tempGameobj.name = "item_";
        if (index < 10) {
            tempGameobj.name += "0" + index;
        }
        else {
            tempGameobj.name += index;
        }

        Transform root = tempGameobj.transform.GetChild(0);

        GameObject icon = Instantiate(RF2UI_Control.instance().reel_pref_org[index]) as GameObject;
        icon.transform.parent = root;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one;

        icon.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(icon, tempGameobj.layer);
    }

    /// <summary>
    /// Resets the tab to -1 so the next ChangeInvenTab is not skipped. It stops any running spring
    /// on each scroll panel by pressing the scroll view and disabling the SpringPanel, repeating
    /// while the spring is still enabled. It then hides all grids and deactivates the whole screen;
    /// only panel 0 has its scroll position reset.
    /// </summary>
    public void CloseShopInven() {
        m_iTapIndex = -1;
        for (int i = 0; i < Panel_Scroll_View.Length; i++) {
            while (Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>() != null && Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>().enabled) {
                Panel_Scroll_View[i].GetComponent<UIScrollView>().Press(true);
                Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>().enabled = false;
            }
        }
        
        for (int i = 0; i < Inven_Scroll_Grid.Length; i++) {
            Inven_Scroll_Grid[i].gameObject.SetActive(false);
        }

        Panel_Scroll_View[0].GetComponent<UIScrollView>().ResetPosition();

        gameObject.SetActive(false);
    }

    public void OnClickClose() {
        ShopInvenMgr.Instance.CloseAll();
    }

    /// <summary>
    /// Maps the four side-tab button names to tab indexes; any other name is ignored.
    /// </summary>
    public void OnClickSideTab(GameObject go) {
        switch (go.name) {
            case "185_0_Rod_deActive":
                ChangeInvenTab(0, false);
                break;
            case "185_1_Line_deActive":
                ChangeInvenTab(1, false);
                break;
            case "185_2_Lure_deActive":
                ChangeInvenTab(2, false);
                break;
            case "185_3_Reel_deActive":
                ChangeInvenTab(3, false);
                break;
        }
    }
    /// <summary>
    /// Polls each frame until the tab's scroll panel has a SpringPanel, then springs it to the
    /// target slot. A negative target, such as -1 after the last item is sold, is clamped to slot
    /// 0. Spacing follows m_iTapIndex, not kind: target 3 on the rod tab gives x = -1116, and on
    /// the lure tab x = -1260.
    /// </summary>
    IEnumerator WaitAndPrintKind(float waitTime, int kind, bool forceChangeInfo ) {
        while (Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>() == null) {
            yield return new WaitForEndOfFrame();
        }

        Vector3 targetPos = Panel_Scroll_View[kind].transform.localPosition;
        if (m_iTargetIndex < 0) {
            m_iTargetIndex = 0;
        }
        if ((m_iTapIndex == 0) || (m_iTapIndex == 1)) {
            targetPos.x = -372 * m_iTargetIndex;
        }
        else {
            targetPos.x = -420 * m_iTargetIndex;
        }
        Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().target = targetPos;
        Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().enabled = true;

        // Called right after the spring is enabled, so it reads the panel position before the
        // spring has moved it.
        ChangedScrollBarValue();

        HelpMgr.Instance().StartTalk(19);

        // Set by CompleteSell so the detail view is rebuilt after the grid changed.
        if (forceChangeInfo) {
            ReflashItemInfo();
        }
    }

    /// <summary>
    /// Price of the upgrade from level UpgradeLevel to the next level. Below the fifth step it is
    /// 10% of coins per step: coins 1000 at level 2 costs ceil(1000*3*0.1) = 300. From level 4 on,
    /// half of coins (integer division) is added: level 4 costs ceil(500 + 500) = 1000.
    /// </summary>
    public int GetUpgradePrice(int coins, int UpgradeLevel) {
        int upgradeLevel = UpgradeLevel + 1;
        int price = 0;
        if (upgradeLevel < 5) {
            price = Mathf.CeilToInt(coins * (UpgradeLevel + 1) * 0.1f);
        }
        else {
            price = Mathf.CeilToInt(((coins / 2) + (coins * (UpgradeLevel + 1) * 0.1f)));
        }

        return price;
    }

    /// <summary>
    /// Repair cost scales with missing durability, rounded up twice. The missing amount is first
    /// rounded up to a whole number, and the final price is rounded up too. With max price 500,
    /// maxD 100 and current 37.5, the missing 62.5 becomes 63, and 500*0.63 gives 315. A maxD of 0
    /// divides by zero.
    /// </summary>
    public int GetRepairPrice(float repairMaxPrice, float currentD, float maxD) {
        int price = 0;
        price = Mathf.CeilToInt(repairMaxPrice * (Mathf.CeilToInt(maxD - currentD) / maxD));
        return price;
    }

    /// <summary>
    /// Equips the selected rod in the inventory before reporting. Any exception from the report
    /// call is swallowed, so the local equip and the view refresh still run.
    /// </summary>
    public void OnclickEquipRod() {
        Player thePlayer = Player.Instance();
        Inventory inven = thePlayer.Inventory;

        int rodID = (int)(invenRod.getSelectRod()).id;
        inven.EquipRodByID(rodID);

        try {
            RF2UI_Control.instance().facebook_json.Equip_change((int)EN_INVEN_KIND.EIK_ROD, inven.GetRodDataFromID(rodID).longIndex);
        }
        catch {

        }

        invenRod.EquipRod();

        invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
    }

    public void OnclickEquipLine() {
        Player thePlayer = Player.Instance();
        Inventory inven = thePlayer.Inventory;

        int lineID = (int)(invenLine.getSelectLine()).id;
        inven.EquipLineByID(lineID);

        try {
            RF2UI_Control.instance().facebook_json.Equip_change((int)EN_INVEN_KIND.EIK_LINE, inven.GetLineDataFromID(lineID).longIndex);
        }
        catch {

        }

        invenLine.EquipLine();

        invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
    }

    public void OnclickEquipLure() {
        Player thePlayer = Player.Instance();
        Inventory inven = thePlayer.Inventory;

        int lureID = (int)(invenLure.getSelectLure()).id;
        inven.EquipLureByID(lureID);

        try {
            RF2UI_Control.instance().facebook_json.Equip_change((int)EN_INVEN_KIND.EIK_LURE, inven.GetLureDataFromID(lureID).longIndex);
        }
        catch {

        }

        invenLure.EquipLure();

        invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
    }

    /// <summary>
    /// Reels are equipped by storing the selected list index as the reel skin setting and saving
    /// options. The reported reel ID is that index plus EEK_REELSTART, so index 2 reports
    /// EEK_REELSTART + 2.
    /// </summary>
    public void OnclickEquipReel() {
        Player thePlayer = Player.Instance();
        Inventory inven = thePlayer.Inventory;

        int reelListIndex = invenReel.getSelectIndex();
        SettingData.Instance().reelSkinType = reelListIndex;

        RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type7(thePlayer.Power);
        FileIO.Instance().OptionSave();

        try {
            int reelID = reelListIndex + (int)(EN_EQUIP_KIND.EEK_REELSTART);
            RF2UI_Control.instance().facebook_json.Equip_change((int)EN_INVEN_KIND.EIK_REEL, inven.GetReelDataFromID(reelID).longIndex);
        }
        catch {

        }

        invenReel.EquipReel();

        invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
    }

    /// <summary>
    /// Stores gear, ID and cost for EndRepairEff, then charges through Change_Coins_Check with a
    /// negative amount. Success starts the repair effect; failure shows the need-coins yes/no
    /// popup. A cost of 0 shows the nothing-to-repair popup, and a negative cost does nothing.
    /// </summary>
    public void OnclickRepairRod() {
        Player thePlayer = Player.Instance();
        RodData data = invenRod.getSelectRod();
        m_iRepairCost = invenRod.getRepairCost();
        m_iRepairGear = (int)(EN_INVEN_KIND.EIK_ROD);
        m_iRepairID = (int)(data.id);

        if (m_iRepairCost > 0) {
            if (thePlayer.Change_Coins_Check((-1) * m_iRepairCost)) {
                VFX_rod_repair.SetActive(true);
            }
            else {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_INVENTORY_NEED_COINS, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
        else if (m_iRepairCost == 0) {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_SHOP_NOT_REPAIR_ITEM, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }
    /// <summary>
    /// Line version of OnclickRepairRod, using the line repair effect and the line's cost and ID.
    /// </summary>
    public void OnclickRepairLine() {
        Player thePlayer = Player.Instance();
        LineData data = invenLine.getSelectLine();
        m_iRepairCost = invenLine.getRepairCost();
        m_iRepairGear = (int)(EN_INVEN_KIND.EIK_LINE);
        m_iRepairID = (int)(data.id);

        if (m_iRepairCost > 0) {
            if (thePlayer.Change_Coins_Check((-1) * m_iRepairCost)) {
                VFX_line_repair.SetActive(true);
            }
            else {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_INVENTORY_NEED_COINS, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
        else if (m_iRepairCost == 0) {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_SHOP_NOT_REPAIR_ITEM, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    /// <summary>
    /// Stores gear, ID and cost for EndUpgradeEff, charges the coins and starts both the effect and
    /// the rod's upgrade animation. A cost of 0 or less does nothing at all, with no popup.
    /// </summary>
    public void OnClickUpgradeRod() {
        Player thePlayer = Player.Instance();
        RodData data = invenRod.getSelectRod();
        m_iUpgradeCost = invenRod.getUpgradeCost();
        m_iUpgradeGear = (int)(EN_INVEN_KIND.EIK_ROD);
        m_iUpgradeID = (int)(data.id);

        if (m_iUpgradeCost > 0) {
            if (thePlayer.Change_Coins_Check((-1) * m_iUpgradeCost)) {
                VFX_rod_upgrade.SetActive(true);
                invenRod.StartUpgradeAni();
            }
            else {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_INVENTORY_NEED_COINS, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
    }
    /// <summary>
    /// Line version of OnClickUpgradeRod.
    /// </summary>
    public void OnClickUpgradeLine() {
        Player thePlayer = Player.Instance();
        LineData data = invenLine.getSelectLine();
        m_iUpgradeCost = invenLine.getUpgradeCost();
        m_iUpgradeGear = (int)(EN_INVEN_KIND.EIK_LINE);
        m_iUpgradeID = (int)(data.id);

        if (m_iUpgradeCost > 0) {
            if (thePlayer.Change_Coins_Check((-1) * m_iUpgradeCost)) {
                VFX_line_upgrade.SetActive(true);
                invenLine.StartUpgradeAni();
            }
            else {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_PAGE_INVENTORY_NEED_COINS, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
    }

    /// <summary>
    /// Reports the upgrade using m_iUpgradeGear and m_iUpgradeID, so it reflects the most recent
    /// OnClickUpgradeRod or OnClickUpgradeLine call. Any exception from the popup or the report is
    /// swallowed.
    /// </summary>
    public void EndUpgradeEff() {
        try {
            RF2UI_Control.instance().popup_control.SetPopupComplete(1);
            RF2UI_Control.instance().facebook_json.Equip_Upgrade(m_iUpgradeGear, m_iUpgradeID, 0);
        }
        catch {

        }
    }

    /// <summary>
    /// Same as EndUpgradeEff for the gear and ID recorded by the latest repair click.
    /// </summary>
    public void EndRepairEff() {
        try {
            RF2UI_Control.instance().popup_control.SetPopupComplete(3);
            RF2UI_Control.instance().facebook_json.Equip_Repair(m_iRepairGear, m_iRepairID, 0);
        }
        catch {

        }

    }

    public void OnclickBuyLure() {
        RF2UI_Control.instance().BuyLure(invenLure.getSelectLure(), invenLure.getSelectIndex());
    }

    public void OnClickBuyReel() {
        RF2UI_Control.instance().BuyReel(invenReel.getSelectReel(), invenReel.getSelectIndex());
    }

    /// <summary>
    /// Hides both inventory cameras while the recharge screen is up; BackFromRecharge shows them
    /// again.
    /// </summary>
    public void GoRecharge() {
        Camera_Front.gameObject.SetActive(false);
        Camera_Item.gameObject.SetActive(false);
    }

    public void BackFromRecharge() {
        Camera_Front.gameObject.SetActive(true);
        Camera_Item.gameObject.SetActive(true);
    }

    #region Sell

    /// <summary>
    /// The open sell popup, if any. OpenSellPopup creates it and DestorySellPopup destroys it.
    /// </summary>
    private SellEquipment_Panel Sell_Panel = null;
    public enum SELL_TYPE { ROD, LINE, LURE }
    public int SellItemType = 0; // 0.Rod 1.Line 2.Lure
    public int SellItemID = 0;
    public int SellItemCount = 0;

    /// <summary>
    /// True from SendSellItem until OnSellComplete runs, and also cleared by ChangeInvenTab.
    /// </summary>
    bool bWaitNet = false;
    /// <summary>
    /// Refuses to close while a sell request is pending. If a sell popup is open, the close request
    /// is spent closing that popup instead, so a second request is needed to close the screen.
    /// </summary>
    public bool IsPossClose() {
        if(bWaitNet == true) {
            return false;
        }

        if (Sell_Panel != null) {
            DestorySellPopup();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sell price for rods and lines is the base price plus the cost of every upgrade already
    /// bought, times sellEquipmentRatio, rounded up. A rod of base 1000 at level 2 adds 100 + 200,
    /// so with a ratio of 0.5 it sells for ceil(1300*0.5) = 650. Lures use the base price only, and
    /// any other type returns 0.
    /// </summary>
    private int getSellPrice(int type, int basePrice, int upgradeLv) {

        int price = 0;
        int upgradeSumPrice = 0;
        if (type == 0 || type == 1) { // rod line
            for (int i = 0; i < upgradeLv; i++) {
                upgradeSumPrice += GetUpgradePrice(basePrice, i);
            }
            price = Mathf.CeilToInt((basePrice + upgradeSumPrice) * ShopInvenMgr.Instance.sellEquipmentRatio);
        }

        else if (type == 2) {//lure
            price = Mathf.CeilToInt(basePrice * ShopInvenMgr.Instance.sellEquipmentRatio);
        }

        return price;
    }

    /// <summary>
    /// Sets the shared Sell* fields first, because OpenSellPopup reads SellItemType and SellItemID
    /// rather than its own arguments.
    /// </summary>
    public void OnClickSellRod() {
        RodData rodData = invenRod.getSelectRod();

        SellItemType = 0;
        SellItemID = (int)rodData.id;
        SellItemCount = 1;

        OpenSellPopup(0, SellItemID, getSellPrice(SellItemType, (int)rodData.coins, (int)rodData.UpgradeLevel), 1);
    }
    public void OnClickSellLine() {
        LineData lineData = invenLine.getSelectLine();

        SellItemType = 1;
        SellItemID = (int)lineData.id;
        SellItemCount = 1;

        OpenSellPopup(1, SellItemID, getSellPrice(SellItemType, (int)lineData.coins, (int)lineData.UpgradeLevel), 1);
    }
    /// <summary>
    /// Lures sell only when at least 50 remain. The popup gets the per-unit price and the full
    /// count owned as the maximum.
    /// </summary>
    public void OnClickSellLure() {
        LureData lureData = invenLure.getSelectLure();

        if(Player.Instance().GetRemainLureCount((int)lureData.id) < 50) {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_MESSAGE_UNSELLLURE, RF2UI_Popup_Control.PopupType.PB_OK);
        }
        else {
            SellItemType = 2;
            SellItemID = (int)lureData.id;
            SellItemCount = 50;

            int having = Player.Instance().GetRemainLureCount(SellItemID);
            OpenSellPopup(2, SellItemID, getSellPrice(SellItemType, (int)lureData.coins, 0), having);
        }        
    }

    /// <summary>
    /// Closes the popup and updates the grid after a sale. For rods and lines it shifts the sold
    /// entry and every later entry left one slot, destroys the sold entry and removes it from the
    /// inventory. It then targets the same slot, or the new last slot if the last one was sold.
    /// This assumes the grid's child order matches inventory index order.
    /// </summary>
    public void CompleteSell() {
        DestorySellPopup();
        if (SellItemType == 0) {
            Player player = Player.Instance();
            int listCount = player.Inventory.GetRodListCount();
            int index = invenRod.getSelectIndex();
            int newIndex = index;
            for (int i = index; i < listCount; i++) {
                Transform tempTr = Inven_Scroll_Grid[0].transform.GetChild(i);
                Vector3 tempPos = tempTr.localPosition;
                tempPos.x -= 372;
                tempTr.localPosition = tempPos;
            }

            GameObject removeObj = Inven_Scroll_Grid[0].transform.GetChild(index).gameObject;
            // DestroyImmediate detaches the child at once, so grid child indexes match the
            // shortened inventory list before the coroutine runs.
            NGUITools.DestroyImmediate(removeObj);
            player.RemoveRodFromIndex(index);
            listCount = player.Inventory.GetRodListCount();

            if (index >= listCount) {
                newIndex = listCount - 1;
            }
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;
            m_iTargetIndex = newIndex;

            StartCoroutine(WaitAndPrintKind(0.2f, 0, true));
        }
        else if (SellItemType == 1) {
            Player player = Player.Instance();
            int listCount = player.Inventory.GetLineListCount();
            int index = invenLine.getSelectIndex();
            int newIndex = index;
            for (int i = index; i < listCount; i++) {
                Transform tempTr = Inven_Scroll_Grid[1].transform.GetChild(i);
                Vector3 tempPos = tempTr.localPosition;
                tempPos.x -= 372;
                tempTr.localPosition = tempPos;
            }

            GameObject removeObj = Inven_Scroll_Grid[1].transform.GetChild(index).gameObject;
            NGUITools.DestroyImmediate(removeObj);
            player.RemoveLineFromIndex(index);
            listCount = player.Inventory.GetLineListCount();

            if (index >= listCount) {
                newIndex = listCount - 1;
            }
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;
            m_iTargetIndex = newIndex;

            StartCoroutine(WaitAndPrintKind(0.2f, 1, true));
        }
        else if (SellItemType == 2) {
            ReflashItemInfo();
        }
    }
    /// <summary>
    /// The count chosen in the popup overwrites SellItemCount before the request is sent. bWaitNet
    /// blocks closing until the reply arrives.
    /// </summary>
    public void SendSellItem(int count) {
        bWaitNet = true;
        SellItemCount = count;
        Support.StartIndicator();
        
        RF2UI_Control.instance().facebook_json.SetJsonData((int)(EN_NET_COMMAND.ENC_SELL_EQUIP), true, OnSellComplete);
    }

    /// <summary>
    /// On ret 1, coins are set to the server's total and, for lures, the remaining count is set
    /// from rCount before the popup shows success. On ret 0 or 2, the popup closes and a failure
    /// message shows. Any other ret value only stops the indicator and clears the wait flag.
    /// </summary>
    private void OnSellComplete(string wwwdata) {
        Support.StopIndicator();
        bWaitNet = false;
        Result_5020 result = JsonFx.Json.JsonReader.Deserialize<Result_5020>(wwwdata);
        if (result.ret == 1) {
            Player player = Player.Instance();
            player.Coins = result.data.SC;

            if(SellItemType == 2) {
                player.Inventory.SetLureCount(SellItemID, result.data.rCount);
            }

            Sell_Panel.SetSellDone();
        }
        else if(result.ret == 0 || result.ret == 2) {
            DestorySellPopup();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)EN_TEXT_TABLE.ETT_MESSAGE_FAIL, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    /// <summary>
    /// Creates the popup from the asset bundle only when none is open, placing it at the popup
    /// anchor with the dim background two depth levels beneath it. An already open popup is reused
    /// and given the new values.
    /// </summary>
    public void OpenSellPopup(int type, int sellID, int price, int maxCount) {
        if (Sell_Panel == null) {
            RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

            GameObject panel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "SellEquipment");
            panel.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
            panel.transform.localPosition = RF2UI_Control.instance().popup_control.PopupPoint.transform.localPosition;
            panel.transform.localRotation = RF2UI_Control.instance().popup_control.PopupPoint.transform.localRotation;
            panel.transform.localScale = RF2UI_Control.instance().popup_control.PopupPoint.transform.localScale;

            RF2UI_Control.instance().popup_control.Popup_Back.GetComponent<UIPanel>().depth = panel.GetComponent<UIPanel>().depth - 2;
            Sell_Panel = panel.GetComponent<SellEquipment_Panel>();
        }

        Sell_Panel.SetSellEquipment(SellItemType, SellItemID, price, maxCount);
    }

    /// <summary>
    /// Also hides the shared popup background, and always clears the field, so it can be called
    /// when no popup is open.
    /// </summary>
    public void DestorySellPopup() {
        if (Sell_Panel != null) {
            RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
            Destroy(Sell_Panel.gameObject);
        }
        Sell_Panel = null;
    }
    #endregion
#region Lock
    /// <summary>
    /// kind 0 hides the lock overlay. kind 1 shows the rank lock with "label rank"; the rod and
    /// line tabs (m_iTapIndex below 2) use their own variant. Any other kind shows the gotcha lock.
    /// </summary>
    public void SetLock(int kind, int rank = 0) {
        if (kind == 0) {// open
            goLockGrp.SetActive(false);
        }
        else {
            goLockGrp.SetActive(true);
            if (kind == 1) {// rank
                if (m_iTapIndex < 2) {
                    labUnlockLevel_RodLine.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1) + " " + rank.ToString();
                    goLockRankRodLine.SetActive(true);
                    goLockRank.SetActive(false);
                    goLockGotcha.SetActive(false);
                }
                else {
                    labUnlockLevel.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1) + " " + rank.ToString();
                    goLockRank.SetActive(true);
                    goLockRankRodLine.SetActive(false);
                    goLockGotcha.SetActive(false);
                }
            }
            else {
                labPossGetGotcha.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(22);
                goLockRankRodLine.SetActive(false);
                goLockRank.SetActive(false);
                goLockGotcha.SetActive(true);
            }
        }
    }
#endregion

    /// <summary>
    /// Refreshes the global inventory red dot, then shows the rod and line tab dots only when an
    /// upgrade is currently possible.
    /// </summary>
    public void SetRedDot() {
        ReddotManager.Instance.SetInvenRedDot();
        Inventory inven = Player.Instance().Inventory;
        bool isGoodRodLine = inven.GetCanUpgradeRod();
        RedDotRod.SetActive(isGoodRodLine);
        isGoodRodLine = inven.GetCanUpgradeLine();
        RedDotLine.SetActive(isGoodRodLine);
    }

    public void OnClickGotchaPoint() {
        RF2UI_Control.instance().popup_control.ShowGotchaPointPopup();
    }

}
