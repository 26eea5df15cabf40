/*
 * Owns the rod model. It loads the equipped rod prefab when none is assigned, parents the model to
 * this object, and attaches the rod-tip transform to the model's last bone so the tip follows it.
 * During battle, Update maps RodControl's pitch to a frame of the model's animation clip and plays
 * the short segment between the current and wanted frames, one segment at a time. Casting, pause
 * and reset calls are passed on to the RodControl on the same object.
 */
using UnityEngine;

public class RodManager : MonoBehaviour
{
    /// <summary>
    /// Path from the rod model root to the tip bone that rodEdge is parented to.
    /// </summary>
    private const string lastBoneName = "Root/Bone01/Bone02/Bone03/Bone04/Bone05/Bone06/Bone07/Bone08/Bone09/Bone10";
    private const string rodObjectName = "Bone01";
    
    // 낚싯줄 게임 오브젝트.
    public GameObject fishLine;
    public Transform rodEdge; // 낚싯대 끝 지점.
    public Transform boatPos; // 보트 엔진의 포지션.

	public GameObject rodObject;
	public RodData  rodData;
    public int rodIndex;
    
    private RodControl rodControl;

    /// <summary>
    /// Frame index last played toward; it is compared with the wanted index to decide whether a new
    /// segment is needed.
    /// </summary>
    private int curAniFrame = 0;
    
