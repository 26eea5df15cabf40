using UnityEngine;

/// <summary>
/// Turns frame-to-frame accelerometer change into rod pitch and yaw, detects casting flicks, and
/// during battle swings the rod toward the lure.
/// </summary>
public class RodControl : MonoBehaviour
{
	public const int rodNoMove = 0;
	public const int rodMoveUp = 1;
	public const int rodMoveDown = 2;
    
	// 전체 낚싯대 제어 변수
	public Transform 	rodEdgePos; // 낚시대 끝 Transform.
	public Transform 	lurePos; // 릴 Transform.
	public GUIText		castPowerTxt;
    
	int		rodState = rodNoMove;
    
    // 낚싯대 흔드는 모션 처리 변수.
    float 	xlength;
	float 	ylength;
	float 	zlength;
	
	// 낚시대 회전 변수.
	public float 	fSpeed = 0.5f;
	float	Velocity;

	// 낚시대 리턴 각도 리미트 변수, 카메라 리턴 각도 리미트 변수.
	public float	maxTurnLean = 50;
	public float	maxTilt = 50;
	
	// 스무딩 변수.
	public float	sensitivity = 10;
    
    // 낚시대 캐스팅 변수.
	public float	castThreshold = 30;

	// 기타 내부 변수.
	Vector3 	euler = Vector3.zero;
	Vector3 	lastAcceleration = Vector3.zero;
	
	bool bPause = false;
	bool bCast = false;
	
	
	
	public bool	Pause
	{
		get { return	bPause; }
		set { bPause = value; }
	}
	
	public bool IsCast
	{
		get { return bCast; }
		set { bCast = value; }
	}


    private void Start()
    {
        // 아이패드 처리.
		if(SystemInfo.deviceModel == "iPad")
		{
			// On iPad a weaker flick is enough to count as a cast.
			castThreshold = 20f;
		}
	
	
		// Seeds lastAcceleration with a world position rather than a reading, so the first frame's
		// rates are meaningless.
		lastAcceleration = lurePos.position;
	}

	private void Update() 
	{
		if(bPause) {
			return;
		}
		
		Vector3 	currentAcceleration = Input.acceleration;
	
		// 델타 타임.
		float timeSlice = Time.deltaTime;
		
		// x, y, z 축 길이 연산 수행.
		xlength = ( lastAcceleration.x - currentAcceleration.x )/ timeSlice;
		ylength = ( lastAcceleration.y - currentAcceleration.y )/ timeSlice;
		zlength = ( lastAcceleration.z - currentAcceleration.z )/ timeSlice;
	
		// 단순 pitch, roll 방식.
		float	lastEulree = euler.x;
		
		//low Pass Filter
		if(xlength == 0) 
		{
			currentAcceleration.x = lastAcceleration.x;
		}
		// Each frame moves 8% of the way toward the target angle, which smooths out noise.
		euler.y = Mathf.Lerp(euler.y, currentAcceleration.x * maxTurnLean, 0.08f);
		
		//low Pass Filter
		if(ylength == 0)
		{
			currentAcceleration.y = lastAcceleration.y;
		}
		euler.x = Mathf.Lerp(euler.x, -currentAcceleration.y * maxTilt, 0.08f);
		
		//low Pass Filter
		if(zlength == 0)
		{
			currentAcceleration.z = lastAcceleration.z;
		}
		
		// 유니티 오일러 때문에 낚시대가 Pitch 각도가 음수로 가면 카메라가 반대로 움직여야 했기 때문.
		if(euler.x < 0.0f)
		{
			// Pitch is clamped to 0..90.
			euler.x = 0.0f;
		}
		
		// 피칭은 90도 까지만.
		if(euler.x > 90)
		{
			euler.x = 90;
		}
		

		eState curState = StateManager.Instance().gameState;
		if(curState == eState.state_Battle) 
		{
			Vector3		rodLureVector = rodEdgePos.position - this.transform.position;
			Vector3		lureLureVector = lurePos.position - this.transform.position;
			
			rodLureVector.y = 0;
			lureLureVector.y = 0;
			
			float 	angle = Vector3.Angle(rodLureVector, lureLureVector);
			int		flag = 1;
			
			// The 0.4 margin sets which side the rod swings to once the tip passes the lure along
			// x.
			if(rodEdgePos.position.x > lurePos.position.x + 0.4f)
			{
				flag = -1;
			}
			
			euler.z = Mathf.SmoothDampAngle(euler.z, angle * 2*flag, ref Velocity, 0.15f);
		}
		
		// 낚시대가 약간이라도 움직임이 발생하는 순간부터 변경된 처리 값을 기준으로..
		float pichLean = lastEulree - euler.x;
		// Rod state changes only when pitch moves more than 1 degree in a frame.
		if( Mathf.Abs(pichLean) > 1)
		{
			if(pichLean < 0)
			{
				rodState = rodMoveUp;
			}
			else
			{
				rodState = rodMoveDown;
			}
            
			lastEulree = euler.x;
		}
		else
		{
			rodState = rodNoMove;
		}

    
		// 낚시대 회전 부분.
		Quaternion target = Quaternion.Euler(euler);
		// Sensitivity 10 is above 1, so Lerp clamps it and the rod snaps straight to the target.
		transform.rotation = Quaternion.Lerp(transform.rotation, target, sensitivity);

	
		lastAcceleration = currentAcceleration;
		
	}

    public bool CheckCast()
    {
        Vector3 acc = new Vector3(xlength, ylength, zlength);

        float accMagnitude = acc.magnitude;
        // Only a flick that drops y and raises z counts; the magnitude must then exceed
        // castThreshold.
        if(ylength > -2f || zlength < 3f)
        {
        	return false;
        }
        
        accMagnitude = Mathf.Abs(accMagnitude);
        if(accMagnitude > castThreshold)
        {
            lurePos.GetChild(0).position = lurePos.position;
         	SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.RodCast, false);
            return true;
            
        }
        
        return false;
    }
    
    public void SetCast()
    {
        IsCast = false;
        lurePos.GetChild(0).position = lurePos.position;
        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.RodCast, false);
    }
    
    public void Reset()
    {
    	euler = Vector3.zero;
		lastAcceleration = Vector3.zero;
		
		rodState = rodNoMove;
		
		transform.rotation = Quaternion.identity;
    }
    
    //무빙 확인.
    public float GetRodAngleX()
    {
    	// Doubled pitch; RodManager halves it again before choosing a frame.
    	return euler.x * 2;
    }
    
    //회전 연출 후 돌림.
    public float	GetRodAngleY()
    {
    	return euler.y; 
    }
    
    public int	GetRodState()
    {
    	return rodState;
    }
}
