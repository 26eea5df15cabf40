/*
 * Moves the lure's physics body according to the game state on each physics step. Cast starts a
 * throw: gravity is turned off, the collider becomes a trigger, and LureShot plays at 1.5x speed.
 * The throw ends through EndShot on any trigger contact or after 2.1 s, and EndShot switches
 * StateManager to state_Lure. Outside a throw, FixedUpdate holds the body near rodEdge in
 * idle-like states, freezes it and records its height during Lure and Battle, and lifts it toward
 * the rod during Catch and Result. SetLurePosition places the body using the ratio of the new cast
 * distance to the previous one.
 */
using UnityEngine;

public class lureControl : MonoBehaviour
{
	public Transform rodEdge;
	public float	lineLength = 1.2f;
	public float	catchLineLength;
	public Rigidbody	dummyBody;

    private GameObject lureObject;
	private Vector3		force;
	private float		distance;
	/// <summary>
	/// Last height of the body. It is updated in Lure and Battle and used as the base for the 0.04
	/// lift steps in Catch and Result.
	/// </summary>
	private float		savedLength;
	private int			selectedLure;

	private bool	bShot;
	private float	shotTimer;
	private bool	bLureCollision;

	public bool Shot
	{
		set { bShot = value; }
	}

	public bool LureCollision
	{
		get { return bLureCollision; }
		set { bLureCollision = value; }
	}

	void Awake()
	{
	}
		
	void Start()
	{
	}
	
	void Update()
	{
	}

