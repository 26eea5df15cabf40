using UnityEngine;

public class FlickActionManager : MonoBehaviour {
	
	static FlickActionManager inst = null;
	static public FlickActionManager Instance()
	{
		if( inst == null ){
		  inst =  FindObjectOfType(typeof(FlickActionManager)) as FlickActionManager;
		
		}
		
		return inst;
	}
	
	/// <summary>
	/// 낚시대 플릭 미션 중 제한시간 미션 수행을 위한 낚시대 플릭 제한 시간 값
	/// </summary>
	float flickTimer = 0f;
	float flickTimerPowerMode = 0f;
	float flickTimerUpdate = 0f;
	public float ExMaxFlickTime{
		set
		{
			exMaxFlickTime = value;
		}
	}
	
	public float FlickTimer
	{
		get
		{
			return flickTimer;
		}
		set
		{
			flickTimer = value;
		}
	}
	
	/// <summary>
	/// 참치 등급에 따라 달라지는 낚시대 플릭 제한 기본 시간 값
	/// 각 참치 등급 별 PDF 제공 기본적으로 1일 시 1초
	/// </summary>
	public float maxFlickTime = 1f;
	public float MaxFlickTime
	{
		get
		{
			return maxFlickTime;
		}
		set
		{
			maxFlickTime = value;
		}
	}
	
	/// <summary>
	/// 낚시대 플릭 액션 파워 (0 ~ 100)
	/// </summary>
	float actionValue = 0f;
	public float ActionValue
	{
		get
		{
			return actionValue;
		}
	}
	
	/// <summary>
	/// 낚시대 플릭 액션 쿨타임 (Miliseconds)
	/// </summary>
	public int flickCoolTime = 300;
	
	/// <summary>
	/// 낚시대 플릭 제한 시간 필살 최대 횟수
	/// 참치 만렙 시 3회 제공
	/// </summary>
	public int maxFlickCount = 3;
	
	/// <summary>
	/// 낚시대 플릭 제한 시간 체크 On / Off
	/// </summary>
	bool bFlickAction = false;
	public bool FlickActionEnable
	{
		get
		{
			return bFlickAction;
		}
	}
	
	/// <summary>
	/// 낚시대 플릭 제한 시간 체크 쿨타임 체크 변수
	/// </summary>
	int curCoolTime = 0;
	public int FlickCoolTime
	{
		get
		{
			return curCoolTime;
		}
	}
	
	
	/// <summary>
	/// 파워모드 On/Off 체크 변수
	/// </summary>
	bool bPowerMode = false;
	public bool PowerMode
	{
		get
		{
			return bPowerMode;
		}
	}
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	float timer = 0f;
	float actionDelta = 0f;					//액션미터 게이지 차는 양
	
	float helpAddTime = 0f;					//litemap에서 heelp에서 요구할 때 delta값 보다 더 해주는 시간
	
	bool bGauageUp = false;					// false이면 게이지 축소 true면 게이지 확대 (미션 성공 시)
	// Update is called once per frame
	bool pause = false;
	void Update () {
		// While paused, the gauge is frozen unless help talk 14 is playing.
		if(pause && !HelpMgr.Instance().CheckPlayingTalk(14))				return;
		
		// Once the flag is set the gauge stays frozen until other code clears it.
		if(bFlickAction_Before)												return;
		
		if(curCoolTime > 0)
		{
			curCoolTime--;
		}else if(bFlickAction){
			
			if(bPowerMode)	flickTimerUpdate = flickTimerPowerMode;
			else			flickTimerUpdate = flickTimer;
			
			///인벤에서 설명해 줄 때 누르는게 없이는 게이지가 올라가면 안됨
			if(!HelpMgr.Instance().CheckPlayingTalk(14))
			{
				float time = Time.deltaTime;
				
				// Help time is used up before the timer itself advances.
				if(helpAddTime > 0)
				{
					helpAddTime -= time;
				}else{
					timer += time;
				}
			}
			
			// The gauge amount is the percent of the window used. For example, 0.5 s of a 2 s
			// window gives 25.
			actionDelta = 100 * timer / flickTimerUpdate;
			
			// When the window runs out, the flick mode ends, all timers are zeroed, and a cooldown
			// starts that counts down by one each frame.
			if( timer >= flickTimerUpdate )
			{
				bFlickAction = false;
				
				bPowerMode = false;
				timer = 0;
				flickTimerUpdate = flickTimerPowerMode = flickTimer = 0;
				curCoolTime = flickCoolTime;
				
				Player.Instance().UseOneLuckyItem = false;
				
				RF2UI_Control.instance().SetBuffIcon(1, true);
				RF2UI_Control.instance().Buff_Middle_grp[2].SetActive(false);
			}
			
			if(bGauageUp)
			{
				actionValue = actionDelta;
				if(actionValue > 100)
				{
					actionValue = 100;
					bGauageUp = false;
				}
			}else{
				actionValue = 100 - actionDelta;
				if(actionValue < 0)
				{
					actionValue = 0;
				}
			}
		}
	}
	
