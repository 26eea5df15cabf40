/*
 * Response payload whose data holds one LastBattleData: win, lose and draw counts plus two gained
 * amounts.
 */
using UnityEngine;

public class Result_7410 : Result_JsonBase
{
	public Result_7410_Data	data;
	
	public class Result_7410_Data
	{
		public	LastBattleData	my_info;
	}
}

public class LastBattleData
{
	public int				winCount;
	public int				loseCount;
	public int				drawCount;
	public int				getToken;
	public int				getRivalPoint;
}
