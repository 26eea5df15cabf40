/*
 * Fills a UI grid with preview entries for the parts of a package. Each part with a positive ID is
 * handled in a fixed order: rod, then line, then lure. For each one, a prefab is loaded from an
 * asset bundle, placed under mGrid with a reset local transform, and passed its data through
 * PackageInnerItem. The grid is then laid out again and the scroll view is reset.
 */
using UnityEngine;
using LitJson;

public class PackageInner : MonoBehaviour
{
    public UIGrid mGrid;
    public void SetInnerItem(PackageData pData)
    {
        int _itemCount = 0;
        if (pData.rodID > 0)
        {
            //rod
            GameObject _temp = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageInner_Item_Rod_New");
            // Position, scale and rotation are reset after parenting so each entry starts at the
            // grid origin at unit size, whatever transform the prefab was saved with.
            _temp.transform.parent = mGrid.transform;
            _temp.transform.localPosition = Vector3.zero;
            _temp.transform.localScale = Vector3.one;
            _temp.transform.localRotation = Quaternion.identity;
            _temp.GetComponent<PackageInnerItem>().SetRod(pData.rodID);
            _temp.name = "Item_" + _itemCount.ToString();
            _itemCount++;
        }
        if (pData.lineID > 0)
        {
            //line
            GameObject _temp = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageInner_Item_Line_New");
            _temp.transform.parent = mGrid.transform;
            _temp.transform.localPosition = Vector3.zero;
            _temp.transform.localScale = Vector3.one;
            _temp.transform.localRotation = Quaternion.identity;
            _temp.GetComponent<PackageInnerItem>().SetLine(pData.lineID);
            _temp.name = "Item_" + _itemCount.ToString();
            _itemCount++;
        }
        if (pData.lureID > 0)
        {
            //lure
            GameObject _temp = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageInner_Item_Lure_New");
            _temp.transform.parent = mGrid.transform;
            _temp.transform.localPosition = Vector3.zero;
            _temp.transform.localScale = Vector3.one;
            _temp.transform.localRotation = Quaternion.identity;
            _temp.GetComponent<PackageInnerItem>().SetLure(pData.lureID, pData.lureCount);
            _temp.name = "Item_" + _itemCount.ToString();
            _itemCount++;
        }

        // Reposition runs after every child has been added so that all entries are laid out.
        // ResetPosition needs mGrid's parent to carry a UIScrollView, or the GetComponent result
        // is null.
        mGrid.Reposition();
        mGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
