/*
 * Fills one package preview entry for a rod, lure, line or consumable. Each Set method looks up
 * the item's data in the player's inventory and loads its model from an asset bundle under the
 * matching group's anchor. It moves the model into that anchor's layer and writes the name, grade
 * icon, star rating and one stat into the serialized widget groups. A Set method only touches the
 * fields of its own group.
 */
using System;
using UnityEngine;

/// <summary>
/// Widgets for a rod entry, assigned in the Inspector. sprGradeStar must hold at least five sprites
/// because SetRod indexes slots 0 to 4.
/// </summary>
[Serializable]
public class Class_RodItem_grp
{
    public GameObject rodPos;
    public UILabel labStrengthTxt;
    public UILabel labStrengthValue;
    public UILabel labName;
    public UISprite sprGrade;
    public UISprite[] sprGradeStar;
}

/// <summary>
/// Widgets for a lure entry, including the target grade icon and ratio label that SetLure computes.
/// sprGradeStar needs at least five entries.
/// </summary>
[Serializable]
public class Class_LureItem_grp
{
    public GameObject lurePos;
    public UILabel labBonusTxt;
    public UILabel labBonusValue;
    public UILabel labName;
    public UISprite sprGrade;
    public UISprite[] sprGradeStar;
    public UISprite sprTargetGrade;
    public UILabel labTargetRatio;
    public UILabel labCount;
}

/// <summary>
/// Widgets for a line entry. sprGradeStar needs at least five entries for the star loop in SetLine.
/// </summary>
[Serializable]
public class Class_LineItem_grp
{
    public GameObject linePos;
    public UILabel labTenTxt;
    public UILabel labTenValue;
    public UILabel labName;
    public UISprite sprGrade;
    public UISprite[] sprGradeStar;
    public UILabel labDisTxt;
    public UILabel labDisValue;
}

/// <summary>
/// Widgets for a consumable entry. ItemIcon needs at least three objects because SetItem toggles
/// indices 0 to 2.
/// </summary>
[Serializable]
public class Class_ItemItem_grp
{
    public UILabel labName;
    public UILabel labCount;
    public GameObject[] ItemIcon;
}

public class PackageInnerItem : MonoBehaviour
{
    public Class_RodItem_grp Rod_grp;
    public Class_LureItem_grp Lure_grp;
    public Class_LineItem_grp Line_grp;
    public Class_ItemItem_grp Item_grp;

