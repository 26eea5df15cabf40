/*
 * Popup that lists the album ranking held in RF2UI_Control. Rows 0–4 show the top five entries,
 * and row 5 shows the player's own entry when it sits below fifth place. The labels are localised
 * on Awake, and OK destroys the popup.
 */
using UnityEngine;

public class AlbumRankPopup : MonoBehaviour
{
    public UILabel[] UI_FontText;
    public AlbumRankingItem[] rankingItem;
    public UILabel labNoRanking;

    private void Awake()
    {
        labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(11);
        UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(4);
    }

    public void ShowRanking(int myIndex)
    {
        int DataCount = RF2UI_Control.instance().AlbumRankingList.Count;

        if (DataCount == 0)
        {
            // With no data, the placeholder label replaces all six rows.
            labNoRanking.gameObject.SetActive(true);
            for (int i = 0; i < 6; i++)
            {
                rankingItem[i].gameObject.SetActive(false);
            }
        }
        else
        {
            labNoRanking.gameObject.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                if (i < DataCount)
                {
                    rankingItem[i].gameObject.SetActive(true);
                    AlbumRankingData data = RF2UI_Control.instance().AlbumRankingList[i];
                    rankingItem[i].SetInfo(i, myIndex, data);
                }
                else
                {
                    rankingItem[i].gameObject.SetActive(false);
                }
            }

            // myIndex is a zero-based position in the ranking list, and rows 0–4 already cover
            // positions up to 4. For myIndex 7, row 5 shows the eighth entry with rank 8.
            if (myIndex > 4)
            {
                rankingItem[5].gameObject.SetActive(true);
                AlbumRankingData data = RF2UI_Control.instance().AlbumRankingList[myIndex];
                rankingItem[5].SetInfo(myIndex, myIndex, data);
            }
            else
            {
                rankingItem[5].gameObject.SetActive(false);
            }
        }
    }

    public void OnClickOK()
    {
        // Closing removes the popup object entirely; the panel loads a new one for each open.
        Destroy(gameObject);
    }
}
