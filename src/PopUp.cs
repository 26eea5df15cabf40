/*
 * Declares serializable classes that each group the scene objects, labels and tweens of one popup
 * panel, so Unity can show them as nested fields in the Inspector and assign the references there.
 * The panel classes hold only fields and have no behaviour of their own. A last plain class
 * bundles three integers given to its constructor.
 */
using UnityEngine;
using System;

/// <summary>
/// The Serializable attribute lets Unity save and show the fields of this plain class when it is
/// used as a field of a component.
/// </summary>
[System.Serializable]
public class Class_Popup_General_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
	public UILabel		text_Label;
	public UILabel		text_Label_Center;
	public GameObject[]	btn_grp;

	public UILabel		text_Label2;
	public UILabel		text_Label2_EA;

	public UILabel		text_Label2_Price;

	public int Multiple_BuyCount  ;
	public int Multiple_BuyCost   ;

	public bool isCoin;

	/// <summary>
	/// When this object is serialized by Unity, values set in the Inspector replace these
	/// initializers, so the null and zero here only hold for instances made in code.
	/// </summary>
	public GameObject goPlusRpoint= null;
	public UILabel labPlusRPoint = null;
	public int mIPlusRpoint = 0;
}

[System.Serializable]
public class Class_Popup_EXIT_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
	
	public UILabel		text_Label;
}

[System.Serializable]
public class Class_Popup_TournementReward_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
}

[System.Serializable]
public class Class_Popup_TournementRanking_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
}


[System.Serializable]
public class Class_Popup_Upgrade_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;

	public GameObject 	Bucks_Sprite_gob;
	public GameObject 	Coins_Sprite_gob;

	public UILabel 		Bucks_value;
	public UILabel 		Coins_value;

	public UILabel 		text_Label_1;
	public UILabel 		text_Label_2;
	public UILabel 		text_Label_3;

	public GameObject Upgade_ani;
	
	public iTween_FishTankUpgrade m_iTween_FishTankUpgrade;
	
	public GameObject[]			grade_icon_grp;
	public GameObject[]			fishTank_grp;
}

[System.Serializable]
public class Class_Popup_Present_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;

	public TweenAlpha	Tween_alpha_FlatCircle_Sprite;
	public TweenScale	Tween_scale_FlatCircle_Sprite;

	public UILabel 		text_Label_1;
	public UILabel 		text_Label_2;
	public UILabel 		text_Label_3;

	public GameObject[] Reward_grp;
	public UILabel[]	Reward_Value;
}


[System.Serializable]
public class Class_Popup_RankUp_Panel
{
	public GameObject 	Root;
	
	public UILabel		RankLV_Label;
	
	public GameObject[]	Trophy_grp;
	public GameObject	Trophy_lowerRank;
	public GameObject	Trophy_higherRank;
	public UILabel		RankLV_higher_Label;
	public GameObject[]	Trophy_grp_higher;
	public GameObject	goAddLimit;
	public GameObject	goAddEnergy;
	public UILabel		labAddLimitValue;
	public UILabel		labAddEnergyValue;
	public UILabel		labEnergyValue;

	public GameObject	goAddBucks;
	public UILabel		labAddBucksValue;
}

[System.Serializable]
public class Class_Popup_SellFish_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
	
	public UILabel[]	text_Label;
	public GameObject[]	btn_grp;
}


[System.Serializable]
public class Class_Popup_Pause_Panel
{
	public GameObject 	Root;
	public TweenScale	Tween_scale_panel;
	
	public UILabel[]		CoinBucks_Label;
}


[System.Serializable]
public class Class_Popup_030_Queset_Panel
{
	public GameObject 	Root;	
}


[System.Serializable]
public class Class_Popup_googlePlay
{
	public GameObject 	Root = null;
}

[System.Serializable]
public class Class_Popup_GotchaPoint_Panel
{
	public GameObject 	Root;
	public UILabel labPointInfo = null;
	public UILabel labHowTxt = null;
	public UILabel labHow = null;
	public UILabel labPointTxt = null;
	public UILabel labPointVaule = null;
}
/// <summary>
/// Unlike the panel classes, this one has no Serializable attribute, so Unity does not show it in
/// the Inspector and it is filled only through its constructor.
/// </summary>
public class Class_QuestShowLIst
{
	/// <summary>
	/// All three parameters are int, so passing them in a different order still compiles and
	/// silently stores the values in the wrong properties.
	/// </summary>
	public Class_QuestShowLIst(int GetShowKind, int GetMapIndex ,int GetmapMode)
	{
		showKind = GetShowKind;
		
		m_mapIndex = GetMapIndex;
		m_mapMode = GetmapMode;
	}
	
	/// <summary>
	/// The setters are public, so these values can change after construction.
	/// </summary>
	public	int	showKind { get; set; }	
	public	int m_mapIndex { get; set; }	
	public	int m_mapMode { get; set; }	
}
