/*
 * Plays random ambient map clips on this object's AudioSource, with random pauses between them.
 * Update alternates between a waiting phase that counts up sndTimer and a playing phase that waits
 * for the clip to end. After each clip the next gap is set to 3 to 8 seconds.
 */
using System;
using UnityEngine;

public class MapAudioPlayer : MonoBehaviour
{
	public AudioClip[] mapSnd;

	private float sndTimer;

	private bool sndPlay;

	private float nextSndTime = 5f;

	private void Start()
	{
		if (SettingData.Instance() != null)
		{
			base.GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
		}
	}

	private void Update()
	{
		// The volume is checked every frame, so a change to musicVolume takes effect even while a
		// clip plays.
		if (SettingData.Instance() != null && base.GetComponent<AudioSource>().volume != SettingData.Instance().musicVolume)
		{
			base.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
		}
		if (this.sndPlay)
		{
			if (!base.GetComponent<AudioSource>().isPlaying)
			{
				this.sndPlay = false;
				this.sndTimer = 0f;
				this.nextSndTime = 3f + UnityEngine.Random.value * 5f;
			}
			return;
		}
		this.sndTimer += Time.deltaTime;
		if (this.sndTimer >= this.nextSndTime)
		{
			// Random.value can be 1, which rounds to an index equal to Length, so the index is
			// clamped to the last clip; with 4 clips the values 0 to 4 can occur and 4 becomes 3.
			int num = Mathf.RoundToInt(UnityEngine.Random.value * (float)this.mapSnd.Length);
			if (num >= this.mapSnd.Length)
			{
				num = this.mapSnd.Length - 1;
			}
			base.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
			base.GetComponent<AudioSource>().clip = this.mapSnd[num];
			base.GetComponent<AudioSource>().Play();
			this.sndPlay = true;
		}
	}
}
