using UnityEngine;

/// <summary>
/// Logs distinct markers from Awake, OnEnable and OnDisable to show when each lifecycle event
/// fires.
/// </summary>
public class Test : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Awake()
    {
        Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
    }

    void OnEnable()
    {
        Debug.Log("EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE");
    }

    void OnDisable()
    {
        Debug.Log("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDD");
    }

}
