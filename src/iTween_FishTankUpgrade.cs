using UnityEngine;

/// <summary>
/// The fish tank upgrade effect: the tank pops to size, a light flashes over it and the new
/// level badge bounces in. It plays each time the object is switched on and switches itself off
/// at the end, so the next upgrade can play it again.
/// </summary>
public class iTween_FishTankUpgrade : MonoBehaviour
{
    public GameObject[] _AlphaTarget;       // [0] light flash (UISprite)
    public GameObject[] _TransformTarget;   // [0] tank, [1] level badge

    public AudioClip[] _SFXclip;
    private float _SFXvol;

    private bool _isOnEnable;

    private void Update()
    {
        // The tweens start on the first Update after OnEnable has reset the targets.
        if (_isOnEnable)
        {
            _isOnEnable = false;

            iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "delay", 0f, "easetype", "easeOutBack", "islocal", true));
            iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1f, "y", 1f, "time", 0.4f, "delay", 0.3f, "easetype", "easeOutElastic", "islocal", true));

            // The flash comes up in 0.1 s once the tank is nearly full size and fades over 0.5 s.
            iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 0), "to", new Vector2(0, 1), "time", 0.1f, "delay", 0.2f, "onupdate", "ChangeAlpha"));
            iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 1), "to", new Vector2(0, 0), "time", 0.5f, "delay", 0.3f, "onupdate", "ChangeAlpha", "oncomplete", "DeactiveFinished"));

            _SFXvol = SettingData.Instance().soundVolume;
            iTween.Stab(gameObject, iTween.Hash("delay", 0f, "audioclip", _SFXclip[0], "pitch", 1f, "volume", _SFXvol));
        }
    }

    private void OnEnable()
    {
        iTweenStop();
        TargetInitialization();
        _isOnEnable = true;
    }

    /// <summary>
    /// iTween.Stab leaves an AudioSource on this object; it is removed here.
    /// </summary>
    private void OnDisable()
    {
        iTweenStop();
        TargetInitialization();

        if (gameObject.GetComponent<AudioSource>() != null)
        {
            Destroy(gameObject.GetComponent<AudioSource>());
        }
    }

    private void ChangeAlpha(Vector2 _AlphaValue)
    {
        _AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
    }

    private void DeactiveFinished()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The tank starts oversized and shrinks to 1; the badge starts at 0 and grows.
    /// </summary>
    private void TargetInitialization()
    {
        _AlphaTarget[0].GetComponent<UISprite>().alpha = 0;
        _TransformTarget[0].transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        _TransformTarget[1].transform.localScale = Vector3.zero;
    }

    private void iTweenStop()
    {
        iTween.Stop(gameObject);
        for (int i = 0; i < _TransformTarget.Length; i++)
        {
            iTween.Stop(_TransformTarget[i]);
        }
    }
}
