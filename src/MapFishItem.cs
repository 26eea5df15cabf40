/*
 * Shows one fish in an album grid. SetInfo looks up the fish data, labels it, and picks grade
 * icons from the id range and the fish level. loadFish then spawns the fish model under FishPoint,
 * places and scales it from the album values, and tints it by caught state. SetInfo stores the
 * caught flag before calling loadFish, which reads it.
 */
using UnityEngine;

public class MapFishItem : MonoBehaviour {

	public UILabel		labFishName;
	public UISprite 	sprGradeLow;
    public UISprite sprGradeHigh;
    public UISprite sprRareIcon;
    public UISprite sprDash;

	public Transform	FishPoint;
	private bool m_bIsCatch;

	void Start () {
		
	}
	
    public void SetInfo(int fishID, bool isCatch)
    {
        RawFishData fishData = GlobalData.Instance().GetFishLoadPathFromID(fishID);
        m_bIsCatch = isCatch;

		labFishName.text = fishData.Fishname;

        // Regular fish show a grade range around their level, clamped to 0..6. Below level 5 the
        // range starts two lower, and from level 4 up it ends one higher instead of two. For
        // example, level 3 gives 1–5, level 5 gives 5–6, and level 6 gives 6–6, which shows a
        // single icon.
        int fishGrade = (int)fishData.level;
        int startGrade = fishGrade - (fishGrade < 5 ? 2 : 0);
        int endGrade = fishGrade + (fishGrade >= 4 ? 1 : 2);

        if (startGrade < 0)
            startGrade = 0;
        if (endGrade > 6)
            endGrade = 6;

        // Ids below 500 show the grade range. Ids from 500 up show only their own level plus the
        // rare icon.
        if (fishID < 500)
        {
            sprGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName(startGrade);
            if (startGrade == endGrade)
            {
                sprGradeHigh.gameObject.SetActive(false);
                sprDash.gameObject.SetActive(false);
            }
            else
            {
                sprGradeHigh.spriteName = GlobalData.Instance().getGradeSmallIconName(endGrade);
                sprGradeHigh.gameObject.SetActive(true);
                sprDash.gameObject.SetActive(true);
            }
            sprRareIcon.gameObject.SetActive(false);
        }
        else
        {
            sprGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName(fishGrade);
            sprGradeHigh.gameObject.SetActive(false);
            sprDash.gameObject.SetActive(false);
            sprRareIcon.gameObject.SetActive(true);
        }
		loadFish(fishData);
    }

	public void loadFish( RawFishData fishData ) {
        Transform fish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;
        // Gravity is turned off on the first child's Rigidbody so the model is not pulled away
        // from its album position.
        fish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
        fish.parent = FishPoint;
        fish.localPosition = fishData.fishAlbumPosition;
        fish.localEulerAngles = fishData.fishAlbumRotation;
        Vector3 originScale = fishData.fishAlbumScale;
        // Album models are drawn at 60% of their stored album scale.
        originScale = originScale * 0.6f;
        fish.localScale = originScale;
        // Material type 0 is used for caught fish and type 2 for uncaught fish.
        if (m_bIsCatch)
            fish.gameObject.GetComponent<FishMaterial>().SetMatrialType(0);
        else
            fish.gameObject.GetComponent<FishMaterial>().SetMatrialType(2);
        // Moves the model and every descendant onto FishPoint's layer, so it renders with whatever
        // draws that layer.
        SetLayerRecursively(fish.gameObject, FishPoint.gameObject.layer);
        fish.gameObject.SetActive(true);
	}

    /// <summary>
    /// Walks the transform tree depth-first. A null object stops the walk, and null children are
    /// skipped.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
