using UnityEngine;

public class Fish_Preview : MonoBehaviour {
	public Camera	preViewCamera;			//Preview용 카메라
	public GameObject	CatchItem;			//물고기가 아닌 아이템을 낚으면 보여줄 3D모델
	public Transform	Rod_Edge;			//낚시대 끝의 Transform
	public Transform	Line_Point;			//낚싯줄의 Transform
	public AnimationClip[] fish_jumpAni;	//물고기가 줄이 팽팽할 때 점프하는 7종의 Limit_ani
	public AnimationClip[] fish_resultAni;	//전투가 끝나고 낚은 물고기가 월드로 보여질 때 보여지는 7종의 Limit_ani
	
	static Fish_Preview inst = null;
	static public Fish_Preview Instance()
	{
		if( inst == null ){
			inst =  FindObjectOfType(typeof(Fish_Preview)) as Fish_Preview;
		}
		
		return inst;
	}
	
	int m_iSelectAni_Idx =  -1;		//Result UI에 보여질 매시 이름을 Grap하기 위해서 사용
	
	//카메라 줌인 애니메이션에 필요한 변수들
	float m_CameraZoomInTime = 0;
	float m_CameraZoomInTime_Limit = 0;
	
	// 낚은게 아이템 일 때를 체크
	bool b_Item = false;
	
	string strAniName2 = string.Empty;
	int m_iFishId = 0;					//FishData.id를 가지고 있는 변수
	public FishLineRender _fishLineRender;
	public Transform Lure;
	public Transform CameraPivot;
	// Use this for initialization
	void Start () {
		m_iSelectAni_Idx = -1;
		
		bCanScript = false;
	}
	
