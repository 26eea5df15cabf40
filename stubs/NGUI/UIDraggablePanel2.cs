// Replacement for the NGUI add-on UIDraggablePanel2: a draggable list that builds one row per entry from TemplatePrefab and hands each row to a callback to fill.
using System.Reflection;
using UnityEngine;

public class UIDraggablePanel2 : MonoBehaviour
{
    // Fills the row at index, given as its transform.
    public delegate void RowChanged(Transform item, int index);

    public GameObject TemplatePrefab;

    Vector3 mStartPosition;

    void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    public void Init(int count, RowChanged callback)
    {
        RemoveAll();
        for (int i = 0; i < count; i++)
        {
            callback(AddRow(i).transform, i);
        }
    }

    // The same for a callback of the game's (UIListItem item, int index) form. That item class
    // (Target = the row, Index) is the game's own, so the item is made from the type of the
    // callback's first parameter.
    public void Init(int count, System.Delegate callback)
    {
        RemoveAll();
        System.Type itemType = callback.Method.GetParameters()[0].ParameterType;
        FieldInfo targetField = itemType.GetField("Target");
        FieldInfo indexField = itemType.GetField("Index");
        for (int i = 0; i < count; i++)
        {
            object item = System.Activator.CreateInstance(itemType);
            targetField.SetValue(item, AddRow(i));
            indexField.SetValue(item, i);
            callback.DynamicInvoke(item, i);
        }
    }

    // A new row from the template under this panel, stacked downward by the template widget's
    // height.
    GameObject AddRow(int index)
    {
        UIWidget widget = TemplatePrefab.GetComponent<UIWidget>();
        float step = widget != null ? widget.height : 0f;
        GameObject go = NGUITools.AddChild(gameObject, TemplatePrefab);
        go.transform.localPosition = new Vector3(0f, -step * index, 0f);
        return go;
    }

    public void RemoveAll()
    {
        NGUITools.DestroyChildren(transform);
    }

    // Scrolls back to the start.
    public void ResetPosition()
    {
        transform.localPosition = mStartPosition;
    }
}
