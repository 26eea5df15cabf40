/*
 * Loads the equipped lure model, parents it under this physics body and links the two through this
 * object's hinge joint, then hands the model to lureControl. The same body can also be tied to the
 * rod tip's spring joint, reattached to the lure after being hidden, or linked to another body.
 */
using UnityEngine;

public class LureManager : MonoBehaviour
{
	public GameObject lureObject;
	static LureManager inst = null;
	public lureControl lureCon;
	
	public static LureManager Instance()
	{
		if(inst == null)
			inst = FindObjectOfType(typeof(LureManager)) as LureManager;
		return inst;
	}
	
	public LureData lureData;
	
	void Awake()
	{
		// lureCon is set here, before Start, because SetLureType passes the model to it.
		lureCon = GetComponent<lureControl>();
	}
	
	// Use this for initialization
	void Start ()
	{
		transform.rotation = Quaternion.identity;
		SetLureType();
	}
	
	public void SetLureType()
	{
        lureData = Player.Instance().GetEquippedLureData();
        // Without an equipped lure, the first inventory lure is used.
        if (lureData == null)
            lureData = Player.Instance().Inventory.GetLureDataFromIndex(0);

        // A model is loaded only when none exists; later calls only rescale and relink it.
        if (lureObject == null)
        {
            lureObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);

			lureObject.transform.parent = this.transform;
            // Both the rigidbody and the transform get the anchor position, so physics and
            // transform agree.
            lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
			lureObject.transform.position = transform.position;
			lureObject.transform.Rotate(-90.0f,180.0f,0.0f);
		}
		
		lureObject.transform.localScale = Vector3.one * 0.6f;
		GetComponent<Rigidbody>().GetComponent<HingeJoint>().connectedBody = lureObject.GetComponent<Rigidbody>();
		lureCon.SetLureObject(lureObject);
		
	}
	
	public void ChangeLure()
	{
		if(lureObject != null)
		{
			Destroy(lureObject);
		}
		// Destroy is deferred to the end of the frame, so the reference is cleared here to make
		// SetLureType load the new model at once.
		lureObject = null;
		transform.rotation = Quaternion.identity;
		SetLureType();
	}
	
	public void EnableLureBody()
	{
		lureObject.transform.parent = this.transform;
        lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
		lureObject.transform.position = transform.position;
        if(!lureObject.activeSelf) lureObject.SetActive(true);
		GetComponent<Rigidbody>().GetComponent<HingeJoint>().connectedBody = lureObject.GetComponent<Rigidbody>();
		
		GetComponent<Rigidbody>().useGravity = true;
		// Velocities are zeroed so the reattached lure does not carry motion from before.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Collider>().isTrigger = false;
	}

    /// for rival battle
    public void SetFishObject(Rigidbody body)
    {
        GetComponent<Rigidbody>().GetComponent<HingeJoint>().connectedBody = body;
    }
	
	public void LureShot()
	{
		lureCon.Cast();
	}

	public void DisableObject()
	{
		Support.SetActiveRecursively(lureObject, false);
		transform.rotation = Quaternion.identity;
	}

	public void EnableObject()
	{
		Support.SetActiveRecursively(lureObject, true);
		EnableLureBody();
		lureCon.ResetLurePos();
	}

	public void ConnectRodEdge(bool bConnect)
	{
		if(bConnect)
		{
			// Motion is zeroed first, so the body is at rest when it is linked to the rod tip's
			// spring; detaching resets its local rotation instead.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			lureCon.rodEdge.GetComponent<SpringJoint>().connectedBody = GetComponent<Rigidbody>();
		}
		else
		{
			lureCon.rodEdge.GetComponent<SpringJoint>().connectedBody = null;
			transform.localRotation = Quaternion.identity;
		}
	}
}
