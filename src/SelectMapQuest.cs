/*
 * Holds a fill bar sprite and count label for a map's quest progress.
 */
using UnityEngine;

public class SelectMapQuest : MonoBehaviour 
{
	public UISprite sprBar;
	public UILabel labCount;
}
