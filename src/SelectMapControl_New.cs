/*
 * Holds the selected stage and mode for map selection, cycles stages within 0 to maxStage - 1 and
 * tells RF2UI_Control whether the day or night select-map mode is shown.
 */
using UnityEngine;


public class SelectMapControl_New : MonoBehaviour 
{
	public enum eModeName{
		eMode_Normal = 0,
		eMode_EX,
	}
	private int currStage = 0;
	private int currMode;
	private int maxStage = 10;
	private int energyCode;
	
	public int CURR_MODE{
		get{ return currMode;}
	}
	public int MapIndex{
		get{ return currStage;}
	}
	public int MAX_STAGE{
		get{ return maxStage;}
	}
	public int SpendEnergyCode{
        get{ return this.energyCode;}
		set{ this.energyCode = value; }
	}
		
	/// <summary>
	/// Stores index and mode as given; SelectMapPanel passes eSelectMapMode values as the mode.
	/// </summary>
	public void SetStage(int index, int mode) {
		currStage = index;
		ChangeMode(mode);
	}
	
	/// <summary>
	/// Wraps forward: with maxStage 10, stage 9 becomes 0; mode resets to normal while the
	/// select-map mode becomes NightMode.
	/// </summary>
	public void NextStage() {
		int nextStage = currStage + 1;
		if(nextStage == MAX_STAGE)
			nextStage = 0;
		
		currStage = nextStage;
		ChangeMode((int)eModeName.eMode_Normal);
		RF2UI_Control.instance().SetSelectMapMode((int)RF2UI_Control.eSelectMapMode.NightMode);
	}
	
	/// <summary>
	/// Wraps backward: stage 0 becomes 9; mode and select-map mode are set as in NextStage.
	/// </summary>
	public void PrevStage() {
		int nextStage = currStage - 1;
		if(nextStage < 0)
			nextStage = MAX_STAGE-1;
		
		currStage = nextStage;
		ChangeMode((int)eModeName.eMode_Normal);
		RF2UI_Control.instance().SetSelectMapMode((int)RF2UI_Control.eSelectMapMode.NightMode);
	}
	
	public void ChangeMode(int newMode) {
		currMode = newMode;
	}
	
	public void setState(int stage_num){
		currStage = stage_num;
		ChangeMode(0);
		RF2UI_Control.instance().SetSelectMapMode((int)RF2UI_Control.eSelectMapMode.DayMode); //setState함수 호출시 낚시맵을 바로 진입하는 함수이므로..
	}

    /// <summary>
    /// bNormal picks mode 0 or 1; both branches set DayMode.
    /// </summary>
    public void setState(int stage_num, bool bNormal)
    {
        currStage = stage_num;
        if (bNormal)
        {
            ChangeMode(0);
            RF2UI_Control.instance().SetSelectMapMode((int)RF2UI_Control.eSelectMapMode.DayMode); //setState함수 호출시 낚시맵을 바로 진입하는 함수이므로..
        }
        else
        {
            ChangeMode(1);
            RF2UI_Control.instance().SetSelectMapMode((int)RF2UI_Control.eSelectMapMode.DayMode); //setState함수 호출시 낚시맵을 바로 진입하는 함수이므로..
        }
    }
}
