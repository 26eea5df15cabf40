/*
 * Shows the caught fish on a lift stage. It picks a big or small display for the current fish id,
 * places a fish model under the matching spawn point, hooks the model to a fish line, then plays a
 * root animation whose end triggers cleanup and a switch to a result state. ShowFishLift clones a
 * scene template and plays it at once. MakeLiftFish instead loads the model from an asset bundle
 * ahead of time, and ShowFishLiftNew later plays it using the size flag MakeLiftFish stored. The
 * spawned model is kept in fish_dummy, which every path shares and which AllOff or RemoveLiftFish
 * clears.
 */
using UnityEngine;

public class LiftAniManager : MonoBehaviour {
	
	public Animation RootAni;
	public Transform Dummy_Spawn_Big;
	public Transform Dummy_Spawn_Small;
	public Transform FishLift_big_group;
	public Transform FishLift_small_group;
	public GameObject[] Go_Big = new GameObject[4];
	public GameObject[] Go_Small = new GameObject[4];
	Transform fish_dummy;
	/// <summary>
	/// Filled by the first Instance call through a scene-wide search and reused afterwards;
	/// Instance returns null while no LiftAniManager is in the scene.
	/// </summary>
	static LiftAniManager inst = null;
	
	public static LiftAniManager Instance()
	{
		if(inst == null)
			inst = FindObjectOfType(typeof(LiftAniManager)) as LiftAniManager;
		return inst;
	}
	
