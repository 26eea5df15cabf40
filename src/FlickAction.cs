/*
 * Drives the display of a flick success gauge prefab, which starts hidden. SetFlickGaugeValue
 * updates it only while it is active. HideFlickGuage records whether it was showing, and
 * ShowFlickGuage brings it back only in that case and when the flick manager has flick actions
 * enabled.
 */
using UnityEngine;

/// <summary>
/// Flick action.
/// </summary>

public class FlickAction : MonoBehaviour {

	public VFX_FlickSuccess prf_ficksuccess;		//프리팹(Type-A VFX 활용)
	private bool isActiveSuccess;

	void Start(){
		prf_ficksuccess.gameObject.SetActive(false);		// 최초에는 비활성화
		prf_ficksuccess.SetFlickSucceDisable();
	}
	public void EndFlickAnim()
	{
		prf_ficksuccess.gameObject.SetActive(false);
		prf_ficksuccess.SetFlickSucceDisable();
	}

	public void SetFlickGaugeValue(float v)
	{
		if(prf_ficksuccess.gameObject.activeSelf == true)
		{
			prf_ficksuccess.sprite_round_bar.fillAmount = v;
			// Scales and then truncates, so 0.999 shows 99 and 1.0 shows 100.
			prf_ficksuccess.label_Percentage_Value.text = string.Empty + ((int)(v * 100.0f));
		}
	}

	public void EndFlickGuage()
	{
		prf_ficksuccess.gameObject.SetActive(false);
		prf_ficksuccess.SetFlickSucceDisable();
	}

	public void ShowFlickGuage()
	{
		if(FlickActionManager.Instance().FlickActionEnable == true
			&& isActiveSuccess == true)
		{
			prf_ficksuccess.gameObject.SetActive(true);
		}
	}

	public void HideFlickGuage()
	{
		isActiveSuccess = prf_ficksuccess.gameObject.activeSelf;
		prf_ficksuccess.gameObject.SetActive(false);
	}
}