	void FixedUpdate()
	{ 
		if (transform == null){
			return;
		}
		
		// 캐스팅 중...
		if (bShot)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the 2.1 s timeout counts
			// physics time.
			shotTimer += Time.deltaTime;
			lureObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			
			if (shotTimer > 2.1f)
			{
				EndShot();
			}
		}
		else
		{
			// 릴감는중에는 줄길이 체크에서 빼고... ㅠㅠ
			eState state = StateManager.Instance().gameState;
			
			if (state == eState.state_Idle || state == eState.state_None || state == eState.state_Reward || state == eState.state_Failed) // 대기
			{
				Vector3 pos = GetComponent<Rigidbody>().position;
				pos -= rodEdge.position;
				var sqlen = pos.sqrMagnitude;
				
				// Compares the squared offset with lineLength and scales by lineLength/sqlen. For
				// example, offset (0,0,2) gives sqlen 4, which is above 1.2, so it is scaled by
				// 0.3 to (0,0,0.6).
				if (sqlen > lineLength)
				{
					pos *= lineLength / sqlen;
					GetComponent<Rigidbody>().position = rodEdge.position + pos;
					GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
			}
			else if (state == eState.state_Lure || state == eState.state_Battle)
			{
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				
				GetComponent<Rigidbody>().velocity = Vector3.zero;

	            Vector3 pos = GetComponent<Rigidbody>().position;
	            // Recorded on every step so the Catch lift starts from the last Lure or Battle
	            // height.
	            savedLength = pos.y;
			}
			else if (state == eState.state_Catch || state == eState.state_Result)
			{
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

				GetComponent<HingeJoint>().connectedBody.velocity = Vector3.zero;
				GetComponent<HingeJoint>().connectedBody.angularVelocity = Vector3.zero;

				Vector3 pos = transform.position - rodEdge.position;
				var sqlen = pos.sqrMagnitude;

                Vector3 temppos = GetComponent<Rigidbody>().position;
	
				// While the squared distance to rodEdge exceeds 0.35 and the body is below y -0.9,
				// each step raises it to 0.04 above savedLength, drops its vertical velocity and
				// puts it under rodEdge in x and z. For example, starting from -1.2 it passes -0.9
				// after 8 steps, at -0.88.
				if (sqlen > 0.35f)
				{
					if (transform.position.y < -0.9f)
					{
						temppos.y = savedLength + 0.04f;
						savedLength = temppos.y;
	             		GetComponent<Rigidbody>().position = temppos;
						
						Vector3 subtemp = GetComponent<Rigidbody>().velocity;
						subtemp.y = 0;
						GetComponent<Rigidbody>().velocity = subtemp;
						
						temppos = rodEdge.position;
						temppos.y = GetComponent<Rigidbody>().position.y;
	                	GetComponent<Rigidbody>().position = temppos;
					}
					else
						savedLength = temppos.y;
				}
				else
					savedLength = temppos.y;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (bShot)
			EndShot();
		
		// bLureCollision is only ever set here; callers clear it through the LureCollision setter.
		if (StateManager.Instance().gameState == eState.state_Battle)
			bLureCollision = true;
	}
	
	void EndShot()
	{
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.LureFall, false);

		bShot = false;
		GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

		lureObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		
		GetComponent<Animation>().Stop();

		ParticleManager.Instance().lureFalll.Show();
		ParticleManager.Instance().lureFalll.particleScale(0.5f);

		// Ending the throw always moves the game to state_Lure.
		StateManager.Instance().ChangeState(eState.state_Lure);
	}
	
	public void SetLureObject(GameObject lure)
	{
		lureObject = lure;
	}

	public void Cast()
	{
		bShot = true;
		shotTimer = 0f;

		lureObject.GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().useGravity = false;

		// 투척중 몸체 넘어가는것을 방지하기 위하여...
		GetComponent<Collider>().isTrigger = true;

		GetComponent<Animation>()["LureShot"].speed = 1.5f;
		GetComponent<Animation>().Play();
	}

	public void SetCastDistance()
	{
		distance = GameData.Instance().Distance;
	}

	public void ResetLurePos()
	{
		Vector3 pos = GetComponent<Rigidbody>().position - rodEdge.position;
		var sqlen = pos.sqrMagnitude;

		if (sqlen > lineLength)
		{
			pos *= lineLength / sqlen;
			GetComponent<Rigidbody>().position = rodEdge.position + pos;

			Vector3 temp = GetComponent<Rigidbody>().velocity;
			temp.y = 0;
		}
		
		// The separate lure object is snapped onto this body and given gravity again. The collider
		// also stops being the trigger that Cast made it.
		lureObject.transform.position = GetComponent<Rigidbody>().position;
		lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
		lureObject.GetComponent<Rigidbody>().useGravity = true;

		GetComponent<Collider>().isTrigger = false;
		
		distance = 0;
	}

	public void SetLurePosition(int dir, float dirv)
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;

		float newDist = GameData.Instance().Distance;

		// distance must hold the previous GameData distance, set by SetCastDistance or an earlier
		// call. For example, going from 10 to 12 scales the offset from rodEdge by 1.2.
		var posScale = newDist / distance;

		distance = newDist;

		Vector3 pos = GetComponent<Rigidbody>().position - rodEdge.position;
		pos *= posScale;

		Vector3 targetPos = rodEdge.position + pos;
		targetPos.y = GetComponent<Rigidbody>().position.y;
		

		// The sideways shift by dirv applies only beyond distance 10: dir 1 adds to x, dir 2
		// subtracts, and other values do nothing.
		if (newDist > 10.0f)
		{
			if (dir == 1)
			{
				targetPos.x += dirv;
			}
			else if (dir == 2)
			{
				targetPos.x -= dirv;
			}
		}

		// x is capped at 1.0 on map 0 and at 2.2 on map 1, and z is floored at -12. y is then
		// fixed at -1.2, replacing the height copied above.
		if (GameData.Instance().mapIndex == 0)
		{
			if (targetPos.x > 1.0f)
				targetPos.x = 1.0f;
		}
		else if (GameData.Instance().mapIndex == 1)
		{
			if (targetPos.x > 2.2f)
				targetPos.x = 2.2f;
		}

		if (targetPos.z < -12f)
			targetPos.z = -12f;

		targetPos.y = -1.2f;
		// Sets the transform position directly, not the Rigidbody position.
		transform.position = targetPos;
	}
}
