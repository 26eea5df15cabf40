/*
 * Resets the button's scale each time it is enabled, then, by scene and btnKind, re-enables its
 * BoxCollider or hides the child arrow group.
 */
using UnityEngine;

public class YesNoPopupBtnResetScale : MonoBehaviour {
	public int btnKind;

	private void OnEnable(){
		transform.localScale = Vector3.one;
		// In lobby or title every kind gets its collider enabled and kind 2 also hides the arrow;
		// elsewhere kind 1 only gets the collider and kind 2 only hides the arrow.
		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Lobby || GameMain.Instance().CurrentScene == GameMain.SceneNum.Title) { //if current scene == lobby or title
			if(!gameObject.GetComponent<BoxCollider>().enabled)
				gameObject.GetComponent<BoxCollider>().enabled = true;
			if (btnKind == 2) //radio control btn
				transform.FindChild("6_PushArrow_grp").gameObject.SetActive(false);
		}
		else { //when not lobby
			if(btnKind == 1) {
				if(!gameObject.GetComponent<BoxCollider>().enabled)
					gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else if(btnKind == 2) { //radio control btn
				transform.FindChild("6_PushArrow_grp").gameObject.SetActive(false);
			}
		}
	}
}
