/*
 * Each frame, sizes this sprite to the parent's BoxCollider: its height becomes the collider's y
 * size truncated to a whole number, and its local position becomes the collider's center.
 */
using UnityEngine;

public class Friend_ScrollBtn : MonoBehaviour {
	
	private int _SpritezHeight;
	private Vector3 _SpritePos = Vector3.zero;
	
	void Update () 
	{
		_SpritezHeight = (int)transform.parent.gameObject.GetComponent<BoxCollider>().size.y;
		gameObject.GetComponent<UISprite>().height = _SpritezHeight;
		
		_SpritePos = transform.parent.gameObject.GetComponent<BoxCollider>().center;
		gameObject.transform.localPosition = _SpritePos;
	}
}
