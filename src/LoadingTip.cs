/*
 * Fills the loading screen's tips once in Start. Both tip labels get the popup tip text. With a
 * 70-in-100 chance, the first tip group shows a plain tip. Otherwise the second group shows an
 * item tip: one randomly chosen icon with its text and name. If a third group exists, it shows a
 * random entry from the top-ranker list, or is hidden when there is no list or the list is empty.
 */
using UnityEngine;

public class LoadingTip : MonoBehaviour
{

		public GameObject[]	Item_Icon;	
		public GameObject[]	Tip_Group;	
		public UILabel		spTip_Normal;
		public UILabel		spTip_Item;
		public UILabel		spTip_Item_Name;
		bool				bTipNormal;
		int					m_iIconTipKind;

		public UILabel		Label_Tip;
		public UILabel		Label_Tip2;

		public UILabel labLastWeekChamps;

		// Use this for initialization
		void Start ()
		{ 	
				GameMain.Instance().LoadingEnd = false;
				
				Label_Tip.text = Label_Tip2.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Tip();
				
				// Random.Range with ints excludes the upper bound, so the draw is 0 to 99 and
				// values 0 to 69 pick the plain tip.
				if(Random.Range(0,100) < 70)	bTipNormal = true;
				else				 			bTipNormal = false;
				
				if(bTipNormal)
				{
						Tip_Group[0].SetActive(true);
						Tip_Group[1].SetActive(false);

						spTip_Normal.text = RF2UI_Control.instance().m_UI_SystemFont.GetNormalTip();					
				}
				else
				{
						Tip_Group[0].SetActive(false);
						Tip_Group[1].SetActive(true);
						
						// All icons are hidden first so only the chosen one stays visible. The
						// chosen kind must be a valid index into Item_Icon.
						for(int i=0; i<Item_Icon.Length; i++)		Item_Icon[i].SetActive(false);
						
						m_iIconTipKind 			= RF2UI_Control.instance().m_UI_SystemFont.GetItemTipRand();
						spTip_Item.text 		= RF2UI_Control.instance().m_UI_SystemFont.GetItemTipText(m_iIconTipKind);
						Item_Icon[m_iIconTipKind].SetActive(true);
						spTip_Item_Name.text 	= RF2UI_Control.instance().m_UI_SystemFont.GetItemTipName(m_iIconTipKind);
				}

				if(Tip_Group.Length > 2 && RF2UI_Control.instance().champsTopRanker != null)
				{
						int count = RF2UI_Control.instance().champsTopRanker.data.list.Count;
						if(count > 0)
						{
								labLastWeekChamps.text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(4);
								// The upper bound is exclusive, so rand is always a valid list
								// index when count is above zero.
								int rand = Random.Range(0, count);
								Tip_Group[2].GetComponent<ChanpionRankItem>().SetInfo
									(RF2UI_Control.instance().champsTopRanker.data.list[rand],
									 -1);
								Tip_Group[2].SetActive(true);
						}
						else
						{
								Tip_Group[2].SetActive(false);
						}
				}
				else if(Tip_Group.Length > 2)
				{
						Tip_Group[2].SetActive(false);
				}
		}	
}