	// Update is called once per frame
	bool bCanScript = false;
	void Update () {
		
		//카메라를 가져오지 못해서 부득이하게 Update에서 처리함
		if(bCanScript == false)
		{
			GameObject CameraObj;
			CameraObj = GameObject.FindGameObjectWithTag("MapCamera");
			if(CameraObj != null)
			{
				bCanScript = true;
			}
			return;
		}
		
		//배틀 상태이면 게이지 물고기를 보여주고 아니면 숨김
		if(StateManager.Instance().gameState == eState.state_Battle)
		{
			ShowOn();
		}
		
		if(StateManager.Instance().gameState != eState.state_Battle)
		{
			ShowOff();
		}
		
		//라이브맵의 Camera를 가져온 후에 Update 실행
	    try
		{
			if(trf_BatttleFish != null)
			{
				trf_BatttleFish.LookAt(Rod_Edge);
				// After LookAt, this adds 270 to the y component of the rotation quaternion and
				// uses the result as Euler angles.
				trf_BatttleFish.Rotate(new Vector3(trf_BatttleFish.rotation.x, trf_BatttleFish.rotation.y + 270, trf_BatttleFish.rotation.z));
		
				if(m_bIsZoomInAniDone == false)
				{
					if((m_iSelectAni_Idx >= 0)&&(b_Item == false)){
						// The hooked fish is hidden and the camera zooms out when its jump clip
						// ends, or when the elapsed time reaches that clip's length, whichever
						// comes first.
						if((trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == false)||(m_CameraZoomInTime >= m_CameraZoomInTime_Limit)){
							
							trf_BatttleFish.gameObject.SetActive(false);
							m_iSelectAni_Idx = -1;
							// This hands the line ends back to the lure and line point. They were
							// pointed at the fish model when it was shown.
							_fishLineRender.lineSpot[2] = Lure;
							_fishLineRender.lineSpot[1] = Line_Point;
							CameraPivot.GetChild(0).GetComponent<Animation>().Play("C_ZoomOut_Ani_new");
							m_CameraZoomInTime_Limit = 0;
							m_CameraZoomInTime = 0;
							m_bIsZoomInAniDone = true;
						}
					}else if(b_Item == true){
						m_bIsZoomInAniDone = true;
						m_bIsZoomOutAniDone = true;
					}
				}else{
					if(m_bIsZoomOutAniDone == false){
						if((trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == false)){
							m_bIsZoomOutAniDone = true;
						}
					}
				}
		
				m_CameraZoomInTime += Time.deltaTime;
			}
		}catch{}
		
		//코드최적화 후에 카메라줌아웃이 제대로 안되서 추가함
		if((int)StateManager.Instance().gameState == (int)eState.state_Battle_Ready)
		{
			try
			{
				if(CameraPivot.childCount > 0)
				{
					// In battle-ready state the field of view is restored to 60. It is set
					// directly unless an idle zoom-out was requested, in which case the zoom-out
					// clip plays once.
					if (CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView<(60) ) {
				
						if(RF2UI_Control.instance().m_bIdleZoomOut == false)
						{
							CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = 60;
						}
				
						if(!CameraPivot.GetChild(0).GetComponent<Animation>().isPlaying && 
								RF2UI_Control.instance().m_bIdleZoomOut == true)
						{	
							CameraPivot.GetChild(0).GetComponent<Animation>().Play("C_ZoomOut_Ani");
							m_CameraZoomInTime_Limit = 0;
							RF2UI_Control.instance().m_bIdleZoomOut = false;
						}
					}
				}
			}catch{
				CameraPivot.GetChild(0).GetComponent<Animation>().Stop();
				Debug.Log("Error C_ZoomOut_Ani Play!!!!!!!!!");
				CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = 60;
			}
		}else if(m_bIsZoomInAniDone == true && m_bIsZoomOutAniDone == true)
		{
			//파워미터 줌인,아웃 처리
			if((StateManager.Instance().gameState == eState.state_Battle)&&(CameraPivot.GetChild(0).GetComponent<Animation>().isPlaying == false))
			{
				GameData gamedata = GameData.Instance();
				Player pcharacter = Player.Instance();
				
				// This is the line tension as a fraction of the player's tension. It can exceed 1,
				// which gives a field of view below 10.
				float Ratio1 = gamedata.Tension / pcharacter.Tension;
				
				if(FlickActionManager.Instance().PowerMode)
				{
					if(m_fPowerZoomValue < 1f)
					{
						// Power mode eases the zoom in over about half a second and clamps it at
						// 1.
						m_fPowerZoomValue += Time.deltaTime * 2f;
						if(m_fPowerZoomValue > 1f)
						{
							m_fPowerZoomValue = 1f;
						}
					}
				}else{
					if(m_fPowerZoomValue > 0f)
					{
						// Leaving power mode drops the zoom faster than it rose: 0.1 per frame
						// plus twice the frame time, floored at 0.
						m_fPowerZoomValue -= 0.1f;
						m_fPowerZoomValue -= Time.deltaTime * 2f;
						if(m_fPowerZoomValue < 0f)
						{
							m_fPowerZoomValue = 0f;
						}
					}
				}
				
				// The camera follows whichever is larger, the tension zoom or the power-mode zoom,
				// so power mode can only tighten the view.
				float ZoomValue = Mathf.Max(Ratio1,m_fPowerZoomValue);
				
		    	try
		    	{
		      		if(CameraPivot.childCount > 0 )
			  		{
						// Field of view runs from 40 at zoom 0 down to 10 at zoom 1. For example,
						// a zoom of 0.5 gives 40 - 15 = 25.
						CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = 40 - (30 * ZoomValue);	
			  		}
			  	}catch{}
			}
		}
	}
	
	void ShowOff(){
		RF2UI_Control.instance().ShowOffGaugeFish();
	}
	
