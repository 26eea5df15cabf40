/*
 * Per-map settings and helpers on the loaded map object. On Awake it may swap the water material
 * on certain devices. Unless NoUIBattle is set, it also loads the cast-spot prefab, offsets it by
 * a per-map vector and parents it to the map; MapManager later fetches it through getCastSpotMgr.
 * Start plays the map's audio at the stored music volume. The remaining methods pick a normal or
 * hidden-map fish id list by index and filter it by id band and by level against a lure rank. Ids
 * below 500, ids from 500 to 699, and ids of 700 or more form three separate groups.
 */
using UnityEngine;
using System.Collections;

public class MapSetting : MonoBehaviour {
    public int mapIndex;

    public float minDistance;
    public float maxDistance;
    public float gearRatio;
    public float lineSnapDistance;

    /// <summary>
    /// Replacement water material for devices whose model string contains "iPhone3".
    /// </summary>
    public Material lowWaterPrefeb;
    private GameObject castSpot;
    private Vector3 pos;
    private int[] spotArray;

    //waterRootMaterial, spotPosition list have map index order
    string[] waterRootMaterial = new string[]{
        "map01_WaterPlane_prf",
        "map02_WaterPlane_prf",
        "map07_WaterPlane_prf",
        "map03_WaterPlane_prf",
        "map06_WaterPlane_prf",
        "map04_WaterPlane_prf",
        "map05_WaterPlane_prf"
    };

    /// <summary>
    /// Holds three values (x, y, z) per map index, added to the cast spot's first child. Map 6
    /// reads entries 18–20, giving 28, 0, 54.
    /// </summary>
    int[] spotPosition = new int[]{
     0,0,0,
     28,0,482,
     28,0,482,
     28,0,482,
     28,0,482,
     28,0,482,
     28,0,54,
     0,0,0,
     28,0,54,
     28,0,54
    };

    void Awake() {
        // The length check limits the swap to indices 0–6, the ones with a listed water plane
        // name.
        if (SystemInfo.deviceModel.Contains("iPhone3") && mapIndex < waterRootMaterial.Length)
            transform.FindChild(waterRootMaterial[mapIndex]).gameObject.GetComponent<MeshRenderer>().material = lowWaterPrefeb;

        // When NoUIBattle is set, no cast spot is created and getCastSpotMgr returns null.
        if (!RF2UI_Control.instance().NoUIBattle)
        {
            castSpot = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Battle/", "UI_CastSpot_new");
            Vector3 pos = castSpot.transform.GetChild(0).localPosition;
            // Offsets the existing local position rather than replacing it.
            castSpot.transform.GetChild(0).localPosition = new Vector3(pos.x + spotPosition[mapIndex * 3],
            pos.y + spotPosition[mapIndex * 3 + 1],
            pos.z + spotPosition[mapIndex * 3 + 2]);
            castSpot.name = "CastSpot";
            castSpot.transform.parent = transform;
        }
    }

    public GameObject getCastSpotMgr()
    {
        return castSpot;
    }

    void Start() {
        PlaySound();
    }
    public void PlaySound()
    {
        if (SettingData.Instance() != null)
        {
            // Reads the volume from settings each time this runs. Without a SettingData instance
            // nothing plays. The object needs an AudioSource component.
            GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
            GetComponent<AudioSource>().Play();
        }
    }

