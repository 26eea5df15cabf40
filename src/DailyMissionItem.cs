/*
 * Drives one daily mission row in the UI: it sets the mission text, the "(current/max)" progress
 * and the reward icon and amount. It also switches the row between three states: not complete,
 * ready to receive and received. Each state method turns on one of the three button groups and one
 * of the two reward groups, then calls SetBgColor to match the star sprite and the done background
 * to that state.
 */
using UnityEngine;

public class DailyMissionItem : MonoBehaviour 
{
	public GameObject	go_btn_receive_grp;
	public GameObject	go_btn_notComplte_grp;
	public GameObject	go_btn_complete_grp;
	public UILabel		label_progress_value;
	public UILabel		Label_Reward_value;
	public UILabel		Label_Mission;
	public GameObject	go_reward_grp;
	public GameObject	go_reward_complete_grp;
	public UISprite		sprStarIcon;
	public GameObject	DoneBg;
	public GameObject	DoneBgEff;
	public GameObject   doneTxtKr;
	public GameObject   doneTxtElse;

	// icons
	public GameObject[]	rewardIcon;

	public void SetReward(string kind, string rValue)
	{
		// kind must be an integer string, or int.Parse throws; with "2" only rewardIcon[2] is
		// shown, and an index outside the array hides every icon.
		int idx = int.Parse(kind);
		
		for (int i=0;i<rewardIcon.Length;i++)
		{
			// Empty slots in rewardIcon are skipped rather than failing.
			if (rewardIcon[i] != null)
			{
				if (i == idx)	
				{
					rewardIcon[i].SetActive(true);
				}
				else 
				{
					rewardIcon[i].SetActive(false);
				}
			}
		}

		Label_Reward_value.text =  rValue;
	}

	public void SetMission(string strMission)
	{
		Label_Mission.text = strMission;
	}

	public void SetProgress(int cCount, int mCount)
	{
		// With cCount 3 and mCount 5 the label reads "(3/5)".
		label_progress_value.text = "(" + cCount + "/" + mCount + ")";
	}

	public void SetReceiveReady()
	{
		go_btn_receive_grp.SetActive(true);
		go_btn_complete_grp.SetActive(false);
		go_btn_notComplte_grp.SetActive(false);
		go_reward_grp.SetActive(true);
		go_reward_complete_grp.SetActive(false);
		SetBgColor(1);
	}

	public void SetReceiveEnd()
	{
		go_btn_receive_grp.SetActive(false);
		go_btn_complete_grp.SetActive(true);
		go_btn_notComplte_grp.SetActive(false);
		go_reward_grp.SetActive(false);
		go_reward_complete_grp.SetActive(true);
		// AppLanguage 0 shows doneTxtKr and any other value shows doneTxtElse, so exactly one of
		// the two is active.
		bool flg = GlobalData.AppLanguage == 0 ? true : false;
		doneTxtKr.SetActive(flg);
		doneTxtElse.SetActive(!flg);
		sprStarIcon.spriteName = "mission_ico_com";
		SetBgColor(2);
	}

	public void SetNotComplete()
	{
		go_btn_receive_grp.SetActive(false);
		go_btn_complete_grp.SetActive(false);
		go_btn_notComplte_grp.SetActive(true);
		go_reward_grp.SetActive(true);
		go_reward_complete_grp.SetActive(false);
		SetBgColor(0);
	}

	/// <summary>
	/// 0 is not complete, 1 is complete with the background effect, and 2 is complete without it;
	/// any other value leaves the row unchanged.
	/// </summary>
	public void SetBgColor(int bgKind)
	{
		if (bgKind == 0)
		{
			sprStarIcon.spriteName = "mission_ico_not";
			// Only DoneBg is null-checked, so DoneBgEff must be assigned whenever DoneBg is.
			if (DoneBg != null) 
			{
				DoneBg.SetActive(false);
			};
		} 
		else if (bgKind == 1)
		{
			sprStarIcon.spriteName = "mission_ico_com";
			if (DoneBg != null) 
			{
				DoneBg.SetActive(true);
				DoneBgEff.SetActive(true);
			};
		}
		else if (bgKind == 2)		// 배경 효과없이 완료 그래픽 보여줌
		{
			sprStarIcon.spriteName = "mission_ico_com";
			if (DoneBg != null) 
			{
				DoneBg.SetActive(true);
				DoneBgEff.SetActive(false);
			};
		}
	}
}
