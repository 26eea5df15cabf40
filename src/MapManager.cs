/*
 * Attaches the map object tagged "MapObject" to this manager. Start tries once, and Update retries
 * each frame until such an object exists. Begin positions and parents the map, pushes its map
 * index into GameData, and hands its cast spot to BattleUI if BattleUI is present. The begin flag
 * then stops the retries and is reported by IsBeginEnd.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
    private Vector3 pos;
    public MapSetting mapSetting;
    static MapManager inst = null;
    bool begin = false;
    /// <summary>
    /// Finds and caches the first MapManager in the scene on first use.
    /// </summary>
    public static MapManager Instance() {
        if (inst == null) {
            inst = FindObjectOfType(typeof(MapManager)) as MapManager;
        }

        return inst;
    }

    void Start () {
		GameObject mapOb = GameObject.FindGameObjectWithTag("MapObject");
		if ( mapOb == null ) return;

        Begin(mapOb);
    }
	
	void Update () {
		if (!begin) {
			GameObject mapOb = GameObject.FindGameObjectWithTag("MapObject");
			if (mapOb == null) return;
			Begin(mapOb);
		}
	}
    void Begin(GameObject o) {
        o.transform.position = transform.position;
        o.transform.parent = transform;
        mapSetting = o.GetComponent<MapSetting>();

        GameData.Instance().SetMapData(mapSetting.mapIndex);

        if (BattleUI.Instance() != null)
            BattleUI.Instance().castSpot = mapSetting.getCastSpotMgr();

        begin = true;
    }

    public bool IsBeginEnd() {
        return begin;
    }
}
