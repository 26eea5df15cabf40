/*
 * Spawns one swimming aquarium fish per slot. Each fish comes from an asset-bundle prefab, is
 * parented to this manager and is told which fish model to load. Entries are kept by slot position
 * so a single slot's fish can be removed later, or all of them on exit.
 */
using UnityEngine;

public class AquaFish {
	public int slotPosition;
	public GameObject goAquaFish;

}

public class AquaMgr : MonoBehaviour {
	public System.Collections.Generic.List<AquaFish> aqua_fish_list;

	public void MakeAquaFish(int position, int fishID){
		if (aqua_fish_list == null) {
			aqua_fish_list = new System.Collections.Generic.List<AquaFish>();
			aqua_fish_list.Clear ();
		}

		AquaFish _af = new AquaFish ();
		_af.slotPosition = position;
		_af.goAquaFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Aqua/", "AquaFish");
		
		// Slot positions are not checked for duplicates, so the same position can hold more than
		// one entry.
		aqua_fish_list.Add (_af);
		_af.goAquaFish.transform.parent = this.transform;
		AquariumFish _rf = _af.goAquaFish.GetComponent<AquariumFish>();
		_rf.MakeAquaFish(fishID);
	}
	public void ExitAqua(){
		if (aqua_fish_list != null) {
			int _listsize = aqua_fish_list.Count;
			for (int i = _listsize-1; i >= 0; i--) {
				GameObject.DestroyImmediate(aqua_fish_list[i].goAquaFish);
				aqua_fish_list[i].goAquaFish = null;
			}
			aqua_fish_list.Clear ();
		}
	}
	public void RemoveAquaFish(int position){
		int _listsize = aqua_fish_list.Count;
		for (int i = _listsize-1; i >= 0; i--) {
			if(aqua_fish_list[i].slotPosition == position){
				GameObject.DestroyImmediate(aqua_fish_list[i].goAquaFish);
				aqua_fish_list[i].goAquaFish = null;
				// Only the last matching entry is removed, because the loop stops at the first
				// match while scanning from the end.
				aqua_fish_list.RemoveAt(i);
				break;
			}
		}
	}

}
