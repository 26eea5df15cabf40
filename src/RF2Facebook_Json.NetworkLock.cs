/*
 * Gets or sets the NetworkLocked flag, starting Support's indicator when locking and stopping it
 * when unlocking.
 */
using UnityEngine;
using Facebook.MiniJSON;

public partial class RF2Facebook_Json : MonoBehaviour
{
	public bool getNetworkLocks()	{	return NetworkLocked; }
	
	public void setNetworkLocks(bool bLocking)	{		NetworkLocked = bLocking;			
		if (bLocking)		{			Support.StartIndicator();	}
		else				{			Support.StopIndicator();	}	
	}
}
