/*
 * Animates a UISlider between values with iTween and shows the thumb object only while the value
 * lies strictly between 0 and 1.
 */
using UnityEngine;

public class FeverGauge : MonoBehaviour 
{
	UISlider slider;
	public GameObject thum;
	public float duration;
	
	void Awake()
	{
		slider = transform.GetComponent<UISlider>();
	}
	
	void OnDisable()
	{
		iTween.Stop(gameObject);	
	}
	
	public void SetValue(float _value)
	{
		slider.value = _value;
		thum.SetActive(_value > 0f && _value < 1f);
	}
	
	public void SetChangeValue(float toValue)
	{
		if(slider == null)
		{
			slider = transform.GetComponent<UISlider>();
		}
        // Stopping first leaves one tween driving the slider; its Vector2 y runs from the current
        // to the target value and reaches SetValue through ChangeValue.
        iTween.Stop(gameObject);
		float fromValue = slider.value;	

		if(fromValue != toValue)
		{
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", new Vector2(0f, fromValue),
				"to", new Vector2(0f, toValue),
				"time", duration,
				"delay", 0f,
				"onupdate", "ChangeValue"
			)); 
		}
	}
	
	void ChangeValue(Vector2 _value)
	{
		SetValue(_value.y);
	}
}
