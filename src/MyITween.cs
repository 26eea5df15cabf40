/*
 * On enable, fades this object's UISprite from alpha 0 to 1 over 1.5 seconds through ChangeAlpha,
 * looping as loopType says; disabling stops the value tween.
 */
using UnityEngine;

public class MyITween : MonoBehaviour
{
	
	public iTween.LoopType loopType;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	
	void ChangeAlpha(float alpha)
	{
		gameObject.GetComponent<UISprite>().alpha = alpha;
	}
	
	void OnEnable()
	{
		iTween.ValueTo (gameObject, iTween.Hash("from",0 , "to", 1 ,  "time", 1.5 ,"onupdate", "ChangeAlpha"  ,"looptype",loopType.ToString() ));
	}
	
	void OnDisable()
	{
		iTween.Stop(gameObject, "value");
	}
}
