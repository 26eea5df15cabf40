/*
 * Announces a newly opened map. ShowPopup resolves the map's thumbnail and name from its index and
 * plays a reward sound. OnClickClose hides the popup and, when it was opened by a level-up, calls
 * CloseOpenMapPopup on the popup control.
 */
using UnityEngine;

public class OpenMapPopup : MonoBehaviour {

	public GameObject objMapOpenWindow = null;
	public UISprite sprMapThumnail = null;
	public UILabel labMapName = null;

	private bool m_bIsLvOpen = false;

	public void ShowPopup(bool isLvOpen, int mapIndex)
	{
		m_bIsLvOpen = isLvOpen;
		
		objMapOpenWindow.gameObject.SetActive(false);

		// Day maps use mode 0 and others mode 1. The thumbnail comes from the mode-less index,
		// e.g. index 3 gives stage_03.
		int mapMode = GlobalData.Instance().IsDayMode(mapIndex) ? 0 : 1;
		mapIndex = GlobalData.Instance().GetMapIDNoneMode(mapIndex);
		int mapID = GlobalData.Instance().GetMapID(mapIndex, mapMode);
		
		sprMapThumnail.spriteName = "stage_0" + mapIndex;
		labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapName(mapID);

		gameObject.SetActive(true);
		objMapOpenWindow.gameObject.SetActive(true);
		
		// 맵 오픈 사운드 
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
	}

	public void OnClickClose()
	{
		objMapOpenWindow.gameObject.SetActive(false);
		gameObject.SetActive(false);
		
		if (m_bIsLvOpen)
		{
			RF2UI_Control.instance().popup_control.CloseOpenMapPopup();
		}	
	}

}//class OpenMapPopup