	void ShowOn()
	{
		int ShowType = 0;//0이면 아이템 1이면 물고기 
		string objName = string.Empty;
		
		RF2UI_Control.instance().TensionGague_grp.Lable_FishName.text = FishManager.Instance().FishData.Fishname;
		m_iFishId = (int)FishManager.Instance().FishData.id;
		//물고기 이외에 보물 상자 이런 것을 걸렸을 경우 ShowType = 0을 리턴으로 주고, 걸린것이 물고기면 ShowType = 1을 리턴으로 준다.
		//objName는 아이템은 아이템이 가지고 있는 prefab의 이름으로 되며 물고기면 물고기 model의 이름으로 출력
		if(m_iFishId >= 900)
		{
			RF2UI_Control.instance().SetTensionFishGrade(99);		//집어넣은 수치가 아이템을 표현하는 숫자
			
			ShowType = 0;
			switch(m_iFishId)
			{
				case 900:
					objName = "Can";
					break;
				case 901:
					objName = "Pearl";
					break;
				case 902:
					objName = "TreasureBox";
					break;
				case 903:
					objName = "Bottle";
					break;
				default:
					break;
			}
		}else{
			ShowType = 1;
			objName = "FS_";
			
			// For example, id 7 gives FS_007 and id 12 gives FS_012.
			objName += m_iFishId.ToString("000");	//000 = 물고기 이름에 표현되는 자릿수(1자리 숫자는 001, 2자리는 012, 3자리는 3자리)
		}
		
		RF2UI_Control.instance().ShowOnGaugeFish(ShowType, objName, m_iFishId);
	}
	
	Transform trf_BatttleFish = null;										// 배틀에서 사용된 낚은 물고기나 아이템을 Result UI에서 보여주기 위해 자기자신을 복제한 변수
	
	//배틀이 끝난 후 보상화면 UI가 보여질 때 낚은 물고기에 대한 데이터(배틀에서 보여졌던 물고기 1초에 1번씩 점프, 카메라 줌인아웃 효과)
	public void ShowOnBattleFishOrItem()
	{
		// Any previous model is destroyed first, so only one catch model exists at a time.
		ShowOffBattleFishOrItem();
		
		m_bIsZoomInAniDone = false;
		m_bIsZoomOutAniDone = false;
		
		m_fPowerZoomValue = 0f;
		
		int ModelType = (int)FishManager.Instance().FishData.id;
		// id를 가지고 모델종류를 판단후  모델을 가져온다.
		if(ModelType >= 900)
		{
			RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.SetShowFaceCamera(false);
			
			b_Item = true;
			switch(ModelType)
			{
				case 900:
					trf_BatttleFish = Instantiate<Transform>(CatchItem.transform.FindChild("Can"));
					break;
				case 901:
					trf_BatttleFish = Instantiate<Transform>(CatchItem.transform.FindChild("Pearl"));
					break;
				case 902:
					trf_BatttleFish = Instantiate<Transform>(CatchItem.transform.FindChild("TreasureBox"));
					break;
				case 903:
					trf_BatttleFish = Instantiate<Transform>(CatchItem.transform.FindChild("Bottle"));
					break;
				default:
					break;
			}
		}else{
			RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.SetShowFaceCamera(true);
			b_Item = false;
			
			RawFishData rawFishData = GlobalData.Instance().GetFishLoadPathFromID(ModelType);		//로드하는 물고기 모델의 ID
			
			// An item id outside 900 to 903 leaves the model null, and the next line then throws.
			trf_BatttleFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", rawFishData.prefabPath).transform;
			trf_BatttleFish.GetChild(0).GetComponent<Rigidbody>().useGravity =  false;
			trf_BatttleFish.GetChild(0).GetComponent<Animation>().playAutomatically = false;
			
			m_iSelectAni_Idx = (int)rawFishData.index;
			m_CameraZoomInTime_Limit = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.length;
			
			LiftAniManager.Instance().MakeLiftFish();
		}
		
		trf_BatttleFish.gameObject.SetActive(true);
		trf_BatttleFish.parent = Line_Point;
		trf_BatttleFish.position = Line_Point.position;
		float	fMagnification_0_25f = 0.25f;			//Line_Point 가 보여지는 스케일(크기)
		
		// The model is parked just below the line point at a quarter of its scale, then turned
		// toward the rod tip.
		trf_BatttleFish.localPosition = new Vector3(0, -0.04f, -0.02f);
		trf_BatttleFish.localScale *= fMagnification_0_25f;
		trf_BatttleFish.LookAt(Rod_Edge);
		trf_BatttleFish.Rotate(new Vector3(trf_BatttleFish.rotation.x, trf_BatttleFish.rotation.y - 100, trf_BatttleFish.rotation.z));
		
		//물고기가 들어있는 3D 모델의 Animation 셋팅
		try
		{
			if(b_Item == false && trf_BatttleFish.GetChild(0).GetComponent<Animation>() != null)
			{
				//물고기일 때는 1초당 1번의 속도로 점프 뛰는 Animation 설정
				trf_BatttleFish.GetChild(0).GetComponent<Animation>()[trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name].speed = 10;
				// The third underscore-separated part of the fish clip name is matched against the
				// fourth part of each jump clip name. If several match, the last one is used.
				string[] strTemp = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name.Split('_');
				string resultFishAni_SubStr_3 = strTemp[2];
				string resultFishAni_SubStr_3_Temp = string.Empty;
				
				for(int i = 0; i < fish_jumpAni.Length; ++i)
				{
					resultFishAni_SubStr_3_Temp = fish_jumpAni[i].name.Split('_')[3];
					if(resultFishAni_SubStr_3.Equals(resultFishAni_SubStr_3_Temp))
					{
						trf_BatttleFish.GetChild(0).GetComponent<Animation>().AddClip(fish_jumpAni[i], fish_jumpAni[i].name);
						strAniName2 = fish_jumpAni[i].name;
					}
				}
				
				trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip = trf_BatttleFish.GetChild(0).GetComponent<Animation>().GetClip(strAniName2);	
				trf_BatttleFish.GetChild(0).GetComponent<Animation>().Play();
				
		        m_CameraZoomInTime = 0;
				m_CameraZoomInTime_Limit = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.length;
				
				// Both line ends are attached to the fish model's second child, so the line
				// follows the fish while it jumps.
				_fishLineRender.lineSpot[1] = _fishLineRender.lineSpot[2] = trf_BatttleFish.GetChild(0).GetChild(1).transform;
				CameraPivot.GetChild(0).GetComponent<Animation>().Play("C_ZoomIn_Ani_new");
			}else if(b_Item == true){
				trf_BatttleFish.gameObject.SetActive(false);
			}
		}catch{}
	}
	
