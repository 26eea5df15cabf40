using UnityEngine;

/// <summary>
/// Coins flying from a price icon to the coin counter when an aquarium fish is sold. One copy of
/// the prefab is made per sale and placed beside the reward effects at the UI root, so _EndPos
/// (inside the prefab) lies on the counter; the copy removes itself once every coin has landed.
/// </summary>
public class VFX_GetCoin : MonoBehaviour
{
    public GameObject[] _Target;
    public Transform _EndPos;
    public UILabel labCoin;
    public float _Time = 0.5f;
    public float _EchoDelay = 0.05f;       // gap between two coins leaving
    public AudioClip _SFXclip;

    int landed;

    /// <summary>
    /// coin is the sale reply's coins (SC), which the player keeps as the coin balance.
    /// </summary>
    public void ShowEffect(Vector3 pos, int coin)
    {
        Player.Instance().GetTempCoins = coin;
        labCoin.text = "+" + coin.ToString();
        labCoin.transform.position = pos;
        landed = 0;

        for (int i = 0; i < _Target.Length; i++)
        {
            _Target[i].transform.position = pos;
            _Target[i].SetActive(true);
            iTween.MoveTo(_Target[i], iTween.Hash(
                "position", _EndPos.position,
                "time", _Time,
                "delay", _EchoDelay * i,
                "easetype", "easeInQuad",
                "oncomplete", "TargetOncomplete",
                "oncompletetarget", gameObject,
                "oncompleteparams", _Target[i]));
        }

        iTween.Stab(gameObject, iTween.Hash("audioclip", _SFXclip, "pitch", 1f, "volume", SettingData.Instance().soundVolume));
    }

    void TargetOncomplete(GameObject target)
    {
        target.SetActive(false);
        landed++;
        if (landed >= _Target.Length)
        {
            Destroy(gameObject);
        }
    }
}
