/*
 * Holds the current language's UI text, loaded from a JSON resource chosen by
 * GlobalData.AppLanguage and parsed with MiniJSON into a dictionary. Four list entries are cached
 * for indexed lookups. Every getter reads from these structures, so they work only after Start or
 * changeSourceTextData has run. A missing key makes the dictionary indexer throw, and an index
 * outside a list makes that list throw.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class SourceTextData : MonoBehaviour
{
		Dictionary<string, object> root = null;
		List<object> dicTxtMapName;
		List<object> dicTxtTimeName;
		List<object> dicTxtRankName;
		List<object> dicTxtEquip;

		/// <summary>
		/// Replaces all cached text at once. Call it again after the app language changes, because
		/// Start loads only the language that was current then.
		/// </summary>
		public void changeSourceTextData ()
		{
				TextAsset text = Resources.Load ("Data/SourceText/" + GlobalData.langStrPath [GlobalData.AppLanguage]) as TextAsset;
				root = Json.Deserialize (text.ToString ()) as Dictionary<string, object>;
				dicTxtMapName = root ["MapName"] as List<object>;
				dicTxtTimeName = root ["TimeFormat"] as List<object>;
				dicTxtRankName = root ["RankName"] as List<object>;
				dicTxtEquip = root ["EquipTxt"] as List<object>;
		}

		void Start ()
		{
				changeSourceTextData ();
		}

		public string GetFishTankLevel (int level)
		{
				// The key is built by concatenation, so level 3 reads "FishTankUpgradeLabel3".
				return root ["FishTankUpgradeLabel" + level].ToString ();
		}

		public string Get_Tacklebox_name (int idx)
		{
				// The entry is one string holding newline-separated names, and idx picks a line.
				// For example, idx 1 returns the second line.
				string[] names = root ["Tacklebox_name"].ToString ().Split ('\n');
				return names [idx];
		}

		public string Get_GoFishing (int costValue, string mRank, string mUnlockRank)
		{
				string GoFishingString = root ["GoFishing"].ToString ();
				// Replace substitutes every occurrence of each marker, and the markers are handled
				// in this order. A "*" or "$" inside mRank is therefore also replaced by the later
				// steps.
				GoFishingString = GoFishingString.Replace ("#", mRank.ToString ());
				GoFishingString = GoFishingString.Replace ("*", mUnlockRank.ToString ());
				GoFishingString = GoFishingString.Replace ("$", costValue.ToString ());
				return GoFishingString;
		}

		public string Get_Login_Facebook ()
		{
				// A ServerFBStateAD of 0 selects the "_ios" variant of the login text. Any other
				// value uses the general entry.
				if (GlobalData.Instance ().ServerFBStateAD == 0) {
						return root ["LoginFacebook_ios"].ToString ();
				}
				return root ["LoginFacebook"].ToString ();
		}

		public string Get_Login_Guest ()
		{
				return root ["LoginGuest"].ToString ();
		}

		public string Get_Purchase ()
		{
				return root ["Purchase"].ToString ();
		}

		public string Get_Recommend ()
		{
				return root ["Recommend"].ToString ();
		}

		public string Get_RecommendStr ()
		{
				return root ["RecommendStr"].ToString ();
		}

		public string Get_Repair_Bucks (int costValue)
		{
				string repairBucksString = root ["RepairBucks"].ToString ();
				// Every "#" in the template becomes the cost. A cost of 250 turns each "#" into
				// "250".
				repairBucksString = repairBucksString.Replace ("#", costValue.ToString ());
				return repairBucksString;
		}

		public string Get_Repair_Coins (int costValue)
		{
				string repairCoinsString = root ["RepairCoins"].ToString ();
				repairCoinsString = repairCoinsString.Replace ("#", costValue.ToString ());
				return repairCoinsString;
		}

		public string Get_RewardWindow_TitleLabel ()
		{
				return root ["RewardTitle_Label"].ToString ();
		}

		public string Get_RewardWindow_Label1 ()
		{
				return root ["RewardLabel1"].ToString ();
		}

		public string Get_RewardWindow_Label2 ()
		{
				return root ["RewardLabel2"].ToString ();
		}

		public string Get_STR ()
		{
				return root ["STR"].ToString ();
		}

		public string Get_TEN ()
		{
				return root ["TEN"].ToString ();
		}

		public string Get_OnlyTacklebox ()
		{
				return root ["OnlyTacklebox"].ToString ();
		}

		public string Get_ICOSTH ()
		{
				return root ["IncreasedChanceOfSetTheHook"].ToString ();
		}

		public string Get_IRP ()
		{
				return root ["IncreasedReelPerformance"].ToString ();
		}

		public string Get_SetTheHookTime ()
		{
				return root ["SetTheHookTime"].ToString ();
		}

		public string Get_ItemGet ()
		{ 
				return root ["ItemGet"].ToString ();
		}

		public string Get_Free ()
		{
				return root ["Free"].ToString ();
		}

		public string Get_UnknownText ()
		{
				return root ["UnknownText"].ToString ();
		}

		public string Get_MainQuest ()
		{
				return root ["MainQuest"].ToString ();
		}

		public string Get_SubQuest ()
		{
				return root ["SubQuest"].ToString ();
		}

		public string Get_BuyItem ()
		{
				return root ["BuyItem"].ToString ();
		}

		public string Get_Rate_0 ()
		{
				return root ["Rate_0"].ToString ();
		}

		public string Get_Rate_1 ()
		{
				return root ["Rate_1"].ToString ();
		}

		public string Get_Rate_2 ()
		{
				return root ["Rate_2"].ToString ();
		}

		public string Get_Rate_3 ()
		{
				return root ["Rate_3"].ToString ();
		}

		public string Get_Rate_4 ()
		{
				return root ["Rate_4"].ToString ();
		}

		public string GetAlarmMsg ()
		{
				return root ["Alarm"].ToString ();
		}

		public string GetTournamentAlarmMsg ()
		{
				return root ["Alarm_Contest"].ToString ();
		}

		public string GetGotchaAlarmMsg ()
		{
				return root ["Alarm_Gacha"].ToString ();
		}

		public string GetLbs ()
		{
				return root ["Lbs"].ToString ();
		}

		public string GetFt ()
		{
				return root ["Ft"].ToString ();
		}

		public string GetHowToPlay ()
		{
				return root ["HowToPlay"].ToString ();
		}

		public string GetSyncError ()
		{
				return root ["SyncError"].ToString ();
		}

		public string GetByBucks ()
		{
				return root ["By_Bucks"].ToString ();
		}

		public string GetByCoins ()
		{
				return root ["By_Coin"].ToString ();
		}

		/// <summary>
		/// Only mode 0 gets the normal label. Every other value, including negative ones, gets the
		/// expert label.
		/// </summary>
		public string GetModeName (int mode)
		{
				string modeName = string.Empty;
				if (mode == 0) {
						modeName = root ["Mode_Normal"].ToString ();
				} else {
						modeName = root ["Mode_Expert"].ToString ();
				}
				return modeName;
		}

		public string Get_MapNameOrg (int idx)
		{
				// The hundreds part is dropped, so 203 reads map entry 3.
				return dicTxtMapName [(idx % 100)].ToString ();
		}

		/// <summary>
		/// A combined id packs the mode in the hundreds. For 203, mode = 2 and idx = 3, so the
		/// result is map 3's name plus the expert label, since mode is not 0.
		/// </summary>
		public string Get_MapName (int idx)
		{
				int mode = 0;
				mode = idx / 100;
				idx %= 100;
				return Get_MapName (idx, mode);
		}

		public string Get_MapName (int idx, int mode)
		{
				// The mode label is appended in parentheses after the map name.
				string retStr = dicTxtMapName [idx].ToString ();
				retStr = retStr + " (" + GetModeName (mode) + ")";
				return retStr;
		}

		/// <summary>
		/// kind is a direct index into the "TimeFormat" list.
		/// </summary>
		public string Get_TimeName (int kind)
		{
				return dicTxtTimeName [kind].ToString ();
		}

		public string Get_RankName (int lv)
		{
				return dicTxtRankName [lv].ToString ();
		}

		public string Get_EquipTxt (int kind)
		{
				return dicTxtEquip [kind].ToString ();
		}

		public string GetLevelTxt ()
		{
				return root ["Level"].ToString ();
		}

		public string GetGotchaTime (string key)
		{
				// Unlike the other getters, this uses "as string", so a value that is not a string
				// returns null. A missing key still throws.
				return root [key] as string;
		}
}
