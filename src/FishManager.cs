/*
 * Holds the fish or item currently on the line: its data, id, game object and start position,
 * reached through a lazily found static Instance(). SelectFish loads the original fish data by id
 * and passes it to the given data's CloneData, while SelectItem stores the given item as is.
 * ShowFishObject toggles the fish renderers and, when showing, hands a child over to physics;
 * RestFishObject destroys the fish object and clears the stored data.
 */
using UnityEngine;
using JsonFx.Json;

public class FishManager : MonoBehaviour
{
    public GameObject fishObject;
    public int fishId;

    private FishData fishData;
    private Transform childObject;
    private Vector3 startPos;

    private static FishManager inst = null;

    public static FishManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(FishManager)) as FishManager;
        }
        return inst;
    }

    public FishData FishData
    {
        get
        {
            return fishData;
        }

    }

    public Vector3 StartPos
    {
        get
        {
            return startPos;
        }
        set
        {
            startPos = value;
        }
    }

    public void SelectFish(FishData data, Transform lure)
    {       
        fishId = (int)data.id;

        // fishData becomes the original record from GlobalData, not the object that was passed in.
        fishData = GlobalData.Instance().GetFishDataOriginal(fishId);

        data.CloneData(fishData);
    }

    public void SelectItem(FishData item, Transform lure)
    {
        fishId = (int)item.id;
        fishData = item;
    }

    public void SetItemObject(Transform lure)
    {
    }

    public void ShowFishObject(bool bShow)
    {
        FishMaterial fm = fishObject.GetComponent<FishMaterial>();
        fm.body.GetComponent<Renderer>().enabled = bShow;
        fm.fin.GetComponent<Renderer>().enabled = bShow;

        if (bShow)
        {
            // Without an Animation on the child, nothing further changes when showing.
            if (childObject.GetComponent<Animation>() == null)
                return;

            // Enabling gravity and stopping the animation lets the child fall under physics.
            childObject.GetComponent<Rigidbody>().useGravity = true;

            childObject.GetComponent<Animation>().Stop();
        }        
    }


    public void RestFishObject()
    {
        if (fishObject != null)
        {
            // The child is put back under the fish object so Destroy removes it together with the
            // fish.
            childObject.parent = fishObject.transform;
            Destroy(fishObject);
        }
        fishData = null;
        fishObject = null;
    }

}