	public float GetPowerModeTime()
	{
		// The power-mode fraction reaches 1 after a third of the window. It divides by zero once
		// the window is reset to 0.
		float result = timer * 3 / flickTimerUpdate;
		if(result >= 1)		result = 1;
		return result;
	}
	
	float exMaxFlickTime = 0f;			// litemap 도움 액션이 전투에서 동작하기 전 exMaxFlickTime값을 설정해 줘야 한다.
	/// <summary>
	/// 낚시대 플릭 제한 시간 체크 활성화 함수
	/// </summary>
	public void SetFlickActionNew()
	{
		Player pc = Player.Instance();
		
		bFlickAction_Before = true;
		bFlickAction = true;
		flickTimer = maxFlickTime;												// 레어리티 미션 시간
		
		if(pc.UseOneLuckyItem)	flickTimer *= 2;								// 행운의 찌 : 해당 시간이 끝날 때까지 케릭터의 레어리티 제한시간 2배 증가
		
		// The power-mode window is 1.5 times the flick time, truncated to whole seconds, plus the
		// extra time. For example, a 1 s flick gives 1, and 2 s doubled by the lucky item gives 6.
		flickTimerPowerMode = (float)System.Math.Truncate((flickTimer * 1.5f));	// 필살기 시간(레어리티 시간 1.5배)
		
		flickTimerPowerMode += exMaxFlickTime;									// litemap 도움 액션이 전투에서 동작하기 전 exMaxFlickTime값을 설정해 줘야 한다.
		
		timer = 0;
		actionValue = 100;
		bGauageUp = false;
	}
	
	/// <summary>
	/// 기술점을 사용한 필살기 On
	/// </summary>
	public void FlickActionStart()
	{
		bPowerMode = true;
		bGauageUp = false;
		timer = 0;
		helpAddTime = 0;
	}
	
	public void SetAddTime(float time)
	{
		helpAddTime = time;
	}
	
	/// <summary>
	/// 기술점을 사용한 필살기 On
	/// </summary>
	public void FlickChaceForce()
	{
		bFlickAction = true;
		// This forces a 500 s window for both modes.
		flickTimerPowerMode = flickTimer = 500;												// 레어리티 미션 시간
		timer = 0;
		actionDelta = 100/flickTimer;
		actionValue = 100;
		bGauageUp = false;
	}
	
	
	/// <summary>
	/// 전투 씬에 갔다 들어 왔을 경우 낚시대 플릭 제한 시간 체크 멤버 변수 초기화
	/// </summary>
	public void FlickActionReset()
	{
		bFlickAction = false;
		bPowerMode = false;
		bGauageUp = false;
		flickTimer = 0;
		flickTimerPowerMode = 0;
		flickTimerUpdate = 0;
		timer = 0;
		curCoolTime = 0;
		actionValue = 0;
	}
	
	//낚시대 플릭 액션 이 한 번에 2번 누르는 것을 방지하기 위한 Flag
	[System.NonSerialized]
	public bool bFlickAction_Before = false;
	
	///litemap에서 전투씬 나갈때 호출되어 케릭터 상태에 표시된 게이지가 보이는 것을 막는다. 
	public void Pause()
	{
		pause = true;
		if(!HelpMgr.Instance().CheckPlayingTalk(14))
		{
			BattleUI.Instance().flickActionUI.HideFlickGuage();
			BattleUI.Instance().flickActionUI.gameObject.SetActive(false);
		}
	}
	
	///litemap에서 전투씬에 다시 갈때 표시해준다.
	public void Resume()
	{
		pause = false;
		BattleUI.Instance().flickActionUI.ShowFlickGuage();
		BattleUI.Instance().flickActionUI.gameObject.SetActive(true);
	}
}
