/*
 * Restarts the particle system on every enable. OnEnable rewinds it to time zero, and the next
 * Update plays it.
 */
using UnityEngine;

public class iTween_ParticleSystem : MonoBehaviour {
		public ParticleSystem _ParticleSystem;
		private bool _isEnable;

		void Start () {
				_ParticleSystem.Stop();
		}
		void Update () {
				if(_isEnable){
						_isEnable = false;
						_ParticleSystem.Play();
				}
				
		}
		void OnEnable(){
				_isEnable = true;
				_ParticleSystem.Simulate(0, false, true);
		}
}
