using UnityEngine;
using System;

public class ListItemBase
{
	public ListItemBase Prev;
	public ListItemBase Next;
	
	public ListItemBase()
	{
		Prev = Next = null;
	}
}

public class UIListItem : ListItemBase
{
	public int Index;
	
	public GameObject Target;
	
	public UIListItem()
	{
		Index = -1;
		Target = null;
	}
	
	public void SetIndex(int index)
	{
		// Index starts at -1, so the first SetIndex always passes the item on. Target must carry a
		// cUIScrollListBase component.
		if (this.Index != index)
		{
			this.Index = index;
			
			if (Target != null)
			{
				// Target 오브젝트에 자기 자신을 전달한다!!
				// Script Base에 선언된 ListItem에 할당하려고하였으나 프로퍼티를 만들기도 애매해서 그냥 ListItem을 public으로 선언하고 바로 할당하기로 한다!!
				
				cUIScrollListBase sb = Target.GetComponent<cUIScrollListBase>();
				sb.ListItem = this;
			}
		}
	}	
}

public class cUIScrollListBase : MonoBehaviour
{
	// 각 리스트 아이템은 List Item 을 가지고 있다.
	public UIListItem ListItem;
}
