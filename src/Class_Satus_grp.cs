/*
 * Serializable holder for a root GameObject, an object array and three UILabels.
 */
using UnityEngine;
[System.Serializable]
public class Class_Satus_grp {
	public GameObject root;
	public GameObject[] SPLabel;
	public UILabel TPLabel;
	public UILabel S1Label;
	public UILabel S2Label;
}
