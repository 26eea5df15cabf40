using UnityEngine;

public class PopupWindowUI : MonoBehaviour 
{
	/// <summary>
	/// 팝업 윈도우의 크기
	/// </summary>
	public enum WindowType
    {
		PW_SHORT,
		PW_LONG
	};
	/// <summary>
	/// 팝업 윈도우의 버튼의 종류
	/// </summary>
	public enum ButtonType 
    {
		PB_NONE,
		PB_YES,
        PB_OK,
        PB_UPDATE,
		PB_YESNO,
		PB_OKCANCEL,
        PB_UPDATECANCEL,
	};

	/// <summary>
	/// 팝업 윈도우에서 지정한 버튼의 종류
	/// </summary>
	public enum PopupResult 
    {
		PR_NONE,
		PR_YES,
		PR_NO
	};
	
	void Awake () 
	{
	}

    void Start()
    {
    }

} //PopupWindowUI
