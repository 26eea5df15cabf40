/*
 * Eases the camera's pitch and yaw toward targets. Update picks the pitch by game state and the
 * yaw from either the direction to the lure or the rod's angle, clamping yaw to within maxAngle of
 * 180 degrees. LateUpdate then moves the transform part of the way toward those targets. Pause and
 * the cast state freeze it, and ResetCamera restores the rotation recorded in Awake.
 */
#region Using Directives

using UnityEngine;

#endregion

public class CameraControl : MonoBehaviour
{
	public RodControl rodControl;

	public float maxAngle = 5f;

	private Vector2 lastTapPoint;

	private int fingerId;

	private float lastAngle;

	private float rotationTargetY = 180f;

	private float rotationTargetY_last;

	private float rotationTargetX = 29f;

	private float rotationTargetX_last;

	private float rotationVelocity;

	private Quaternion orientRotation;

	private bool bPause;

	public bool Pause
	{
		get
		{
			return this.bPause;
		}
		set
		{
			this.bPause = value;
		}
	}

	private void Awake()
	{
		base.GetComponent<Camera>().clearFlags = CameraClearFlags.Color;
		// Rotation at load, used by ResetCamera.
		this.orientRotation = base.transform.rotation;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (StateManager.Instance() == null)
		{
			return;
		}
		if (StateManager.Instance().gameState == eState.state_Catch || StateManager.Instance().gameState == eState.state_Battle)
		{
			this.rotationTargetX = 24f;
		}
		else
		{
			this.rotationTargetX = 29f;
		}
		if (StateManager.Instance().gameState == eState.state_Battle || StateManager.Instance().gameState == eState.state_Catch || StateManager.Instance().gameState == eState.state_Lure)
		{
			Vector3 lurePosition = LureManager.Instance().lureCon.transform.position;
			Vector3 cameraPosition = base.transform.position;
			Vector3 toLure = lurePosition - cameraPosition;
			// Vector3.Angle is unsigned, from 0 to 180. Example: a lure straight along world -z
			// from the camera gives 90, so the target is 180; at 100 degrees the target of 190 is
			// clamped to 185 with maxAngle 5.
			float angle = Vector3.Angle(Vector3.right, toLure);
			this.rotationTargetY = angle + 90f;
		}
		else if (this.rodControl != null)
		{
			// Subtracts the rod angle every frame, so the target keeps moving until it reaches the
			// clamp.
			this.rotationTargetY -= this.rodControl.GetRodAngleY();
		}
		if (this.rotationTargetY < -this.maxAngle + 180f)
		{
			this.rotationTargetY = -this.maxAngle + 180f;
		}
		else if (this.rotationTargetY >= this.maxAngle + 180f)
		{
			this.rotationTargetY = this.maxAngle + 180f;
		}
	}

	private void CameraRotate(Vector2 tapPos)
	{
		Vector2 normalized = (this.lastTapPoint - tapPos).normalized;
		float direction = Vector2.Dot(normalized, Vector2.right);
		// Angle between the two tap positions as seen from the screen origin, converted to degrees
		// by 57.29578 and signed by the drag's horizontal direction.
		float angle = Vector2.Dot(this.lastTapPoint.normalized, tapPos.normalized);
		if (angle < 1f)
		{
			angle = Mathf.Acos(angle);
			this.rotationTargetY += angle * 57.29578f * direction;
			if (this.rotationTargetY < -this.maxAngle + 180f)
			{
				this.rotationTargetY = -this.maxAngle + 180f;
			}
			else if (this.rotationTargetY >= this.maxAngle + 180f)
			{
				this.rotationTargetY = this.maxAngle + 180f;
			}
		}
	}

	private void LateUpdate()
	{
		if (this.bPause)
		{
			return;
		}
		if (StateManager.Instance() == null)
		{
			return;
		}
		if (StateManager.Instance().gameState == eState.state_Cast)
		{
			return;
		}
		Vector3 eulerAngles = base.transform.eulerAngles;
		float angleX = eulerAngles.x;
		float angleY = eulerAngles.y;
		bool changed = false;
		// Each axis takes one easing step only on a frame where its target differs from last
		// frame's, moving 5% of the way on x and 1% on y.
		if (this.rotationTargetX_last != this.rotationTargetX)
		{
			angleX = Mathf.LerpAngle(eulerAngles.x, this.rotationTargetX, 0.05f);
			this.rotationTargetX_last = this.rotationTargetX;
			changed = true;
		}
		if (this.rotationTargetY_last != this.rotationTargetY)
		{
			angleY = Mathf.LerpAngle(eulerAngles.y, this.rotationTargetY, 0.01f);
			this.rotationTargetY_last = this.rotationTargetY;
			changed = true;
		}
		if (changed)
		{
			eulerAngles.y = angleY;
			eulerAngles.x = angleX;
			base.transform.eulerAngles = eulerAngles;
		}
	}

	public void ResetCamera()
	{
		base.transform.rotation = this.orientRotation;
	}

	public void BlureEnable(bool bEnable)
	{
	}
}
