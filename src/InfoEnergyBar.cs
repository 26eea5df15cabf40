/*
 * Keeps an energy bar's labels in step with the player's energy on every frame and shows what the
 * selected map costs. Update calls SetInfo each frame, and Show sets the cost label before
 * switching the object on, keeping the bar off when NoUIBattle is set. The cost cached in
 * m_iCurrentSpendEnergy lets SetInfo rewrite the cost label only when the looked-up value changes.
 */
using UnityEngine;

public class InfoEnergyBar : MonoBehaviour {
	
	public UILabel lb_ticketCount;
	public UILabel lb_ticketTimer;
	public UILabel lb_spendEnergyValue;
	
	void Update()
	{
		SetInfo(false);
	}
	
	private Player mPlayer;
	/// <summary>
	/// Last cost written to lb_spendEnergyValue. SetInfo(true) zeroes it so the next comparison
	/// rewrites the label, unless the cost is also 0.
	/// </summary>
	private int m_iCurrentSpendEnergy;
	public void SetInfo(bool isInit)
	{
		if(isInit)
		{
			m_iCurrentSpendEnergy = 0;
		}
		
		if(mPlayer == null)
			mPlayer = Player.Instance();
		
		// Energy is truncated before the comparison, so 4.9 energy with a cap of 5 shows "4/5"
		// together with the check timer.
		int iEnergy = (int)mPlayer.Energy;
		if(iEnergy < mPlayer.MaxEnergy)
		{
			string t_strTemp = Player.Instance().EnergyCheckTime;
			lb_ticketTimer.text = t_strTemp;
			lb_ticketCount.text = iEnergy+"/"+mPlayer.MaxEnergy;
		}
		else
		{
			// Energy above the cap is shown as a bonus: 7 energy with a cap of 5 gives "+ 2" and
			// "5/5", and exactly 5 gives "MAX".
			int iGetEnergy = iEnergy - mPlayer.MaxEnergy;
			if(iGetEnergy == 0)
			{
				lb_ticketTimer.text = "MAX";
			}
			else
			{
				lb_ticketTimer.text = "+ " + iGetEnergy;
			}
			lb_ticketCount.text = mPlayer.MaxEnergy.ToString() + "/" + mPlayer.MaxEnergy.ToString();
		}
		
		if(m_iCurrentSpendEnergy != RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode])
		{
			m_iCurrentSpendEnergy = RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode];
			lb_spendEnergyValue.text = "-" + m_iCurrentSpendEnergy.ToString();
		}
	}
	
	public void OnClickPlusBtn()
	{
		RF2UI_Control.instance().ShowRechargeEnergy();
	}
	
	public void Show(bool isShow)
	{
		if(isShow && !RF2UI_Control.instance().NoUIBattle)
		{
			m_iCurrentSpendEnergy = RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode];
			lb_spendEnergyValue.text = "-" + m_iCurrentSpendEnergy.ToString();
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
