using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Transform targetTransform;
	
	Transform thisTransform;
	Vector3 targetPos;
	
	void	 Awake(){}
	// Use this for initialization
	void Start () {
		thisTransform = this.transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// This runs in FixedUpdate, so the first child re-aims at the target's position every
		// physics step.
		targetPos = targetTransform.position;
		thisTransform.GetChild(0).LookAt(targetPos);
	}
}
