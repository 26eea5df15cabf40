/*
 * Toggles a menu made of a mask and a button group, hidden on Awake, on disable and on mask click.
 * It routes button clicks by GameObject name to settings, daily bonus or notice screens, closing
 * the menu after each.
 */
using UnityEngine;

public class EtcButton2 : MonoBehaviour 
{
	public	GameObject	goMask;
	public	GameObject	goButtons;
	
    private void Awake()
    {
		ShowMenu( false );
    }
	
	void OnDisable()
	{
		ShowMenu( false );
	}
	
	public	void	OnClickMask()
	{
		ShowMenu( false );
	}
	
	private void ShowMenu( bool isOn )
	{
		this.goMask.SetActive( isOn );
		this.goButtons.SetActive( isOn );
	}
	
    public void OnClickEtc(GameObject go)
    {
		switch( go.name )
		{
		case "147_Option_btn":
			if( RechargePurchase.Instance.IsActive )			// 결제 팝업 눌려서 현재 구매중! (ios 에서 페이스북 잠금 화면 중복 입력 버그) #ios52
				return;

			RF2UI_Control.instance().popup_control.ShowSetting();
			ShowMenu( false );
			break;
			
		case "149_Attend_btn":
			RF2UI_Control.instance().ShowDailyBonus();
			ShowMenu( false );
			break;

		case "150_Event_btn":
			NoticeMgr.Instance().ReStartNotice();
			ShowMenu( false );
			break;
			
		case "197_etc_btn":		// 펼침 버튼!
			// The mask's active state stands for the whole menu, so this flips mask and buttons
			// together.
			ShowMenu( (this.goMask.activeSelf)?(false):(true) );
			break;
		}
    }
}