	public void ShowOffBattleFishOrItem()
	{
		if(trf_BatttleFish != null)
		{
			//물고기가 힘들어해서 3D 모델이 숨겨질 때 Animation도 다시 원상 복귀
			try
			{
				if(trf_BatttleFish.GetChild(0).GetComponent<Animation>() != null)
				{
					trf_BatttleFish.GetChild(0).GetComponent<Animation>()[trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name].speed = 1;
				}
			
				Destroy(trf_BatttleFish.gameObject);
				trf_BatttleFish = null;
				m_iSelectAni_Idx = -1;
			}catch{
				Destroy(trf_BatttleFish.gameObject);
				trf_BatttleFish = null;
				m_iSelectAni_Idx = -1;
			}
		}
	}
		
	/// <summary>
	/// This returns the result clip whose fourth name part equals the third part of the given clip
	/// name, or null if none matches.
	/// </summary>
	public AnimationClip GetResultFishAni(string orgClipName)
	{
		string[] strTemp = orgClipName.Split('_');
		string resultFishAni_SubStr_3 = strTemp[2];
		string resultFishAni_SubStr_3_Temp = string.Empty;
		
		for(int i = 0; i < fish_resultAni.Length; ++i)
		{
			resultFishAni_SubStr_3_Temp = fish_resultAni[i].name.Split('_')[3];
			if(resultFishAni_SubStr_3.Equals(resultFishAni_SubStr_3_Temp))
			{
				return fish_resultAni[i];
			}
		}
		
		return null;
	}
	
	
	
	//파워미터 줌을 위해 추가됨
	float m_fPowerZoomValue = 0f;
	
	//카메라 줌인 애니메이션 이 처리가 되었는지를 판단하는 변수
	bool m_bIsZoomInAniDone = false;
	bool m_bIsZoomOutAniDone = false;

}
