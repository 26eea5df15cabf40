/*
 * Gates progress on two agreement toggles: each handler stores its toggle's value, and once both
 * are on the screen is blocked, the agreement is saved, and after a short delay the object is
 * destroyed and the title flow continues.
 */
using UnityEngine;
using System.Collections;

public class TermPolicy : MonoBehaviour
{
	public UILabel term;
	public UILabel policy;
	public GameObject goBlock;
	bool bPolicy;
	bool bTerm;
	
	public void OnTogglePolicy()
	{
		bPolicy = UIToggle.current.value;
		CheckTermPolicy();
	}
	
	public void OnToggleTerm()
	{
		bTerm = UIToggle.current.value;
		CheckTermPolicy();
	}
	
	void CheckTermPolicy()
	{
		// Reached on any toggle change while both flags are set; goBlock turns on at the same
		// moment the delay starts.
		if(bPolicy && bTerm) {
			goBlock.SetActive(true);
			EncryptedPlayerPrefs.SetInt("AgreeTerm", 1);
			StartCoroutine(WaitGoNext());
		}
	}
	
	void OnDestroy()
	{
		term.text = string.Empty;
		policy.text = string.Empty;
		if(FaceBookID_Login_NGUI.Instance != null)
			FaceBookID_Login_NGUI.Instance.CheckUnLoadResource();
	}
	
	IEnumerator WaitGoNext ()
	{
		yield return new WaitForSeconds( 0.4f );
		yield return new WaitForEndOfFrame ();

		NGUITools.DestroyImmediate(gameObject);
		Title.Instance.CheckABVersion();
		Player.Instance().SetEnergyAlarm();
	}
}
