/*
 * Plays a timed reveal sequence each time the object is enabled. OnEnable stops running tweens and
 * resets every target, and the next Update starts value tweens whose callbacks set alpha by array
 * index, plus a move, two scales and sound stabs. All timing comes from per-tween delays counted
 * from that frame. OnDisable stops and resets the same way and removes any AudioSource on this
 * object.
 */
using UnityEngine;

public class iTween_Rankup : MonoBehaviour {

	public GameObject 	[]	_AlphaTarget = null;
	public GameObject		_AlphaAddGrp = null;
	public GameObject 	[] 	_TransformTarget = null;

	public AudioClip 	[]		_SFXclip;
	private bool		_isOnEnable;

	public GameObject particleGrp;

	private Vector3 	_initValue = Vector3.zero;
	/// <summary>
	/// Start alpha per _AlphaTarget index; TargetInitialization reads it by the same index, so it
	/// needs at least as many entries as _AlphaTarget.
	/// </summary>
	private float		[]		_AlphaEachValue = { 1, 0, 0, 0, 1, 1, 0 };
	private float		_SFXvol;

	private float targetX;

	private void Update(){
		// Starting here rather than in OnEnable defers the tweens by one frame after the reset.
		if(_isOnEnable){
			// Each ValueTo tweens a Vector2 whose x is the _AlphaTarget index (equal in from and
			// to) and y the alpha; e.g. (2,0) to (2,1) fades index 2 in over 0.2 s after 1.2 s,
			// then another tween fades it out from 1.4 s.
			_isOnEnable	= 	false;

			//start show each target animation - position & alpha value & scale ~~
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(0,1), "to",new Vector2(0,0), "time",0.8f, "delay", 0.3f, "onupdate","ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(1,0), "to",new Vector2(1,1), "time",0.23f, "delay", 1.1f, "onupdate","ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(2,0), "to",new Vector2(2,1), "time",0.2f, "delay", 1.2f, "onupdate","ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(2,1), "to",new Vector2(2,0), "time",0.8f, "delay", 1.4f, "onupdate","ChangeAlpha"));
			// ChangeAlpha_BtnGrp sets UIWidget alpha and also activates the target and
			// particleGrp.
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(3,0), "to",new Vector2(3,1), "time",0.16f, "delay", 2.5f, "onupdate","ChangeAlpha_BtnGrp"));
			// The add group ignores x; only y sets its alpha.
			iTween.ValueTo(gameObject, iTween.Hash("from",new Vector2(0,0), "to",new Vector2(0,1), "time",0.1f, "delay", 2.2f, "onupdate","ChangeAddGrp"));

			// Slides target 0 from x = -800, set in TargetInitialization, back to 0.
			iTween.MoveTo(_TransformTarget[0],iTween.Hash("x", 0f, "time",0.6f, "delay", 0, "easetype", "easeOutExpo"));

			// Target 1 starts at scale 2.7, shrinks with elastic easing to 1.5 from 1.1 s, then
			// settles to 1 from 2.0 s.
			iTween.ScaleTo(_TransformTarget[1],iTween.Hash("x", 1.5f, "y", 1.5f, "time",0.9f, "delay", 1.1f, "easetype", "easeOutElastic"));
			iTween.ScaleTo(_TransformTarget[1],iTween.Hash("x", 1f, "y", 1f, "time",0.43f, "delay", 2.0f, "easetype", "easeInOutCubic"));
			//end show each target animation


			//start play SFX - each nums / layer sound / whoosh sound
			_SFXvol =	SettingData.Instance().soundVolume;
			// Volume is read once per run; each Stab plays one clip at its delay, so at least five
			// clips are needed.
			iTween.Stab(gameObject, iTween.Hash("delay",0f, "audioclip",_SFXclip[0], "pitch",1f, "volume", _SFXvol));
			iTween.Stab(gameObject, iTween.Hash("delay",0.13f, "audioclip",_SFXclip[1], "pitch",1f, "volume", _SFXvol));
			iTween.Stab(gameObject, iTween.Hash("delay",1.2f, "audioclip",_SFXclip[2], "pitch",1f, "volume", _SFXvol));
			iTween.Stab(gameObject, iTween.Hash("delay",1.22f, "audioclip",_SFXclip[3], "pitch",1f, "volume", _SFXvol));
			iTween.Stab(gameObject, iTween.Hash("delay",2f, "audioclip",_SFXclip[4], "pitch",1f, "volume", _SFXvol));
			//end play SFX
		}
	}

	private void OnEnable(){
		// iTween Stop & Initializa target
		iTweenStop();
		TargetInitialization();

		// animation Setting ready
		_isOnEnable = true;
	}

	/// <summary>
	/// Same stop and reset as OnEnable, then any AudioSource on this object is removed.
	/// </summary>
	private void OnDisable(){	// destroy SFX
		iTweenStop();
		TargetInitialization();

		if(gameObject.GetComponent<AudioSource>() !=null){
			Destroy(gameObject.GetComponent<AudioSource>());
		}
	}

	private void ChangeAlpha(Vector2 _AlphaValue){
		// The tweened x is truncated to an int index; the target needs a UISprite.
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}

	private void ChangeAlpha_BtnGrp(Vector2 _AlphaValue){
		_AlphaTarget[(int)_AlphaValue.x].SetActive(true);
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UIWidget>().alpha = _AlphaValue.y;

		if(!particleGrp.activeSelf) particleGrp.SetActive(true);
	}

	private void ChangeAddGrp(Vector2 _AlphaValue){
		_AlphaAddGrp.SetActive(true);
		_AlphaAddGrp.GetComponent<UIWidget>().alpha = _AlphaValue.y;
	}

	/// <summary>
	/// The last target is set through UIWidget and then deactivated, all others through UISprite;
	/// the array needs at least one entry.
	/// </summary>
	private void TargetInitialization(){
		for(int i = 0; i < _AlphaTarget.Length; i++){
			if(i == _AlphaTarget.Length - 1) { // btn grp(last one)
				_AlphaTarget[i].GetComponent<UIWidget>().alpha = _AlphaEachValue[i];
			}
			else { // other target
				_AlphaTarget[i].GetComponent<UISprite>().alpha = _AlphaEachValue[i];
			}
		}
		_AlphaTarget[_AlphaTarget.Length-1].SetActive(false);

		_AlphaAddGrp.GetComponent<UIWidget>().alpha = 0;
		_AlphaAddGrp.SetActive(false);

		_TransformTarget[0].transform.localPosition = new Vector3(-800, 0, 0);

		_initValue.Set(2.7f, 2.7f, 1);
		_TransformTarget[1].transform.localScale = _initValue;
	}

	/// <summary>
	/// Stops tweens on this object and on every target, so a re-enable doesn't overlap an earlier
	/// run.
	/// </summary>
	private void iTweenStop(){
		iTween.Stop(gameObject);
		for(int i = 0; i < _AlphaTarget.Length; i++){
			iTween.Stop(_AlphaTarget[i]);
		}
		for(int i = 0; i < _TransformTarget.Length; i++){
			iTween.Stop(_TransformTarget[i]);
		}
	}
}
