/*
 * Holds the level-requirement and price labels shown on a locked map.
 */
using UnityEngine;

public class SelectMapLock : MonoBehaviour
{
	public UILabel labOpenLv;
	public UILabel labPrice;
}
