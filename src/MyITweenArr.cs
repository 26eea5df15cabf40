/*
 * Fades each sprite in go_obj in turn from alpha 0 to 1. Enabling stops old tweens and sets a
 * flag, and the next Update starts one value tween per object. Each tween's Vector2 carries the
 * array position in x and the alpha in y for ChangeAlpha.
 */
using UnityEngine;

public class MyITweenArr : MonoBehaviour
{
	
	public iTween.LoopType loopType;
	public GameObject[] go_obj;
	private bool bEnable;
	
	void ChangeAlpha(Vector2 alpha)
	{
		int tmp = (int)alpha.x;
		go_obj[tmp].GetComponent<UISprite>().alpha = alpha.y;
	}
	
	void OnEnable()
	{
		iTween.Stop(gameObject);
		bEnable = true;
	}
	
	void OnDisable()
	{
		iTween.Stop(gameObject);
	}

	void Update()
	{
		if(bEnable == true)
		{
			bEnable = false;
			for(int i = 0 ; i < go_obj.Length ; i++)
			{
				// Delays grow by the 1.5-second duration, so object 2 starts at 3 seconds, just as
				// object 1 finishes.
				iTween.ValueTo (gameObject, iTween.Hash("from",new Vector2(i , 0) , "to", new Vector2( i , 1) ,  "time", 1.5 ,"onupdate", "ChangeAlpha"  ,"looptype",loopType.ToString(), "delay", i * 1.5f ));
			}
		}
	}
}
