/*
 * Shows one attendance day: its day number, its reward icon, and a check mark that can appear with
 * a scale-and-fade tween.
 */
using UnityEngine;

public class AttendItem : MonoBehaviour {
	
	public UILabel labDateCount;
	public GameObject goCheck;
	public RewardIconMgr rewardMgr;
	
	public GameObject goAlpha;
	
	public void SetItem(int date, int rewardID, int rewardCount){
		labDateCount.text = date.ToString();
		rewardMgr.SetIcon(rewardID, rewardCount);	
	}
	
	/// <summary>
	/// Unchecking hides both the check and the dim overlay.
	/// </summary>
	public void CheckItem(bool isCheck, bool isEff){
		if(isCheck){
			if(isEff){
				goCheck.GetComponent<TweenScale>().PlayForward();
				goCheck.GetComponent<TweenAlpha>().PlayForward();
			}
			goAlpha.SetActive(true);
			goCheck.SetActive(true);			
		}else{
			goAlpha.SetActive(false);
			goCheck.SetActive(false);			
		}
	}
}
