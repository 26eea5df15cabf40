/*
 * Shows a map's name from the source text data; SetFocusSelect also restarts the position tween
 * from its beginning when isEffect is true.
 */
using UnityEngine;


public class SelectMapSetting_New : MonoBehaviour 
{
	public UILabel labMapName;
    public UILabel labCatchFishPercent;
	public TweenPosition MapChange_TP;
	public TweenScale MapChange_TS;
    public GameObject Dot_SpotAlbum;

	public void SetFocusSelect(int index, bool isEffect) 
	{        
        labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(index);

		if(isEffect)
		{
			MapChange_TP.ResetToBeginning();
			MapChange_TP.PlayForward();
			MapChange_TP.enabled = true;
		}
	}

    /// <summary>
    /// SelectMapItem uses this when it fills an entry.
    /// </summary>
    public void SetMapName(int index)
    {
        labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(index);
    }
}
