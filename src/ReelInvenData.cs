/*
 * Pairs an owned reel's child position with its ReelData for the reel inventory list.
 */
using UnityEngine;

public class ReelInvenData
{
	/// <summary>
	/// Child position under mReelData; also selects the reel prefab and skin type.
	/// </summary>
	public int index;
	public ReelData rData;
}
