using UnityEngine;

/// <summary>
/// Sets this object's UILabel from a localized string key once the system font data has finished
/// loading. After that it watches GlobalData.AppLanguage and sets the text again whenever the
/// language changes.
/// </summary>
public class MyLocalize : MonoBehaviour
{
		int mCurrentLanguage = -1;
		RF2UI_Control mUIControl;
		bool bIsInit = false;
		UILabel mLabel;
		public string keyValue;
		public bool isHideEtc = false;

		// Update is called once per frame
		void Update ()
		{
				if (bIsInit == false) {
						if (mUIControl == null) {
								mUIControl = RF2UI_Control.instance ();
						}
			
						// Until the font data reports it has loaded, nothing is set and this check
						// repeats every frame.
						if (mUIControl.m_UI_SystemFont.bLoadEnd) {
								mLabel = transform.GetComponent<UILabel> ();
				
								setValue ();
			
								bIsInit = true;
						}
				} else {
						if (mCurrentLanguage != GlobalData.AppLanguage) {
								setValue ();
						}
				}
		}

		void setValue ()
		{
				mLabel.text = mUIControl.m_UI_SystemFont.GetStringByKey (keyValue);
				mCurrentLanguage = GlobalData.AppLanguage;

				// With isHideEtc set, the label stays visible only for languages 0 to 4. For any
				// other language the text is cleared.
				if (isHideEtc) {
						switch (GlobalData.AppLanguage) {
						case 0:
						case 1:
						case 2:
						case 3:
						case 4:
								break;
				
						default:
								mLabel.text = string.Empty;
								break;
						}
				}
		}
}