	/// <summary>
	/// Set by PlayAni; while it is true, Update polls the root animation each frame.
	/// </summary>
	bool bAni =false;
	public AudioClip soundBig = null;
	public AudioClip soundSmall = null;
	public AudioSource soundRoot = null;
    public FishLineRender Line_Big;
    public FishLineRender Line_Small;
	// Update is called once per frame
	void Update () {
		// Once the lift clip stops playing, the flag is cleared before AllOff so cleanup runs once
		// per play.
		if(bAni){
			if(!RootAni.IsPlaying("F_Lift_Ani_CamAndSpawnPoint"))
			{
				bAni =false;
				AllOff();
			}
		}	
	}
	public void PlayAni()
	{
		RootAni.Play("F_Lift_Ani_CamAndSpawnPoint");
		bAni = true;		
        // The white-out on the result screen runs only for fish ids below 900 outside rival
        // battles.
        if (((int)GameData.Instance().fishData.id <900) && !RF2UI_Control.instance().rival_Manager.IsRivalBattle)
            RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.WhiteOut();
	}
	public void AllOff()
	{
		for(var i = 0 ; i < 4 ; i ++)
		{
			Go_Big[i].SetActive(false);
			Go_Small[i].SetActive(false);
		}
        // lineSpot[2] is the line anchor set when the model was placed, either fish_dummy itself
        // or its last child; in the first case destroying it also removes the model, and Unity's
        // overloaded null check then makes the fish_dummy test below false.
        if (Line_Big.lineSpot[2] != null)
        {
            DestroyImmediate(Line_Big.lineSpot[2].gameObject);
            Line_Big.lineSpot[2] = null;
        }
        if (Line_Small.lineSpot[2] != null)
        {
            DestroyImmediate(Line_Small.lineSpot[2].gameObject);
            Line_Small.lineSpot[2] = null;
        }
        if (fish_dummy != null)
        {
            DestroyImmediate(fish_dummy.gameObject);
            fish_dummy = null;
        }
		RootAni.Rewind();
		
        if (soundRoot.isPlaying)
            soundRoot.Stop();

        //change state
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            StateManager.Instance().ChangeState(eState.state_RivalBattleResult);
        }
        else
        {
            StateManager.Instance().ChangeState(eState.state_Result);
        }
	}
	public void ShowBig()
	{
		// The big and small display arrays are switched in opposite directions, so each must hold
		// at least four entries.
		for(var i = 0 ; i < 4 ; i ++)
		{
			Go_Big[i].SetActive(true);
			Go_Small[i].SetActive(false);
		}
		
		soundRoot.volume = SettingData.Instance().soundVolume;
		soundRoot.clip = soundBig;
        soundRoot.Play();
	}
	public void ShowSmall()
	{
		for(var i = 0 ; i < 4 ; i ++)
		{
			Go_Big[i].SetActive(false);
			Go_Small[i].SetActive(true);
		}
		soundRoot.volume = SettingData.Instance().soundVolume;
		soundRoot.clip = soundSmall;
        soundRoot.Play();
	}
	public void ShowFishLift()
	{
		GameData gdata = GameData.Instance();
		int fishid = (int)gdata.fishData.id;
		// Ids below 10 get a leading zero, e.g. id 7 becomes "07", to match the two-digit part of
		// the child names.
		string strfindstring = fishid.ToString();
		if(fishid<10)
			strfindstring = "0"+strfindstring;
		int index = 0;
		bool bisbig = true;
		// A child matches when the text after its first underscore equals the id string, e.g. a
		// child named "A_07" for id 7; the loop does not stop early, so the last match wins.
		for(int i = 0 ; i < FishLift_small_group.childCount ; i ++)
		{
			if( FishLift_small_group.GetChild(i).name.Split('_')[1].Equals(strfindstring))
			{
				bisbig =false;
				index = i;
			}
		}
		// The big group is searched only when no small child matched; if nothing matches there
		// either, bisbig stays true and index stays 0, so the first big child is used.
		if(bisbig==true)
		{
			for(int i = 0 ; i < FishLift_big_group.childCount ; i ++)
			{
				if(FishLift_big_group.GetChild(i).name.Split('_')[1].Equals(strfindstring))
				{
					bisbig =true;
					index = i;
				}
			}
		}

        if (fish_dummy != null)
        {
            Destroy(fish_dummy.gameObject);
            fish_dummy = null;
        }
        if (bisbig)
        {
            ShowBig();
            // The clone is reparented and then given the template's local position, rotation and
            // scale, so it sits under the spawn point with the same offsets the template has under
            // its group.
            fish_dummy = Instantiate(FishLift_big_group.GetChild(index).transform) as Transform;
            fish_dummy.parent = Dummy_Spawn_Big;
            fish_dummy.localPosition = FishLift_big_group.GetChild(index).transform.localPosition;
            fish_dummy.localRotation = FishLift_big_group.GetChild(index).transform.localRotation;
            fish_dummy.localScale = FishLift_big_group.GetChild(index).transform.localScale;
            // change for fish line
            if (fish_dummy.childCount > 1)
            {
                // A model with more than one child uses its last child as the line anchor;
                // otherwise the model root itself is the anchor.
                Line_Big.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
            }
            else
            {
                Line_Big.lineSpot[2] = fish_dummy;
            }
        }
        else
        {
            ShowSmall();
            fish_dummy = Instantiate(FishLift_small_group.GetChild(index).transform) as Transform;
            fish_dummy.parent = Dummy_Spawn_Small;
            fish_dummy.localPosition = FishLift_small_group.GetChild(index).transform.localPosition;
            fish_dummy.localRotation = FishLift_small_group.GetChild(index).transform.localRotation;
            fish_dummy.localScale = FishLift_small_group.GetChild(index).transform.localScale;
            // change for fish line
            if (fish_dummy.childCount > 1)
            {
                Line_Small.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
            }
            else
            {
                Line_Small.lineSpot[2] = fish_dummy;
            }
        }
		// Playing starts the Update polling that ends in AllOff and the state change.
		PlayAni();		
	}


    /// <summary>
    /// Set by MakeLiftFish and read by ShowFishLiftNew to choose the big or small display without
    /// searching again.
    /// </summary>
    string liftFishName;
    bool liftFishIsbig;
    public void MakeLiftFish()
    {
        GameData gdata = GameData.Instance();
        int fishid = (int)gdata.fishData.id;
        string strfindstring = fishid.ToString();
        if (fishid < 10)
            strfindstring = "0" + strfindstring;

        liftFishIsbig = true;

        Transform pAni = null; 
        for (int i = 0; i < FishLift_small_group.childCount; i++)
        {
            if (FishLift_small_group.GetChild(i).name.Split('_')[1].Equals(strfindstring))
            {
                liftFishIsbig = false;
                liftFishName = FishLift_small_group.GetChild(i).name;
                pAni = FishLift_small_group.GetChild(i);
            }
        }
        if (liftFishIsbig == true)
        {
            for (int i = 0; i < FishLift_big_group.childCount; i++)
            {
                if (FishLift_big_group.GetChild(i).name.Split('_')[1].Equals(strfindstring))
                {
                    liftFishIsbig = true;
                    liftFishName = FishLift_big_group.GetChild(i).name;
                    pAni = FishLift_big_group.GetChild(i);
                }
            }
        }

        // When no child name matches, the first big child is used, as ShowFishLift does.
        if (pAni == null)
        {
            pAni = FishLift_big_group.GetChild(0);
            liftFishName = pAni.name;
        }

        if (fish_dummy != null)
        {
            DestroyImmediate(fish_dummy.gameObject);
            fish_dummy = null;
        }

        if(liftFishIsbig)
        {
            // Big and small models come from different asset bundle folders and are loaded by the
            // matched child's name; the scene child only supplies the local transform copied
            // below.
            fish_dummy = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_Lift/big/", liftFishName).transform;
            fish_dummy.parent = Dummy_Spawn_Big;
        }
        else
        {
            fish_dummy = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_Lift/small/", liftFishName).transform;
            fish_dummy.parent = Dummy_Spawn_Small;
        }

        fish_dummy.localPosition = pAni.localPosition;
        fish_dummy.localRotation = pAni.localRotation;
        fish_dummy.localScale = pAni.localScale;

        // change for fish line
        if (fish_dummy.childCount > 1)
        {
            if(liftFishIsbig)
                Line_Big.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
            else
                Line_Small.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
        }
        else
        {
            if (liftFishIsbig)
                Line_Big.lineSpot[2] = fish_dummy;
            else
                Line_Small.lineSpot[2] = fish_dummy;
        }
    }

    public void ShowFishLiftNew()
    {
        GameData gdata = GameData.Instance();
        int fishid = (int)gdata.fishData.id;
        // Ids of 900 and above take the clone-based ShowFishLift path instead of the preloaded
        // model, and so do not turn on the back light.
        if (fishid >= 900)
        {
            ShowFishLift();
            return;
        }

        if (liftFishIsbig)
        {
            ShowBig();
        }
        else
        {
            ShowSmall();
        }
        PlayAni();

        RF2UI_Control.instance().VFX_Lift_BackLight.SetActive(true);
    }

    /// <summary>
    /// Unlike AllOff, this leaves line anchors, the animation and the game state unchanged.
    /// </summary>
    public void RemoveLiftFish()
    {
        if (fish_dummy != null)
        {
            DestroyImmediate(fish_dummy.gameObject);
            fish_dummy = null;
        }   
    }
}
