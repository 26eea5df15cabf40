using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// Tracks a single general popup. result stays -1 until a button result is written into it.
/// </summary>
public class PopupManager : MonoBehaviour
{
    // 팝업 결과
    [HideInInspector]
    public int result = -1;

    public GameObject   popupPrefab = null;

	[HideInInspector]
    public int countNumber = 0;
	[HideInInspector]
    public int maxNumber = 0;
	[HideInInspector]
    public int costValue = 0;

    private static PopupManager instance_;
    public static PopupManager Instance()
    {
        if (instance_ == null)
            instance_ = FindObjectOfType(typeof(PopupManager)) as PopupManager;
        return instance_;
    }

	
	private Dictionary<string, object> dicPopup;
	private int loadedPopupLan;

    bool bEnable;
    public bool Enabled
    {
        get { return bEnable; }
    }

	void Awake () 
	{
		loadedPopupLan = -1;
	}

    void Update()
    {
        // 팝업
        if (bEnable)
        {
			// The popup stays enabled until result reaches PR_YES or higher. After that it is
			// disabled automatically.
			if (result < (int)PopupWindowUI.PopupResult.PR_YES)
				return;

            DestroyPopup();
        }
    }

	#region Popup
	/// <summary>
	/// Popup 윈도우에 뿌려줄 메시지 반환.
	/// </summary>
	/// <param name="msgNum">Message number.</param>
	public string GetPopupMessage(int msgNum)
	{
		// Popup texts are reloaded whenever the app language differs from the language last
		// loaded. Awake sets -1, so the first call always loads.
		if (loadedPopupLan != GlobalData.AppLanguage)
		{
			dicPopup = FileIO.Instance().loadJsonData("Data/Popup/");
			loadedPopupLan = GlobalData.AppLanguage;
		}
		
		// Keys are one-based strings, so msgNum 0 reads key "1". A missing key makes the
		// dictionary lookup throw.
		return dicPopup[(msgNum+1).ToString()].ToString();
	}
	#endregion
    
	/// <summary>
	/// 팝업을 보여준다 윈도우의 크기와 버튼의 종류를 지정가능 
	/// </summary>
	/// <param name="winType">팝업 윈도우의 크기 지정.</param> 
	/// <param name="btnType">팝업 윈도우의 버튼의 종류 지정.</param> 
	/// <param name="msgNum">팝업의 메시지 지정 ('GetPopupMessage () 함수 참조')</param> 
	public void ShowPopup(PopupWindowUI.WindowType winType, PopupWindowUI.ButtonType btnType, int msgNum)
	{
		bEnable = true;

		// PB_OK and PB_YES map to a one-button popup. Every other type, including PB_NONE, shows
		// yes/no. winType is not used.
		if (btnType == PopupWindowUI.ButtonType.PB_OK || btnType == PopupWindowUI.ButtonType.PB_YES)
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(msgNum, RF2UI_Popup_Control.PopupType.PB_OK);
		else
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(msgNum, RF2UI_Popup_Control.PopupType.PB_YESNO);
    }

    /// <summary>
    /// 팝업을 제거한다.
    /// </summary>
    public void DestroyPopup()
    {
        bEnable = false;
	}

    /// <summary>
    /// 팝업에 대한 사용자의 선택 결과를 확인한다
    /// </summary>
    /// <returns>팝업 윈도우에서 지정한 버튼의 종류</returns>
    public int CheckResult()
    {
        // Returns PR_NONE while the popup is open. Otherwise it returns the stored result once and
        // resets it to -1.
        if (bEnable)
            return (int)PopupWindowUI.PopupResult.PR_NONE;

        int _result = result;
		result = -1;
        return _result;
    }

} // PopupManager
