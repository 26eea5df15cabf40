using UnityEngine;

public class AquariumFish : MonoBehaviour {
	public Transform target;
	float totalTime = 0;
	void Start () 
	{
		Init();
		SetTargetPos();
	}
	
	void Update () 
	{
		float deltaTime = Time.deltaTime;

		totalTime += deltaTime;  //이전시간 누적
		// Picks a new random target every 3 seconds; SetTargetPos resets totalTime to 0.
		if( totalTime >= 3.0f ) //애니메이션이 끝나면 방향바꾸기
		{
			SetTargetPos();
		}
		Vector3 direction = target.position - transform.position;  //움직일 방향설정
		Quaternion quat = Quaternion.LookRotation(direction);      //방향으로 회전
		target.rotation = quat;
		// A rate of 0.2 per second makes the turn gradual, so the fish swims in curves rather than
		// snapping toward the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, deltaTime*0.2f);  //Slerp 회전을 부드럽게 해주는 함수
		// Moves 1 unit per second along the fish's own forward axis.
		transform.Translate( Vector3.forward * deltaTime );
	}
	
	void SetTargetPos()
	{
		if( target == null )
		{
			// The target is a bare GameObject used only as a position and rotation holder, and it
			// is never destroyed here.
			target = new GameObject().transform;
		}
		target.position = GetPos();
		totalTime = 0;
	}
	
	/// <summary>
	/// Random point inside the tank box: x in ±2.2, y in ±4.8, z in ±4.0.
	/// </summary>
	Vector3 GetPos()
	{
		Vector3 pos = new Vector3();
		pos.x = Random.Range(-2.2f, 2.2f);
		pos.y = Random.Range(-4.8f, 4.8f);
		pos.z = Random.Range(-4.0f, 4.0f);
		return pos;
	}
	
	void Init()
	{
		transform.position = GetPos();  //시작위치 랜덤값 조정
		transform.rotation = Random.rotation;  //회전
	}

	public void MakeAquaFish(int fishID){ //ID로 파일 이름 찾아서 물고기 만들기
		RawFishData _data = GlobalData.Instance ().GetFishLoadPathFromID (fishID);
		loadFish (_data);

		// Runs again after the model is loaded so a spawned fish gets a random start pose even if
		// Start has already run.
		Init();
		SetTargetPos();
	}

	//하드코딩으로 넣어줘야 하기 때문에 추가한 번거로운 작업.
	public void loadFish(RawFishData fishData)
	{
		//물고기를 불러오고 적용해주는 작업.
		Transform _Fish = AssetBundleMgr.LoadABPrefab ("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;

		// The rigidbody sits on the prefab's first child; gravity is turned off so the fish does
		// not sink.
		_Fish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false; //중력을 끔
		_Fish.parent = this.transform;
		_Fish.localPosition = Vector3.zero;
		_Fish.localEulerAngles = new Vector3 (0,270,0);
		Vector3 _scale = fishData.fishAlbumScale;
		_Fish.localScale = _scale;

		_Fish.gameObject.GetComponent<FishMaterial>().SetMatrialType( 0 );
		// The model takes this object's layer so the camera that draws the tank also draws it.
		NGUITools.SetLayer(_Fish.gameObject, this.gameObject.layer);

		_Fish.gameObject.SetActive (true);
	}
}
