/*
 * Fills one ranking row: rank number, name and record, a colour scheme for first place and for the
 * player's own row, and a profile picture. The picture is fetched by coroutine from either the
 * Google or the Facebook public endpoint. Pictures are cached in FriendID under a prefixed social
 * ID, so a later row for the same user is filled from the cache without a request.
 */
using System.Collections;
using UnityEngine;

public class AlbumRankingItem : MonoBehaviour
{
    public UILabel labRank;
    public UILabel labUserName;
    public UILabel labRecord;

    public UISprite sprCrown;
    public UITexture texProfile;

    private Color topColor = new Color(0.9764706f, 0.9137255f, 0.38431373f);
    private Color myColor = new Color(0.5529412f, 0.90588236f, 1f);

    public void SetInfo(int index, int myIndex, AlbumRankingData rankData)
    {
        // index is zero-based, so index 0 shows rank 1.
        labRank.text = (index + 1).ToString();
        labUserName.text = rankData.firstname;
        // The record is shown with two decimals followed by the unit text from GetLbs, e.g. 12.345
        // becomes "12.35" and the unit.
        labRecord.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), rankData.fishrecord);

        // First place takes the crown and topColor even when it is also the player's row; only
        // lower ranks can show myColor.
        if (index == 0)
        {
            sprCrown.gameObject.SetActive(true);
            labRank.color = topColor;
            labUserName.color = topColor;
            labRecord.color = topColor;
        }
        else
        {
            sprCrown.gameObject.SetActive(false);
            if (index == myIndex)
            {
                labRank.color = myColor;
                labUserName.color = myColor;
                labRecord.color = myColor;
            }
            else
            {
                labRank.color = Color.white;
                labUserName.color = Color.white;
                labRecord.color = Color.white;
            }
        }

        // soType 2 selects the Google lookup by so_userid. Any other value uses the numeric
        // Facebook user ID.
        if (index != myIndex)
        {
            if (rankData.soType == 2)
            {
                StartCoroutine(GetTexture_GoogleFriends(rankData.so_userid, false));
            }
            else
            {
                StartCoroutine(GetTexture_FacebookFriends(rankData.userid, false));
            }
        }
        else
        {
            if (rankData.soType == 2)
            {
                StartCoroutine(GetTexture_GoogleFriends(rankData.so_userid, true));
            }
            else
            {
                StartCoroutine(GetTexture_FacebookFriends(rankData.userid, true));
            }
        }
    }


    private IEnumerator GetTexture_FacebookFriends(long longId, bool isMyProfile)
    {
        // The prefix keeps Facebook and Google IDs apart in the shared picture cache.
        string socialID = "f_" + longId.ToString();
        long m_longId = longId;
        Texture2D tex = FriendID.GetFriendPics(socialID);
        // A cache hit sets the texture immediately, with no request.
        if (tex == null)
        {
            using (WWW www = new WWW("https://graph.facebook.com/" + m_longId + "/picture"))
            {
                yield return www;
                // Only an error-free download at least 50 pixels wide is cached and shown;
                // otherwise the row keeps whatever texture it already had.
                if (string.IsNullOrEmpty(www.error) && www.texture != null && www.texture.width >= 50)
                {
                    FriendID.AddFriendPics(socialID, www.texture);
                    this.texProfile.mainTexture = www.texture;
                }
            }
        }
        else
        {
            this.texProfile.mainTexture = tex;
        }
    }


    private IEnumerator GetTexture_GoogleFriends(string googleID, bool isMyProfile)
    {
        string socialID = "g_" + googleID;
        Texture2D tex = FriendID.GetFriendPics(socialID);
        if (tex == null)
        {
            // Google needs two requests. The profile JSON supplies the image URL, and that URL is
            // then downloaded.
            string pUrl = null;
            using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    // Only the image.url field of the response is used.
                    Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
                    pUrl = result.image.url;
                }
            }

            // Skipped when the profile request failed, which leaves pUrl null and the row's
            // texture unchanged.
            if (pUrl != null)
            {
                using (WWW www = new WWW(pUrl))
                {
                    yield return www;
                    // Unlike the Facebook path, no minimum width is checked before caching.
                    if (string.IsNullOrEmpty(www.error))
                    {
                        FriendID.AddFriendPics(socialID, www.texture);
                        texProfile.mainTexture = www.texture;
                    }
                }
            }
        }
        else
        {
            texProfile.mainTexture = tex;
        }
    }
}