    public void SetRod(int rodID)
    {
        {
            RodData _temp = Player.Instance().Inventory.GetRodDataFromID(rodID);
            GameObject _model = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", 
                _temp.abPrefabPath);
            _model.AddComponent<TempAniFramePause>();
            _model.transform.parent = Rod_grp.rodPos.transform;
            _model.transform.localPosition = Vector3.zero;
            _model.transform.localScale = Vector3.one;
            _model.transform.localRotation = Quaternion.identity;
            // The layer is set on the model and all of its children so the whole model is drawn by
            // whichever camera renders the anchor's layer.
            GlobalData.Instance().SetLayerRecursively(_model, Rod_grp.rodPos.layer);

            Rod_grp.sprGrade.spriteName =  GlobalData.Instance().getGradeSmallIconName( _temp.RodGrade);
            Rod_grp.labName.text =  _temp.RodName_lang;
            {
                // The star value counts full stars in tens, and a remainder of 5 to 9 adds one
                // half star. For example, 35 gives 3 full stars plus a half (slots 0 to 2 full,
                // slot 3 half, slot 4 hidden), and 47 gives 4 full stars plus a half. Only five
                // slots exist, so larger values still show at most five stars.
                int _temp2 = _temp.RodGradeStar; int _tempValue1 = _temp2 / 10;
                int _tempValue2 = _tempValue1 + (_temp2 - 10 * _tempValue1) / 5;
                for (int a = 0; a < 5; a++)
                {
                    // Each slot is hidden first, so slots past the rating stay off even if an
                    // earlier call turned them on.
                    Rod_grp.sprGradeStar[a].gameObject.SetActive(false);
                    if (a < _tempValue1)
                    {
                        Rod_grp.sprGradeStar[a].spriteName = "shop_star_full";
                        Rod_grp.sprGradeStar[a].gameObject.SetActive(true);
                    }
                    else if (a < _tempValue2)
                    {
                        Rod_grp.sprGradeStar[a].spriteName = "shop_star_half";
                        Rod_grp.sprGradeStar[a].gameObject.SetActive(true);
                    }
                }
            }

            Rod_grp.labStrengthTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
            Rod_grp.labStrengthValue.text =  _temp.power.ToString();
        }
    }

    public void SetLure(int lureID,int count)
    {
        Vector3 _pos = Lure_grp.lurePos.transform.localPosition;

        // These IDs get fixed shifts of the lure anchor. The shifts are added to the anchor's
        // current local position rather than set absolutely.
        if (lureID == 301 || lureID == 307 || lureID == 312 || lureID == 320 || lureID == 326)
        {
            _pos.x += 18;
            Lure_grp.lurePos.transform.localPosition = _pos;
        }
        else if (lureID == 347 ||
                 lureID == 348 ||
                 lureID == 333 ||  
                 lureID == 336)
        {
            _pos.x += 12;
            Lure_grp.lurePos.transform.localPosition = _pos;
        }
        else if (lureID == 335 )
        {
            _pos.x += 45;
            _pos.y += 30;
            Lure_grp.lurePos.transform.localPosition = _pos;
        }
        LureData _temp = Player.Instance().Inventory.GetLureDataFromID(lureID);
        GameObject _model = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", _temp.abPrefabPath);
        _model.transform.parent = Lure_grp.lurePos.transform;
        _model.transform.localPosition = Vector3.zero;
        _model.transform.localScale = Vector3.one;
        _model.transform.localRotation = Quaternion.identity;
        GlobalData.Instance().SetLayerRecursively(_model, Lure_grp.lurePos.layer);
        // Gravity is turned off first because Destroy only takes effect at the end of the frame.
        // Removing the Rigidbody and CapsuleCollider keeps the preview model out of physics.
        _model.GetComponent<Rigidbody>().useGravity = false;
        Destroy(_model.GetComponent<Rigidbody>());
        Destroy(_model.GetComponent<CapsuleCollider>());
        // For IDs above 336 the model is expected to carry VFX_LureParticle, because GetComponent
        // would otherwise return null before _isBattle is written.
        if (lureID > 336)
        {
            _model.GetComponent<VFX_LureParticle>()._isBattle = false;
        }

        Lure_grp.labName.text =  _temp.LureName_lang;
        Lure_grp.sprGrade.spriteName =  GlobalData.Instance().getGradeSmallIconName(_temp.LureGrade);
        Lure_grp.labCount.text = "X " + count.ToString();
        {
            int _temp2 = _temp.LureGradeStar; int _tempValue1 = _temp2 / 10;
            int _tempValue2 = _tempValue1 + (_temp2 - 10 * _tempValue1) / 5;
            for (int a = 0; a < 5; a++)
            {
                Lure_grp.sprGradeStar[a].gameObject.SetActive(false);
                if (a < _tempValue1)
                {
                    Lure_grp.sprGradeStar[a].spriteName = "shop_star_full";
                    Lure_grp.sprGradeStar[a].gameObject.SetActive(true);
                }
                else if (a < _tempValue2)
                {
                    Lure_grp.sprGradeStar[a].spriteName = "shop_star_half";
                    Lure_grp.sprGradeStar[a].gameObject.SetActive(true);
                }
            }
        }
        // targetPercentNew is read from index 2 onward, and consecutive entries are turned into
        // intervals, so interval i is entry i+3 minus entry i+2. The array needs at least three
        // entries. For example, entries 2 to 6 of 0,0,0,40,100 give the intervals 0,0,40,60.
        int _firstPerect = -1;
        int _lastPerfect = -1;
        int ratio = 0;
        int _lastratio = 0;
        int[] _tempIntervals = new int[_temp.targetPercentNew.Length - 3];
        int _tempIntervalSize = _tempIntervals.Length;
        for (int a = 3; a < _temp.targetPercentNew.Length; a++)
        {
            _tempIntervals[a - 3] = (int)_temp.targetPercentNew[a] - (int)_temp.targetPercentNew[a - 1];
        }
        // One pass scans from both ends at once. _firstPerect takes the first positive interval
        // and _lastPerfect the last positive interval, and ratio takes the width of the last one.
        // For 0,0,40,60 this gives first 2, last 3 and ratio 60.
        for (int a = 0; a < _tempIntervalSize; a++)
        {
            _lastratio = _tempIntervalSize - 1 - a;
            if (_tempIntervals[a] > 0 && _firstPerect == -1)
            {
                _firstPerect = a;
            }
            if (_tempIntervals[_lastratio] > 0 && _lastPerfect == -1)
            {
                _lastPerfect = _lastratio;
                ratio = _tempIntervals[_lastratio];
            }
        }
        // If only one interval is positive, the first and last are the same and the ratio is shown
        // as 100. For example, 0,0,0,100 gives grade 3 and 100%. With no positive interval both
        // stay -1, so this branch also applies.
        if (_firstPerect == _lastPerfect)
        {
            ratio = 100;
        }
        // The index of the last positive interval is used directly as the grade for the icon
        // lookup.
        Lure_grp.sprTargetGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(_lastPerfect);
        Lure_grp.labTargetRatio.text = ratio.ToString() + "%";


        // Only the first positive bonus in this order is shown. Fractional bonuses are shown as
        // percentages, so a reelPerfPlus of 0.15 gives "+15%". If no bonus is positive, both bonus
        // labels are hidden.
        if ((float)_temp.flickActionPlus > 0f)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH();
            Lure_grp.labBonusValue.text = "+" + ((int)(float)_temp.flickActionPlus).ToString();
        }
        else if ((float)_temp.flickTimePlus > 0f)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime();
            Lure_grp.labBonusValue.text = "+" + _temp.flickTimePlus.ToString();
        }
        else if ((float)_temp.reelPerfPlus > 0f)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_IRP();
            Lure_grp.labBonusValue.text = "+" + Mathf.RoundToInt((float)_temp.reelPerfPlus * 100) + "%";
        }
        else if ((float)_temp.expGetPlus > 0f)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet();
            Lure_grp.labBonusValue.text = "+" + Mathf.RoundToInt((float)_temp.expGetPlus * 100) + "%";
        }
        else if ((int)_temp.powerPlus > 0)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4);
            Lure_grp.labBonusValue.text = "+" + _temp.powerPlus.ToString();
        }
        else if ((int)_temp.tensionPlus > 0)
        {
            Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5);
            Lure_grp.labBonusValue.text = "+" + _temp.tensionPlus.ToString();
        }
        else
        {
            Lure_grp.labBonusTxt.gameObject.SetActive(false);
            Lure_grp.labBonusValue.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Works like SetRod, but removes the model's Animation component so the preview stays still,
    /// and it shows tension and snap distance as its stats.
    /// </summary>
    public void SetLine(int lineID)
    {
        {
            LineData _temp = Player.Instance().Inventory.GetLineDataFromID( lineID);
            GameObject _model = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/",
                _temp.abPrefabPath);
            _model.transform.parent = Line_grp.linePos.transform;
            _model.transform.localPosition = Vector3.zero;
            _model.transform.localScale = Vector3.one;
            _model.transform.localRotation = Quaternion.identity;
            GlobalData.Instance().SetLayerRecursively(_model, Line_grp.linePos.layer);
            Destroy(_model.GetComponent<Animation>());
            Line_grp.labName.text =  _temp.LineName_lang;
             Line_grp.sprGrade.spriteName =  GlobalData.Instance().getGradeSmallIconName( _temp.LineGrade);
             {
                 int _temp2 = _temp.LineGradeStar; int _tempValue1 = _temp2 / 10;
                 int _tempValue2 = _tempValue1 + (_temp2 - 10 * _tempValue1) / 5;
                 for (int a = 0; a < 5; a++)
                 {
                     Line_grp.sprGradeStar[a].gameObject.SetActive(false);
                     if (a < _tempValue1)
                     {
                         Line_grp.sprGradeStar[a].spriteName = "shop_star_full";
                         Line_grp.sprGradeStar[a].gameObject.SetActive(true);
                     }
                     else if (a < _tempValue2)
                     {
                         Line_grp.sprGradeStar[a].spriteName = "shop_star_half";
                         Line_grp.sprGradeStar[a].gameObject.SetActive(true);
                     }
                 }
             }
            
             Line_grp.labTenTxt.text =  RF2UI_Control.instance().m_SourceTextData.Get_TEN();
             Line_grp.labTenValue.text =  _temp.tension.ToString();
             Line_grp.labDisTxt.text =  RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause(4);
             // The snap distance is rounded and padded to three digits, followed by a space and
             // the unit text. For example, 45.6 becomes "046 " plus the GetFt text.
             Line_grp.labDisValue.text = string.Format("{0:d3} ", 
                Mathf.RoundToInt((float)_temp.lineSnapDistance)) + 
                RF2UI_Control.instance().m_SourceTextData.GetFt();
         
        }
    }

    /// <summary>
    /// Shows only the icon whose index equals itemNum. An itemNum outside 0 to 2 hides all three
    /// icons.
    /// </summary>
    public void SetItem(int itemNum,int count)
    {
        for (int a = 0; a < 3; a++)
        {
            if (a == itemNum)
            {
                Item_grp.ItemIcon[a].SetActive(true);
            }
            else
            {
                Item_grp.ItemIcon[a].SetActive(false);
            }
        }

        // Consumable names are looked up from 408 upward, so itemNum 1 reads entry 409.
        Item_grp.labName.text = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408 + itemNum);
        Item_grp.labCount.text = "X " + count.ToString();
    }

}
