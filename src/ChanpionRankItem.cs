/*
 * Fills one row of the championship ranking: rank, level, name, score and country flag. It adds a
 * trophy for the top twenty and a label tint for the top three and for the player's own row. It
 * shows a profile picture fetched from Facebook or Google and cached in FriendID.
 */
using UnityEngine;
using System.Collections;

public class ChanpionRankItem : MonoBehaviour {
	
	public UISprite sprTrophy;
	public UISprite sprFlag;
	public UILabel labRanking;
	public UILabel labLevel;
	public UILabel labNickName;
	public UILabel labScore;
	
	public UITexture picture;
	public Texture2D defalutPic;
	
	private long facebookID = 0;
	private string mStrUserNickName;
	
	/// <summary>
	/// Top-three label tint; myColor marks the player's own row and wins over it.
	/// </summary>
	private Color top3Color = new Color(1F,228/255F,116/255F,1F);
	private Color myColor = new Color(124/255F,217/255F,1F,1F);
	public void SetInfo(ChampsRankData rData, int myRanking){
		int tRanking = rData.ranking;
		labRanking.text = tRanking.ToString();
		labLevel.text = "LV "+rData.userLv.ToString();
		mStrUserNickName = rData.nickName;
		labNickName.text = mStrUserNickName;
		labScore.text = rData.score.ToString();
		sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(rData.country);	
		
		string spriteName = string.Empty;
		Color labelColor = Color.white;
		
		// Trophy sprite by rank: ranks 1 to 3 use champs_tro0 to champs_tro2, so rank 2 gives
		// champs_tro1. Ranks 4 to 10 use champs_tro3 and 11 to 20 use champs_tro4. From 21 on the
		// trophy is hidden.
		if(tRanking < 21){
			if(tRanking < 4){
				spriteName = "champs_tro"+(tRanking-1).ToString();
				labelColor = top3Color;
			}else if(tRanking < 11){
				spriteName = "champs_tro3";
			}else if(tRanking < 21){
				spriteName = "champs_tro4";
			}	
			
			if(sprTrophy.spriteName != spriteName){
				sprTrophy.spriteName = spriteName;
			}
			sprTrophy.gameObject.SetActive(true);
		}else{
			sprTrophy.gameObject.SetActive(false);
		}
		
		// Tied players share a rank number, so the nickname must also match to pick out the
		// player's own row.
		if(tRanking == myRanking && rData.nickName == GameMain.Instance().NICKNAME){			
			labelColor = myColor;
		}
		
		labRanking.color = labelColor;
		labLevel.color = labelColor;
		labNickName.color = labelColor;
		
		facebookID = rData.userid;
		// Rows are reused by the scroll list, so a download still running for the previous user is
		// stopped before it can overwrite this row's picture.
		StopAllCoroutines();
		picture.mainTexture = defalutPic;
		
		if(rData.soType == (int)SO_Type.FACEBOOK)
		{
			StartCoroutine(SetFacebookPicture());
		}
		else if(rData.soType == (int)SO_Type.GOOGLE)
		{
			StartCoroutine(SetGooglePicture(rData.so_userid));
		}
	}
	
	private IEnumerator SetFacebookPicture(){
		
		//NETWORK REDUCE
		string socialID = "f_" + facebookID.ToString();
		// Cache keys carry an f_ or g_ prefix so ids from the two networks cannot collide; a
		// failed download leaves the default picture.
		Texture2D tex = FriendID.GetFriendPics(socialID);
		
		if(tex == null)
		{
			picture.mainTexture = defalutPic;
			
			using(WWW www = new WWW("https://graph.facebook.com/"+facebookID+"/picture")){
				yield return www;
				
				if(string.IsNullOrEmpty(www.error)){
					FriendID.AddFriendPics(socialID, www.texture);
					picture.mainTexture = www.texture;
					
				}
			}	
		}
		else
		{
			picture.mainTexture = tex;
		}
	}
	
	private IEnumerator SetGooglePicture(string googleID){
		
		//NETWORK REDUCE
		string socialID = "g_" + googleID;
		Texture2D tex = FriendID.GetFriendPics(socialID);
		
		if( tex == null)
		{
			
			// Google takes two requests: the profile JSON gives the image URL, which is then
			// downloaded. If the first request fails, pUrl stays null and nothing more is fetched.
			string pUrl = null;
			using(WWW www = new WWW("https://www.googleapis.com/plus/v1/people/"+googleID+"?fields=image&key=YOUR_GOOGLE_API_KEY")){
				yield return www;
				
				if(string.IsNullOrEmpty(www.error))
				{
					Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
					pUrl = result.image.url;
				}
			}
			
			if(pUrl != null)
			{
				using(WWW www = new WWW(pUrl)){
					yield return www;
					
					if(string.IsNullOrEmpty(www.error)){
					
						FriendID.AddFriendPics(socialID, www.texture);
						picture.mainTexture = www.texture;
						
					}
				}
			}	
		
		}
		else
		{
			picture.mainTexture = tex;
		}
	}

	public void OnClickEquipInfo() {
		RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName);
	} 
};