    private static RodManager	inst = null;
    /// <summary>
    /// Finds the scene's RodManager on the first call and caches it.
    /// </summary>
    public static RodManager	Instance()
	{
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(RodManager)) as RodManager;
		}
		return	inst;
	}
	
	private Vector3 edgePosition;
	
	
    void Awake()
    {
        rodControl = GetComponent<RodControl>();
    }
    
    void Start()
    {
		// Saves the tip's starting position so ChangeRod can put it back.
		edgePosition = rodEdge.transform.position;
		
        SetRodType();
     	Animation morphAni = rodObject.GetComponent<Animation>();
        if(morphAni == null) {
        }
        // Registers frames 1 to 7 of the default clip as "ani" and plays it.
        morphAni.AddClip(morphAni.clip, "ani", 1, 7);
        if(!morphAni.Play("ani")) {
        }

    }
    
    void Update()
    {
        eState curState = StateManager.Instance().gameState;
        if(curState == eState.state_Battle) 
        {
            // GetRodAngleX returns pitch times 2, so halving gives the pitch in degrees, and each
            // 4.5 degrees is one frame step. Example: pitch 45 gives index 10, and pitch 90 gives
            // 20.
            float newRodAngleX = rodControl.GetRodAngleX() * 0.5f;
            
            int wantedFrame = (int)(newRodAngleX / 4.5f);
            // 하나의 간극을 간직한 상태에서 유지하도록.
            if(curAniFrame == wantedFrame)
            {
                return;
            }
            
            // A new segment waits until the previous one finishes; curAniFrame changes only when a
            // segment starts.
            if(rodObject.GetComponent<Animation>().isPlaying) 
            {
                return;
            }
            else 
            {
                if(curAniFrame < wantedFrame) 
                {
                    // Rising pitch plays frames 7+current to 7+wanted at 0.3 speed; for example,
                    // going from 2 to 5 plays frames 9 to 12.
                    rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani3", curAniFrame +7, wantedFrame +7);
                    rodObject.GetComponent<Animation>()["ani3"].speed = 0.3f;
                    rodObject.GetComponent<Animation>().Play("ani3");
                }
                else 
                {
                    // Falling pitch plays the mirrored range 48-current to 48-wanted; for example,
                    // going from 5 to 2 plays frames 43 to 46.
                    rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani3",20 - curAniFrame +28, 20- wantedFrame +28);
                    rodObject.GetComponent<Animation>().Play("ani3");
                }
                
                curAniFrame = wantedFrame;
            }
        }

	}

    public void ChangeState(eState state)
    {
    }
    
    /// <summary>
    /// Same frame stepping as Update, without the battle-state check.
    /// </summary>
    public void RodAnim()
    {
        float newRodAngleX = rodControl.GetRodAngleX() * 0.5f;
        
        int wantedFrame = (int)(newRodAngleX / 4.5f);
        // 하나의 간극을 간직한 상태에서 유지하도록.
        if(curAniFrame == wantedFrame)
        {
            return;
        }
        
        if(rodObject.GetComponent<Animation>().isPlaying) 
        {
            return;
        }
        else 
        {
            if(curAniFrame < wantedFrame) 
            {
                rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani3", curAniFrame +7, wantedFrame +7);
                rodObject.GetComponent<Animation>()["ani3"].speed = 0.3f;
                rodObject.GetComponent<Animation>().Play("ani3");
            }
            else 
            {
                rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani3",20 - curAniFrame +28, 20- wantedFrame +28);
                rodObject.GetComponent<Animation>().Play("ani3");
            }
            
            curAniFrame = wantedFrame;
        }


    }
    
    // 리절트 애니메이션의 타입에 맞는 애니메이션을 처리.
    public void SetRodAnimLevel(int level)
    {
        // Level 0 removes the "ani" clip, and level 1 plays frames 7 to 10 as "ani2" and stops
        // everything else. Level 2 goes back from "ani2" to frames 1 to 7, but only if "ani2"
        // exists.
        if(level == 0) 
        {
            rodObject.GetComponent<Animation>().RemoveClip("ani");
        }
        else if(level == 1) 
        {
            rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani2", 7, 10);
            rodObject.GetComponent<Animation>().Play("ani2", PlayMode.StopAll);
        }else if(level == 2) 
        {
            if(rodObject.GetComponent<Animation>().GetClip("ani2") == null) 
            {
                return;
            }
            
            rodObject.GetComponent<Animation>().RemoveClip("ani2");
            rodObject.GetComponent<Animation>().AddClip(rodObject.GetComponent<Animation>().clip, "ani", 1, 7);
            rodObject.GetComponent<Animation>().Play("ani", PlayMode.StopAll);
        }
    }

	public void SetRodType() 
	{
        // Loads the equipped rod only when rodObject is null; an assigned model is reused and just
        // repositioned.
        if(rodObject == null)
        {
            rodData = Player.Instance().GetEquippedRodData();
            rodObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
            
            // 좌표 문제 때문에 90도 추가 회전시키기 위해서..(지름길)
            rodObject.transform.Rotate(0, -90, 0);
        }

        // Bone01 오브젝트는 낚시대 중간 그림 무게 중심의 위치에 놓여짐.
        // 인형의 낚시대의 포지션이 갱신 될 수 있기 때문에 갱신.
        rodObject.transform.position = transform.position;

        // n반 rod slave를 편하게 하기 위해서..
        rodEdge.parent = rodObject.transform.Find(lastBoneName).transform;
        // Done after the tip is attached, so the tip moves with the rod under this object.
        rodObject.transform.parent = transform;
	}
	
	/// <summary>
	/// The tip is unparented before the old model is destroyed, because destroying a GameObject
	/// also destroys its children. Then SetRodType loads the equipped rod and the start clip plays
	/// again.
	/// </summary>
	public void ChangeRod()
	{
		// 낚싯대를 굴러 갈 끝 Transform 의 부모 연결 해제.
		rodEdge.transform.parent = null;
		
		// 리셋에 유리.
		rodEdge.transform.position = edgePosition;
		 
		// Clears RodControl's angles and rotation so the new rod starts level.
		rodControl.Reset();
		
		
		// 남아있는 낚싯대를 터뜨림.
		if(rodObject != null) {
			Destroy(rodObject);
		}
		rodObject = null;
		
		
		SetRodType();
		
     	Animation morphAni = rodObject.GetComponent<Animation>();
        if(morphAni == null) {
        }
        morphAni.AddClip(morphAni.clip, "ani", 1, 7);
        if(!morphAni.Play("ani")) {
        }
	}

	public GameObject GetSelectedRod()
	{
		return null;
	}

	public int GetRodType()
	{
		return 0;
	}
	
	// 캐스트 체크 함수 호출, 유혹 거리 조율.
	public bool CheckCast()
	{
		// Reports the flag kept by RodControl and runs no new motion check.
		return rodControl.IsCast;
	}
	
	public void SetCast()
	{
		rodControl.SetCast();
	}
	
	public void SetCastState(bool isCast)
	{
		rodControl.IsCast = isCast;
	}
	
	public void Pause()
	{
		// Pausing stops RodControl's Update, so the rod holds its last rotation.
		rodControl.Pause = true;
	}
	
	public void Resume()
	{
		rodControl.Pause = false;
	}

}
