/*
 * Plays the box bounce sound once, passing either 1 or the inspector-set lightPitch as the second
 * argument to the sound manager.
 */
using UnityEngine;

public class GotchaSound : MonoBehaviour {
	public float	lightPitch;

	public void BoxBounceSound() {
		SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.BoxBounce, 1);
	}
	
	public void BoxBounceLightSound() {
		SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.BoxBounce, lightPitch);
	}
}
