/*
 * Drives one row of the fish album list. The panel calls ChangeInfo when a row is bound to a fish,
 * calls SetInfo or GerReward to refresh its counts, and calls SelectedItem to move the highlight;
 * a click on the row reports its index back to the stored panel. The background colour shows
 * completion first and selection second. Exactly one icon from GoIcons is shown, chosen by the
 * fish's ID range and whether it has been caught.
 */
using UnityEngine;

public class AlbumItem : MonoBehaviour
{
    public UISprite sprBg;
    public GameObject[] GoIcons;
    public UILabel labFishName;
    public UILabel labFishCount;

    private Color idleColor = new Color(0.61960787f, 0.9137255f, 1f, 1f);
    private Color doneColor = new Color(1f, 1f, 0.62352943f, 1f);

    private int m_iIndex;
    private Bounds m_desiredBounds;

    private FishAlbum_Panel fishAlbumManager;

    private int m_iCatchCount;
    private int m_iMissionCount;
    private int m_iFishID;
    
    public void ChangeInfo(int index, RawFishData fd, int catchCount, int missionCount, FishAlbum_Panel manager, int selectedIndex)
    {
        // Only the first panel passed in is kept, and OnClickSelect relies on ChangeInfo having
        // run at least once to set it.
        if (fishAlbumManager == null)
        {
            fishAlbumManager = manager;
        }
        // The stored index is the row's list position, compared against the selected index here
        // and in SelectedItem and GerReward.
        m_iIndex = index;
        m_iFishID = (int)fd.id;
        labFishName.text = fd.Fishname;
        SetInfo(catchCount, missionCount, selectedIndex);
    }

    public void SetInfo(int catchCount, int missionCount,int selectedIndex)
    {
        m_iCatchCount = catchCount;
        m_iMissionCount = missionCount;

        // A met mission wins over selection, so a completed row keeps doneColor even while it is
        // the selected row.
        if (m_iCatchCount >= m_iMissionCount)
        {
            sprBg.color = doneColor;
        }
        else
        {
            if (m_iIndex == selectedIndex)
            {
                sprBg.color = Color.white;
            }
            else
            {
                sprBg.color = idleColor;
            }
        }

        // The icon slot comes from the fish ID band and the catch state. For example, ID 620 with
        // catchCount 0 falls in the 500–699 band and gives slot 3.
        int showIndex = 0;

        if (m_iFishID < 500)
        {
            if (catchCount > 0)
            {
                showIndex = 0;
            }
            else
            {
                showIndex = 2;
            }
        }
        else if (m_iFishID < 700)
        {
            if (catchCount > 0)
            {
                showIndex = 1;
            }
            else
            {
                showIndex = 3;
            }
        }
        else
        {
            if (catchCount > 0)
            {
                showIndex = 4;
            }
            else
            {
                showIndex = 5;
            }
        }
        

        // Every other icon is switched off, so GoIcons needs at least six entries for every slot
        // to be reachable.
        for (int i = 0; i < GoIcons.Length; i++)
        {
            GoIcons[i].SetActive(i == showIndex);
        }

        // Shows caught versus goal, e.g. catchCount 3 and missionCount 10 give "3 / 10".
        labFishCount.text = catchCount+" / "+missionCount;
    }

    public void SelectedItem(int index)
    {
        // Same colour rules as SetInfo, using the counts stored by the last SetInfo call.
        if (m_iIndex != index)
        {
            if (m_iCatchCount >= m_iMissionCount)
            {
                sprBg.color = doneColor;
            }
            else
            {
                sprBg.color = idleColor;
            }
        }
        else
        {
            sprBg.color = Color.white;
        }
    }

    public void GerReward(int rewardIndex, int catchCount, int missionCount, int selectedIndex)
    {
        // Rows whose index differs from the rewarded one ignore the call, so the panel can
        // broadcast it to every row.
        if (m_iIndex != rewardIndex)
        {
            return;
        }
        SetInfo(catchCount, missionCount, selectedIndex);
    }
    
    public void OnClickSelect()
    {
        // Selection is handled by the panel, which then calls SelectedItem on every row.
        fishAlbumManager.SelectItem(m_iIndex);
    }
}
