/*
 * Per-row store for the mail index and the reward that MailItem writes.
 */
using UnityEngine;

public class InboxPindex : MonoBehaviour
{
	public long pIndex;

	public int rewardItemType = 900;

	public int rewardItemAmount;

	private void Start()
	{
	}
}
