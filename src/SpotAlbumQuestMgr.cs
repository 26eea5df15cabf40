/*
 * Holds one album quest per map spot and the set of distinct fish caught, and marks each spot's
 * quest as finished on the map-select panel. Callers fill questList, size the per-spot catch
 * counts with ResetCatchCount and SetCatchCount, and then call SetCurrentQuest. ChangeCurrentQuest
 * edits the current spot's entry in place and rechecks every spot. questList and m_iCatchCount
 * share the spot index, so the count array must cover questList.Count before CheckEndQuest runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpotAlbumQuestData
{
	public int	qIndex;
	public int	qGoal;
	public int	rewardID;
	public int	rewardValue;

	public SpotAlbumQuestData()
	{
		this.qIndex = 0;
		this.qGoal = 0;
		this.rewardID = 0;
		this.rewardValue = 0;
	}

	public SpotAlbumQuestData(int index, int goal, int rID, int rValue)
	{
		this.qIndex = index;
		this.qGoal = goal;
		this.rewardID = rID;
		this.rewardValue = rValue;
	}
}

public class SpotCatchFishData
{
	public int fishID;

	public SpotCatchFishData()
	{
		this.fishID = 0;
	}
	public SpotCatchFishData(int fID)
	{
		this.fishID = fID;
	}
}

public class SpotAlbumQuestMgr : MonoBehaviour
{
	/// <summary>
	/// Spot index of currentQuest within questList, reused by ChangeCurrentQuest.
	/// </summary>
	private int							m_iCurrnetMapIndex = 0;

	public List<SpotAlbumQuestData>		questList = new List<SpotAlbumQuestData>();

	public SpotAlbumQuestData			currentQuest;

	public List<SpotCatchFishData>		catchFishList = new List<SpotCatchFishData>();

	/// <summary>
	/// Catch count per spot, indexed like questList; null until ResetCatchCount runs.
	/// </summary>
	private int[]						m_iCatchCount;

	public void ClearList()
	{
		if(questList == null){
			questList = new List<SpotAlbumQuestData>();
		}
		questList.Clear();
	}

	public void AddList(SpotAlbumQuestData qData)
	{
		questList.Add(qData);
	}

	public void SetCurrentQuest(int mapIndex)
	{
		if(currentQuest != null)
		{
			currentQuest = null;
		}
		
		m_iCurrnetMapIndex = mapIndex;
		// currentQuest points at the list entry itself, so in-place edits show through it.
		currentQuest = questList[m_iCurrnetMapIndex];
	}

	public int GetCurrentQuestIndex()
	{
		return currentQuest.qIndex;
	}

	public int GetCurrentRewardType()
	{
		return currentQuest.rewardID;
	}

	public int GetCurrentRewardValue()
	{
		return currentQuest.rewardValue;
	}

	public SpotAlbumQuestData GetCurrentQuest()
	{
		return currentQuest;
	}
	
	public void ChangeCurrentQuest(SpotAlbumQuestData qData)
	{
		// Copies fields rather than replacing the entry, which keeps currentQuest pointing at it.
		questList[m_iCurrnetMapIndex].qIndex = qData.qIndex;
		questList[m_iCurrnetMapIndex].qGoal = qData.qGoal;
		questList[m_iCurrnetMapIndex].rewardID = qData.rewardID;
		questList[m_iCurrnetMapIndex].rewardValue = qData.rewardValue;

		SetCurrentQuest(m_iCurrnetMapIndex);

		CheckEndQuest();
	}

	public void ClearCatchFishList()
	{
		if(catchFishList == null){
			catchFishList = new List<SpotCatchFishData>();
		}
		catchFishList.Clear();
	}

	public void AddCatchFish(int f_id)
	{
		// Adds each fish id once, so GetCatchFishCount() counts distinct fish.
		int index = catchFishList.FindIndex(x => x.fishID == f_id);
		if(index < 0)
		{
			catchFishList.Add(new SpotCatchFishData(f_id));
		}
	}

	public int GetCatchFishCount()
	{
		return catchFishList.Count;
	}

	public int GetCatchFishCount(int mapID)
	{
		return m_iCatchCount[mapID];
	}

	public bool isCatchFish(int fishID)
	{
		int index = catchFishList.FindIndex(x => x.fishID == fishID);
		if(index >= 0)
		{
			return true;
		}
		return false;
	}

	public void CheckEndQuest()
	{
		int count = questList.Count;
		for(int i = 0; i < count; ++i)
		{
			// A goal of 0 or less never finishes. A goal of 5 with 7 catches ends the spot, but a
			// goal of 0 with 7 catches does not.
			if(questList[i].qGoal > 0 &&
			   	questList[i].qGoal <= m_iCatchCount[i])
			{
				SelectMapPanel.Instance().SetEndSpotQuest(i, true);
			}
			else
			{
				SelectMapPanel.Instance().SetEndSpotQuest(i, false);
			}
		}
	}

	public void ResetCatchCount(int count)
	{
		if(m_iCatchCount != null)
		{
			m_iCatchCount = null;
		}
		
		m_iCatchCount = new int[count];
	}
	
	public void SetCatchCount(int spotNum, int catchCount)
	{
		m_iCatchCount[spotNum] = catchCount;
	}

	public bool IsUseSpotQuest()
	{
		int n_Target = 0;

		int count = questList.Count;
		for(int i = 0; i < count; ++i)
		{
			// Reads the last two digits of qIndex. 1203 gives 3, which is above 1, so the method
			// returns true; 1201 gives 1 and does not count.
			n_Target = questList[i].qIndex % 100;
			if(n_Target > 1)
			{
				return true;
			}
		}

		return false;
	}
}
