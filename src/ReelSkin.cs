/*
 * Shows one of five reel and handle skins by switching named children on and off under two
 * objects: element 0 holds the reel sprites and element 1 the handle. Each has an idle group and a
 * flick group with one child per skin. SetSkin shows the chosen idle pair and hides every flick,
 * SetChanceSkin shows the matching flick pair, and SetNomalSkin goes back through SetSkin. The
 * parent of element 0 is what gets shown and scaled, while rotation applies to the handle object.
 */
using UnityEngine;

public class ReelSkin : MonoBehaviour
{
    public int skinType = 0;
    public GameObject[] reelObject_grp; // reel, handle

    /// <summary>
    /// Applies the skin type saved in settings in Awake.
    /// </summary>
    void Awake()
    {
        skinType = SettingData.Instance().reelSkinType;
        SetSkin(skinType);
    }

    void Start()
    {

    }

    public void SetSkin(int type)
    {
        skinType = type;
        // Five skins are assumed: children must be named Reel_00 to Reel_04 and Handle_00 to
        // Handle_04, and the flick groups need at least five children.
        for (int i = 0; i < 5; i++)//릴 전체 타입 갯수
        {
            if (i == type)
            {
                reelObject_grp[0].transform.FindChild("Reel_Idle").FindChild("Reel_0" + i).gameObject.SetActive(true);
                reelObject_grp[1].transform.FindChild("Handle_Idle").FindChild("Handle_0" + i).gameObject.SetActive(true);
            }
            else
            {
                reelObject_grp[0].transform.FindChild("Reel_Idle").FindChild("Reel_0" + i).gameObject.SetActive(false);
                reelObject_grp[1].transform.FindChild("Handle_Idle").FindChild("Handle_0" + i).gameObject.SetActive(false);
            }

            reelObject_grp[0].transform.FindChild("Reel_Flick").GetChild(i).gameObject.SetActive(false);
            reelObject_grp[1].transform.FindChild("Handle_Flick").GetChild(i).gameObject.SetActive(false);
        }
    }

    public void SetChanceSkin()
    {
        for (int i = 0; i < 5; i++)//릴 전체 타입 갯수
        {
            if (i == skinType)
            {
                reelObject_grp[0].transform.FindChild("Reel_Flick").FindChild("Reel_0" + i).gameObject.SetActive(true);
                reelObject_grp[1].transform.FindChild("Handle_Flick").FindChild("Handle_0" + i).gameObject.SetActive(true);
            }
            else
            {
                reelObject_grp[0].transform.FindChild("Reel_Flick").FindChild("Reel_0" + i).gameObject.SetActive(false);
                reelObject_grp[1].transform.FindChild("Handle_Flick").FindChild("Handle_0" + i).gameObject.SetActive(false);
            }
        }
    }

    public void SetNomalSkin()
    {
        SetSkin(skinType);
    }

    public void SetReelEnable(bool bShow)
    {
        reelObject_grp[0].transform.parent.gameObject.SetActive(bShow);
    }

    public void SetReelScale(Vector3 mScale)
    {
        reelObject_grp[0].transform.parent.transform.localScale = mScale;
    }

    /// <summary>
    /// Rotate adds to the current rotation, while SetReelEulerAngles sets it absolutely.
    /// </summary>
    public void SetRotateReel(Vector3 mRotate)
    {
        reelObject_grp[1].transform.Rotate(mRotate);
    }

    public void SetReelEulerAngles(Vector3 mEulerAngles)
    {
        reelObject_grp[1].transform.eulerAngles = mEulerAngles;
    }

    /// <summary>
    /// Applies the alpha to every skin's idle and flick sprites, so switching skins keeps the same
    /// alpha.
    /// </summary>
    public void SetReelAlpha(float mAlpha)
    {
        for (int i = 0; i < 5; i++)//릴 전체 타입 갯수
        {
            reelObject_grp[0].transform.FindChild("Reel_Idle").FindChild("Reel_0" + i).gameObject.GetComponent<UISprite>().alpha = mAlpha;
            reelObject_grp[1].transform.FindChild("Handle_Idle").FindChild("Handle_0" + i).gameObject.GetComponent<UISprite>().alpha = mAlpha;

            reelObject_grp[0].transform.FindChild("Reel_Flick").GetChild(i).gameObject.GetComponent<UISprite>().alpha = mAlpha;
            reelObject_grp[1].transform.FindChild("Handle_Flick").GetChild(i).gameObject.GetComponent<UISprite>().alpha = mAlpha;
        }
    }
}
