/*
 * Chooses which lure effects show: in battle, only the small smoke effect is active; otherwise,
 * the electric and large smoke effects are active.
 */
using UnityEngine;

public class VFX_LureParticle : MonoBehaviour {

	public ParticleSystem _LureElectric_EFF;
	public ParticleSystem _LureSmoke_EFF;
	public ParticleSystem _LureSmokeSmall_EFF;
	
	public bool _isBattle;
	
	
	void Start()
	{
		// Running OnEnable again at Start reapplies the choice after other components' Awake and
		// OnEnable calls could set _isBattle.
		OnEnable();
	}
	void OnEnable () 
	{
		if( _isBattle == true)
		{
			_LureElectric_EFF.gameObject.SetActive(false);
			_LureSmoke_EFF.gameObject.SetActive(false);
			_LureSmokeSmall_EFF.gameObject.SetActive(true);
		}else
		{
			_LureElectric_EFF.gameObject.SetActive(true);
			_LureSmoke_EFF.gameObject.SetActive(true);
			_LureSmokeSmall_EFF.gameObject.SetActive(false);	
		}	
	}
}
