/*
 * Refreshes the coin, bucks and energy labels every frame, rewriting coin and bucks text only when
 * the integer value changes.
 */
using UnityEngine;

public class InfoMoneyBar : MonoBehaviour
{
	private Player mPlayer;
	
	public UILabel lb_ticketCount;
	public UILabel lb_ticketTimer;
	public UILabel lb_Coin;
	public UILabel lb_Bucks;
	
	/// <summary>
	/// int.MinValue makes the first Update always differ from the real value, so the labels get
	/// filled at once.
	/// </summary>
	private int mCoins = int.MinValue;
	private int mBucks = int.MinValue;
	
	void Update()
	{
		if( mPlayer == null )
			mPlayer = Player.Instance();
		
		if( mCoins != (int)mPlayer.Coins )
		{
			mCoins = (int)mPlayer.Coins;
			lb_Coin.text = mCoins.ToString();
		}
		
		if( mBucks != (int)mPlayer.Bucks )
		{
			mBucks = (int)mPlayer.Bucks;
			lb_Bucks.text = mBucks.ToString();
		}
		
		int nCountTickets = (int)mPlayer.Energy;
		if( nCountTickets < mPlayer.MaxEnergy )
		{
			string strTimes = Player.Instance().EnergyCheckTime;
			
			lb_ticketTimer.text =  strTimes;
			lb_ticketCount.text = nCountTickets + "/" + mPlayer.MaxEnergy;
		}
		else
		{
			// Energy above the cap shows as a bonus: energy 7 with max 5 shows "+ 2", while the
			// count label is clamped to "5/5".
			int nTemp = nCountTickets - mPlayer.MaxEnergy;
			
			if( nTemp == 0 )
				lb_ticketTimer.text =  "MAX";
			else
				lb_ticketTimer.text = "+ "+nTemp;
			
			lb_ticketCount.text = mPlayer.MaxEnergy.ToString() + "/" + mPlayer.MaxEnergy.ToString();
		}	
	}
}
