/*
 * Draws the Gizmo_cross.psd icon at this object's position in the editor's Scene view, with the
 * icon allowed to scale.
 */
using UnityEngine;

public class Temp_Gizmo : MonoBehaviour 
{
	void OnDrawGizmos() 
	{ 
		Gizmos.DrawIcon(transform.position, "Gizmo_cross.psd", true); 
	} 	
}