    public void StopSound()
    {
        if (SettingData.Instance() != null)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    // 일반맵 물고기 목록 출력
    private int[] GetNormapFishID_grp(int mapIndex, bool isOrg)
    {
        // Indices 0–9 map to the ten normal-map lists; any other index returns null.
        int[] fishList = null;

        switch (mapIndex)
        {
            case 0:
                fishList = GlobalData.mapFishID_Normal_1_all;
                break;
            case 1:
                fishList = GlobalData.mapFishID_Normal_2_all;
                break;
            case 2:
                fishList = GlobalData.mapFishID_Normal_3_all;
                break;
            case 3:
                fishList = GlobalData.mapFishID_Normal_4_all;
                break;
            case 4:
                fishList = GlobalData.mapFishID_Normal_5_all;
                break;
            case 5:
                fishList = GlobalData.mapFishID_Normal_6_all;
                break;
            case 6:
                fishList = GlobalData.mapFishID_Normal_7_all;
                break;
            case 7:
                fishList = GlobalData.mapFishID_Normal_8_all;
                break;
			case 8:
				fishList = GlobalData.mapFishID_Normal_9_all;
				break;
			case 9:
				fishList = GlobalData.mapFishID_Normal_10_all;
				break;
        }

        return fishList;
    }

    // 히든맵 물고기 목록 출력
    private int[] GetExmapFishID_grp(int mapIndex, bool isOrg)
    {
        // Same mapping, but for the hidden-map lists that MapFishInfo also uses.
        int[] fishList = null;

        switch (mapIndex)
        {
            case 0:
                fishList = GlobalData.mapFishID_Ex_1_all;
                break;
            case 1:
                fishList = GlobalData.mapFishID_Ex_2_all;
                break;
            case 2:
                fishList = GlobalData.mapFishID_Ex_3_all;
                break;
            case 3:
                fishList = GlobalData.mapFishID_Ex_4_all;
                break;
            case 4:
                fishList = GlobalData.mapFishID_Ex_5_all;
                break;
            case 5:
                fishList = GlobalData.mapFishID_Ex_6_all;
                break;
            case 6:
                fishList = GlobalData.mapFishID_Ex_7_all;
                break;
            case 7:
                fishList = GlobalData.mapFishID_Ex_8_all;
                break;
		  	case 8:
				fishList = GlobalData.mapFishID_Ex_9_all;
				break;
			case 9:
				fishList = GlobalData.mapFishID_Ex_10_all;
				break;
        }

        return fishList;
    }

    // 루어 등급에 따른 잡을 수 있는 물고기 list
    public ArrayList GetFishListwithRankGlu(int rank, int mapIndex, int mapMode)
    {
        ArrayList resultlist = new ArrayList();
        int[] fishList = null;
        bool check_org = false;
        // mapMode 0 selects the normal list and mapMode 1 selects the hidden list.
        switch (mapMode)
        {
            case 0:
                fishList = GetNormapFishID_grp(mapIndex, check_org);
                break;

            case 1:
                fishList = GetExmapFishID_grp(mapIndex, check_org);
                break;
        }

        // Rank sets a level window [k, temp_k]. Below rank 3 the window is rank-2..rank+2. At rank
        // 3 or 4 it is rank-2..4. At rank 5 it is 3..5, and from rank 6 up it is rank-1..rank. For
        // example, rank 1 gives -1..3, so levels 0–3; rank 4 gives 2..4; rank 7 gives 6..7.
        int k = rank - ((rank < 6) ? 2 : 1);
        int temp_k = rank;
        if (rank < 3)
        {
            temp_k += 2;
        }
        else if (rank < 5)
        {
            temp_k = 4;
        }

        for (int i = 0; i < fishList.Length; i++)
        {
            // Ids with no data are skipped. Only regular ids under 500 that fall inside the window
            // are kept, as boxed ints.
            FishData fd = GlobalData.Instance().GetFishDataOriginal(fishList[i]);
            if (fd != null)
            {
                int fishid = 0;
                //조건 : k <= f(물고기등급) <= temp_k && 물고기가 네임드가 아니면
                if (fd.level >= k && fd.level <= temp_k
                    && fd.id < 500)
                {
                    fishid = (int)fd.id;
                    resultlist.Add(fishid);
                }
            }
        }
        return resultlist;
    }

    // 루어 등급에 따른 잡을 수 있는 네임드 물고기 list
    public ArrayList GetNamedFishListGlu(int lure_rank, int mapIndex)
    {
        ArrayList resultlist = new ArrayList();

        // Always reads the hidden-map list, whatever mode the caller is in.
        int[] fishList = GetExmapFishID_grp(mapIndex, true);

        for (int i = 0; i < fishList.Length; i++)
        {
            FishData fd = GlobalData.Instance().GetFishDataOriginal(fishList[i]);
            int fishid = 0;

            // Keeps ids 500–699 whose level does not exceed the lure rank. No lower level bound
            // applies.
            if (fd.id >= 500
                && fd.id < 700
                && fd.level <= lure_rank)
            {
                fishid = (int)fd.id;
                resultlist.Add(fishid);
            }
        }
        return resultlist;
    }

    // 루어 등급에 따른 잡을 수 있도 보스 list
    public ArrayList GetBossFishList(int lure_rank, int mapIndex, int mapMode)
    {
        ArrayList resultlist = new ArrayList();

        int[] fishList = null;
        // mapMode 0 or 1 chooses the list, as in GetFishListwithRankGlu.
        if (mapMode == 0)
            fishList = GetNormapFishID_grp(mapIndex, true);
        else if (mapMode == 1)
            fishList = GetExmapFishID_grp(mapIndex, true);

        for (int i = 0; i < fishList.Length; i++)
        {
			FishData fd = GlobalData.Instance().GetFishDataOriginal(fishList[i]);
            int fishid = 0;
			// Only ids of 700 and up with a level up to the lure rank qualify. This is the same id
			// band that MapFishInfo trims from its fish count.
			if( fd.id >= 700 && fd.level <= lure_rank ) 
			{
				fishid = (int)fd.id;
	            resultlist.Add(fishid);
			}
        }
		
        return resultlist;
    }
}
