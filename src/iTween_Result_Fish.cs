using UnityEngine;

/// <summary>
/// Effects of the battle result's fish view: the close-up face camera, shown for fish and hidden
/// for caught items, and the white flash as the fish is lifted out of the water.
/// </summary>
public class iTween_Result_Fish : MonoBehaviour
{
    public GameObject _FaceCamera_grp;
    public UISprite _WhiteOut_Sprite;
    public float _WhiteOutTime = 0.5f;

    public void SetShowFaceCamera(bool bShow)
    {
        _FaceCamera_grp.SetActive(bShow);
    }

    /// <summary>
    /// The screen turns white at once and clears over _WhiteOutTime.
    /// </summary>
    public void WhiteOut()
    {
        iTween.Stop(gameObject);
        _WhiteOut_Sprite.gameObject.SetActive(true);
        _WhiteOut_Sprite.alpha = 1f;
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _WhiteOutTime, "onupdate", "ChangeWhiteAlpha", "oncomplete", "WhiteOutFinished"));
    }

    private void ChangeWhiteAlpha(float alpha)
    {
        _WhiteOut_Sprite.alpha = alpha;
    }

    private void WhiteOutFinished()
    {
        _WhiteOut_Sprite.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        iTween.Stop(gameObject);
        _WhiteOut_Sprite.gameObject.SetActive(false);
    }
}
