/*
 * Plays one sound effect through the sound manager, either at once or after counting down delay
 * seconds frame by frame. Starting playback again or disabling the object stops any pending
 * countdown, and setting Cancel during the wait suppresses the sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EffectPlayer : MonoBehaviour 
{
	public SoundManager.eSoundIndex playClip;
	public float delay;
	[Range(0, 1.0f)]
	public float pitch;
	public bool playOnEnable;

	public bool Cancel { get; set; }

	void OnEnable()
	{
		if (playOnEnable)
			StartCoroutine(PlaySound());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void Play()
	{
		StopAllCoroutines();
		StartCoroutine(PlaySound());
	}

	public void PlayNow()
	{
		StopAllCoroutines();
		SoundManager.Instance().PlaySndOne(playClip, 1);
	}

	IEnumerator PlaySound()
	{
		float dtime = delay;
		
		Cancel = false;
		
		// Always waits at least one frame, even when delay is zero or negative.
		yield return null;
		dtime -= Time.deltaTime;
		while (dtime > 0)
		{
			yield return null;
			dtime -= Time.deltaTime;
		}
		
		if (!Cancel)
			SoundManager.Instance().PlaySndOne(playClip, 1);
	}

}
