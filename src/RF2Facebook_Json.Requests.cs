/*
 * Builds the JSON body for one outgoing server request, chosen by a numeric socket number, and
 * starts the coroutine that sends it. SetJsonData does nothing while the network is locked.
 * Otherwise it applies the lock flag, registers an optional reply callback for that number, copies
 * the player's identity values into shared fields and stamps each packet with a common header.
 * Most cases fill a Json_ packet class and serialize it with LitJson's JsonMapper, while a few
 * assemble the JSON text by hand. The socket number then selects a port by its thousands range,
 * and strJson, url_socket_number and url_port_number are left in fields for SendJsonWait.
 */
using UnityEngine;
using System;
using LitJson;


public partial class RF2Facebook_Json : MonoBehaviour
{
	/// <summary>
	/// Every request goes through here. The socket number picks both the packet layout in the
	/// switch and the port afterwards. bLocking is passed to setNetworkLocks, and onReturn, when
	/// given, becomes the reply handler stored under the same number. Values that many cases read,
	/// such as sIndex, sCoin, the mGame_ results and the m_Equip_ fields, must be set on this
	/// object before the call, because the switch reads them directly.
	/// </summary>
	public void SetJsonData( int m_iSendScoket_Number , bool bLocking = false , OnServerReturn onReturn = null)
	{

		// While the network is locked the call returns here with no side effects: no callback is
		// registered, no field changes and nothing is sent, so a caller that needs the request has
		// to make it again later.
		if (NetworkLocked == true)
			return;
	
		// The lock is applied before anything else, so a request made with bLocking true makes
		// every later SetJsonData call return early until the lock is released.
		setNetworkLocks (bLocking);

		// A null onReturn leaves the dictionary untouched, so a handler registered by an earlier
		// call for the same number stays in place.
		if (onReturn != null) 
		{
			// One handler is kept per socket number. A second registration for the same number
			// replaces the first, where Add would throw on the duplicate key.
			if (onServerReturn.ContainsKey (m_iSendScoket_Number)) 
			{
				onServerReturn [m_iSendScoket_Number] = onReturn;
			}
			else
			{
				onServerReturn.Add (m_iSendScoket_Number, onReturn);
			}
		}


		// Identity values are copied into shared fields once per call, so every header built below
		// uses the same values even if the globals change during the switch.
		idfa = GlobalData.Instance().RF2IDFA;
		facebookid = GlobalData.Instance().FACEBOOKID;
		userIndex = GlobalData.Instance().UserIndexID;
		facebook_Long_Id = RF2UI_Control.instance().GetFaceBookUserID_Long;

		comm = Support.getHeaderDeviceName();
		// Milliseconds since the Unix epoch in UTC. For example, 1.5 seconds after midnight on 1
		// January 1970 gives TotalSeconds 1.5 and millisec 1500; the (long) casts passed to
		// SetHeader drop any fraction of a millisecond.
		System.DateTime currentTime = System.DateTime.UtcNow;
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		System.TimeSpan diff = currentTime - epoch;
		double millisec = diff.TotalSeconds*1000d;
		
		// Computed once here and reused by cases that send a today field; several other cases call
		// nowDateToInt again themselves.
		int Today = nowDateToInt ();

		// The previous request number must be saved before url_socket_number is overwritten,
		// because case 2004 reports it in its error text.
		strBeforeSocket = url_socket_number;

		url_socket_number = m_iSendScoket_Number.ToString ();



		// A number with no case leaves strJson holding the text from the previous call, while the
		// port is still chosen and the send is still started below.
		switch (m_iSendScoket_Number) 
		{
		// 낚시결과값을 보낸다.
		case 7409 : 

			// The rival manager supplies the whole result packet, and only the header is stamped
			// here before serializing; 7408 works the same way.
			Json_7409 _packet = RF2UI_Control.instance().rival_Manager.GetFinalResultPacket();
			_packet.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet);

			break;

		case 7408 :

			Json_7408 _packet2 = RF2UI_Control.instance().rival_Manager.GetResultPacket();
			_packet2.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet2);

			break;
		
			case 7407 :
			
				Json_7407 _packet3 = new Json_7407();
				_packet3.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
				_packet3.battleIndex = RF2UI_Control.instance().rival_Manager.GetRivalBattleIndex();
				strJson = JsonMapper.ToJson(_packet3);
				
				break;

		case 7406 :
			
			// Fish id, grade, weight, success, reeling, power-up flag and combo count come from
			// the shared BattleLogJson record, while the battle index and log time come from the
			// rival manager, so both must describe the same battle when this is sent.
			Json_7406 _packet4 = new Json_7406();
			_packet4.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet4.battleIndex = RF2UI_Control.instance().rival_Manager.GetRivalBattleIndex();

			_packet4.fishid = BattleLogJson.fishid;
			_packet4.fishgrade = BattleLogJson.fishgrade;
			_packet4.fishwe = BattleLogJson.fishwe;
			_packet4.bSuccess = BattleLogJson.bSuccess;
			_packet4.battleTime = RF2UI_Control.instance().rival_Manager.currentBattleLogTime;
			_packet4.reeling = BattleLogJson.reeling;
			_packet4.powerUPFlag = BattleLogJson.powerUPFlag;
			_packet4.comboCount = BattleLogJson.comboCount;

      strJson = JsonMapper.ToJson(_packet4);
			break;

		case 7405 :
			
			Json_7405 _packet5 = new Json_7405();
			_packet5.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
					
			// The nickname sent is the rival manager's battle_requestNickName, which must be set
			// before this request.
			_packet5.bUserNick = RF2UI_Control.instance().rival_Manager.battle_requestNickName;
			
			strJson = JsonMapper.ToJson(_packet5);
			break;

		case 9002 :

			// RF2UI_Control builds the packet body and only the header is added here; 9008 follows
			// the same pattern with GetSellFishPacket.
			Json_9002 _packet6 = RF2UI_Control.instance().GetAddAquaPacket();
			_packet6.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet6);
			break;
					
				
		// 유저 어항에 있는 어종을 판매한다..
		case 9003 :
		case 9004 :
		case 9005 :
		case 9006 :

			// Numbers 9003 to 9006 all send the same Json_9003 body with only the header filled;
			// they differ only in url_socket_number.
			Json_9003 _packet7 = new Json_9003();
			_packet7.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet7);
			break;

		case 9007 :
			
			Json_9007 _packet8 = new Json_9007();
			_packet8.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet8);
			break;

		case 9008 :
				
			Json_9008 _packet9 = RF2UI_Control.instance().GetSellFishPacket();
			_packet9.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet9);
			break;
				
		case 6021:
			
			Json_6021 _packet10 = new Json_6021();
			_packet10.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// 6021 and 6022 carry the header plus the day value computed once before the switch.
			_packet10.today = Today;
			strJson = JsonMapper.ToJson(_packet10);
			break;

		case 6022:

			Json_6022 _packet11= new Json_6022();
			_packet11.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet11.today = Today;
			strJson = JsonMapper.ToJson(_packet11);
			break;
					


		case 4015 : // RIVAL DATA REQ
		case 4017 : // GUILD DATA REQ
		case 4021 : // SPOTALBUM DIALY DATA REQ
		case 7401 ://Tournament 하나의 정보  보상 내용 서버에 요청하기..,
		case 7403 ://Tournament 하나의 정보 서버에 요청하기..,
		case 7404 : // 낚시 요청
		case 7410 : // 아이템 적용후 결과 요청
		case 9001 : // 아쿠아  수량 알아오기
		case 7100 :  //Go Fishing
		case 7106 :
		case 8003 : // MY GIFT LIST REQ
		case 2090 : // 출석 응답
		case 7302 : // 퀘스트 받기
		case 7303 : // 퀘스트 기다리기
		case 7200 : // 광고가 있는지 알아봄..

			// Every number grouped here sends just the common header, and the meaning of the
			// request is carried by the socket number alone.
			UnityJsonDataHeader _packet12 = new UnityJsonDataHeader();
			
			
			_packet12.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet12);
			break;



		case 9009:

			Json_9009 _packet13 = new Json_9009();
			_packet13.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet13);

			break;
		case 7301 : // 플레이어 요구 QUEST 성공!!!

			Json_7301 _packet14 = new Json_7301();
			_packet14.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet14);
			break;

		case 7304 :

			Json_7304 _packet15 = new Json_7304();
			_packet15.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// The nickname comes from Player's EquipCheckNickName at the moment of the call.
			_packet15.nickName = Player.Instance().EquipCheckNickName;
			strJson = JsonMapper.ToJson(_packet15);
			break;

		case 7101 : // 지도 변경

			Json_7101 _packet16 = new Json_7101();
			_packet16.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// sIndex is sent as the map number here, while other cases use it as an item or shop
			// index, so callers must set it for the request they are making.
			_packet16.mapNum = sIndex;
			strJson = JsonMapper.ToJson(_packet16);
			break;


		case 7102 :

			Json_7102 _packet17 = new Json_7102();
			_packet17.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// The Json_7102 object is used to compute the derived values. The text actually placed
			// in strJson is the string assembled below, which takes gauge, rod and line values
			// from the packet and the coin, bucks, fish and experience values directly from the
			// mGame_ fields.
			_packet17.getSC = (int)mGame_GetCoin;
			_packet17.getBucks = (int)mGame_GetBuck;
			_packet17.fishid = (int)mGame_FishID;
			_packet17.fishwe = (float)mGame_FishLbs;
			_packet17.today = nowDateToInt ();
			_packet17.mapNum = mFriendEvent.mRF2UI_Control.CurrentTournament.tMap;

			Player P_ = Player.Instance ();
			// The hook bar value is scaled by 100 and truncated toward zero, so 0.756 becomes 75.6
			// and then 75.
			_packet17.gauge = (int)(P_.SetTheHookBarValue * 100.0f);
			RodData _ROD_ = P_.GetEquippedRodData();
			_packet17.rodIndex = _ROD_.longIndex;
			_packet17.rodDur = (int)_ROD_.CurDuration;
			LineData _LINE_ = P_.GetEquippedLineData();
			_packet17.lineIndex = _LINE_.longIndex;
			_packet17.lineDur = (int)_LINE_.CurDuration;

			_packet17.gExp = (int)mGame_GetExp;
			
			_packet17.get408 = (int)mGame_Get408;
			_packet17.get409 = (int)mGame_Get409;
			_packet17.get410 = (int)mGame_Get410;
			
			
			// Header fields are written in the same order as SetHeader's arguments: comm,
			// facebookid and idfa are quoted strings, and the rest are bare numbers.
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			strJson = strJson + "\"getSC\":" + mGame_GetCoin + ",";
			strJson = strJson + "\"getBucks\":" + mGame_GetBuck + ",";
			strJson = strJson + "\"fishid\":" + mGame_FishID + ",";
			strJson = strJson + "\"fishwe\":" + mGame_FishLbs + ",";
			
			strJson = strJson + "\"gauge\":" + _packet17.gauge + ",";
			strJson = strJson + "\"rodIndex\":" + _packet17.rodIndex + ",";
			strJson = strJson + "\"rodDur\":" + _packet17.rodDur + ",";
			strJson = strJson + "\"lineIndex\":" + _packet17.lineIndex + ",";
			strJson = strJson + "\"lineDur\":" + _packet17.lineDur + ",";
			
			// getItems always holds nine entries: the counts for items 408, 409 and 410 followed
			// by six zeros. Counts of 2, 0 and 1 give [2,0,1,0,0,0,0,0,0].
			strJson = strJson + "\"getItems\":[" + mGame_Get408 + "," + mGame_Get409 + "," + mGame_Get410 + ",0,0,0,0,0,0],";
			
			strJson = strJson + "\"today\":" + _packet17.today + ",";
			strJson = strJson + "\"mapNum\":" + _packet17.mapNum + ",";
			strJson = strJson + "\"gExp\":" + mGame_GetExp + "}";
			
			break;
			
		// 낚시결과값을 보낸다..(우승 낚시 쪽지에서 획득한 낚시)
		case 7402 :

			// Same hand-built layout as 7102, with fishGrade and fishBig appended before the
			// closing brace.
			Json_7402 _packet18= new Json_7402();
			_packet18.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet18.getSC = (int)mGame_GetCoin;
			_packet18.getBucks = (int)mGame_GetBuck;
			_packet18.fishid = (int)mGame_FishID;
			_packet18.fishwe = (float)mGame_FishLbs;
			_packet18.today = nowDateToInt ();
			_packet18.mapNum = mFriendEvent.mRF2UI_Control.CurrentTournament.tMap;
			
			Player P__ = Player.Instance ();
			_packet18.gauge = (int)(P__.SetTheHookBarValue * 100.0f);
			RodData _ROD__ = P__.GetEquippedRodData();
			_packet18.rodIndex = _ROD__.longIndex;
			_packet18.rodDur = (int)_ROD__.CurDuration;
			LineData _LINE__ = P__.GetEquippedLineData();
			_packet18.lineIndex = _LINE__.longIndex;
			_packet18.lineDur = (int)_LINE__.CurDuration;
			
			_packet18.gExp = (int)mGame_GetExp;
			
			_packet18.get408 = (int)mGame_Get408;
			_packet18.get409 = (int)mGame_Get409;
			_packet18.get410 = (int)mGame_Get410;
			
			
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			strJson = strJson + "\"getSC\":" + mGame_GetCoin + ",";
			strJson = strJson + "\"getBucks\":" + mGame_GetBuck + ",";
			strJson = strJson + "\"fishid\":" + mGame_FishID + ",";
			strJson = strJson + "\"fishwe\":" + mGame_FishLbs + ",";
			
			strJson = strJson + "\"gauge\":" + _packet18.gauge + ",";
			strJson = strJson + "\"rodIndex\":" + _packet18.rodIndex + ",";
			strJson = strJson + "\"rodDur\":" + _packet18.rodDur + ",";
			strJson = strJson + "\"lineIndex\":" + _packet18.lineIndex + ",";
			strJson = strJson + "\"lineDur\":" + _packet18.lineDur + ",";
			
			strJson = strJson + "\"getItems\":[" + mGame_Get408 + "," + mGame_Get409 + "," + mGame_Get410 + ",0,0,0,0,0,0],";
			
			strJson = strJson + "\"today\":" + _packet18.today + ",";
			strJson = strJson + "\"mapNum\":" + _packet18.mapNum + ",";
			
			// Unlike in 7102, gExp ends with a comma here because two more fields follow it.
			strJson = strJson + "\"gExp\":" + mGame_GetExp + ",";
			
			strJson = strJson + "\"fishGrade\":" + mGame_FishGrade + ",";
			strJson = strJson + "\"fishBig\":" + mGame_ISBigFish + "}";
			
			break;

		case 7103 : // 지도에 해당하는 0~MAX까지 NPC 우승자 데이타 요구..
		case 7107 :

			// 7103 and 7107 share the Json_7103 layout and send sIndex as the map number, as case
			// 7101 does.
			Json_7103 _packet19 = new Json_7103();
			_packet19.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet19.mapNum = sIndex;
			strJson = JsonMapper.ToJson(_packet19);
			break;

		case 7104 :

			Json_7104 _packet20 = new Json_7104();
			_packet20.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// Map and ranking type come from tourRankingMap and tourRankingType, which must be set
			// before the request; 7105 sends only the type.
			_packet20.mapNum = tourRankingMap;
			_packet20.type = tourRankingType;

			strJson = JsonMapper.ToJson(_packet20);
			break;

		case 7105 :

			Json_7105 _packet21 = new Json_7105();
			_packet21.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);

			_packet21.type = tourRankingType;
			
			strJson = JsonMapper.ToJson(_packet21);
			break;

		case 2000 :

			Json_2000 _packet22 =  new Json_2000();
			_packet22.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet22.sIndex = sIndex;
			_packet22.sCoin = sCoin;

			// chargeStr depends on the sign of sIndex: 0 gives Bucks Sync, any positive index
			// gives Buy Use Bucks Sync, and a negative index leaves the packet's default value.
			if(sIndex == 0)
				_packet22.chargeStr = "Bucks Sync";
			else if(sIndex > 0)
				_packet22.chargeStr = "Buy Use Bucks Sync";
			
			strJson = JsonMapper.ToJson(_packet22);

			break;
			
		case 2001 :
			
			UnityJsonDataHeader _packet23 = new UnityJsonDataHeader();
			_packet23.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet23);
			break;
			
		case 2003 :
			UnityJsonDataHeader _packet24 = new UnityJsonDataHeader();
			_packet24.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet24);
			break;

		case 2004 :
			Json_2004 _packet25 = new Json_2004();
			_packet25.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);



			// The error text names the request that came before this one. If that was 2000, with
			// for example sIndex 5 and sCoin 100, the message ends in sIndex=5 sCoin=100. For any
			// previous number other than 2000, 2003 and 2005, only the base text is sent.
			_packet25.errmsg = "Bucks sync Error Socket Number = " + strBeforeSocket;

			switch( strBeforeSocket )
			{
				case "2000" :
					_packet25.errmsg += " sIndex=" + sIndex + " sCoin=" + sCoin;
					break;
					
				case "2003" :
					_packet25.errmsg += " GetUserIndex";
					break;
					
				case "2005" :
					// For 2005 the item count is read again from the popup's Multiple_BuyCount at
					// this moment, so it reflects the panel now, not necessarily what the earlier
					// 2005 request sent.
					_packet25.errmsg += " itemID=" + sIndex + " itemCount=" + mFriendEvent.mRF2UI_Control.popup_control.Popup_General_Panel.Multiple_BuyCount;
					break;
				
				
			}


			// Bucks Error...;
			strJson = JsonMapper.ToJson(_packet25);
			break;


		case 2093 :
			Json_2093 _packet91 = new Json_2093();
			_packet91.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// detect_cheating_msg must be filled before this number is requested; the packet
			// carries it as is.
			_packet91.hack_msg = detect_cheating_msg;
			strJson = JsonMapper.ToJson(_packet91);
			break;


		case 2005 :
			Json_2005 _packet26 = new Json_2005();
			_packet26.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet26.itemindex = sIndex;
			// sIndex supplies the item index and the purchase count comes from the general popup
			// panel, so this request depends on that panel's current state.
			_packet26.itemcount = mFriendEvent.mRF2UI_Control.popup_control.Popup_General_Panel.Multiple_BuyCount;
			strJson = JsonMapper.ToJson(_packet26);
			break;
			
		case 4013 :
		case 2010 :
		case 2020 :
		case 2030 :
		case 2040 :
		case 2050 :
			
			UnityJsonDataHeader _packet27 = new UnityJsonDataHeader();
			_packet27.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet27);
			break;
		case 2060 :
			
			// The shared BattleLogJson object is stamped with the new header and serialized
			// itself, so its header fields are overwritten in place rather than on a copy.
			BattleLogJson.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(BattleLogJson);
			break;

		case 2070:
			
			Json_2070 _packet28 = new Json_2070();
			_packet28.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet28.today = Today;
			strJson = JsonMapper.ToJson(_packet28);
			break;
				
			// code 3000 PlayFab RF2 
			// 페이스북 들어왔어 전송.. 나를 초대한 사람 혹은 그룹이 있는지 보내줘....
		case 3000 :
			
			Json_3000 _packet29 = new Json_3000();
			_packet29.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet29.userid = facebook_Long_Id;
			_packet29.friend_id = facebook_invite_token;
			_packet29.today = Today;
			// check is the inverse of the flag: isCheckInvite true sends 0, and false sends 1.
			if(isCheckInvite)
			{
				_packet29.check = 0;
			}else{
				_packet29.check = 1;
			}
			strJson = JsonMapper.ToJson(_packet29);
			break;
			
			// 페이스북 들어왔어 친구 들 초대 받았니??....
			// code 3001 PlayFab RF2
		case 3001 :
			
			Json_3001 _packet30 = new Json_3001();
			_packet30.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet30.userid = facebook_Long_Id;
			// The friend IDs are sent as the grouped string RF2UI_Control provides, alongside the
			// long form of the user's id.
			_packet30.friendsID = RF2UI_Control.instance().GetFaceBookFriendsID_str_grp;
			
			strJson = JsonMapper.ToJson(_packet30);
			break;
		// 3000 번 응답후 친구가 있는경우에만 친구 Guide 요청을 받았다고 보낸다....
		// code 3002 PlayFab RF2
		case 3002 :
			UnityJsonDataHeader _packet31 = new UnityJsonDataHeader();
			_packet31.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet31);
			break;
		
		case 3003 :
			Json_3003 _packet32 = new Json_3003();
			_packet32.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet32);
			break;
		
			
		case 3005 :
			Json_3005 _packet33 = new Json_3005();
			_packet33.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet33.userid = facebook_Long_Id;
			_packet33.today = Today;
			strJson = JsonMapper.ToJson(_packet33);
			break;
			
		case 3006 :
			Json_3006 _packet34 = new Json_3006();
			_packet34.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet34.userid = facebook_Long_Id;
			_packet34.pIndex = pIndex;
			_packet34.today = Today;
			strJson = JsonMapper.ToJson(_packet34);
			break;
			
		case 3008 :
			Json_3008 _packet35 = new Json_3008();
			_packet35.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet35);
			break;
			
		case 3009 :
			Json_3009 _packet36 = new Json_3009();
			_packet36.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet36);
			break;
			
		case 3010 :
			Json_3010 _packet37 = new Json_3010();
			_packet37.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet37);
			break;
			
		case 3011:
			UnityJsonDataHeader _packet38 = new UnityJsonDataHeader();
			_packet38.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet38);
			break;
		case 3013 :
			Json_3013 _packet39 = new Json_3013();
			_packet39.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet39);
			break;
			
		case 3014 :
			Json_3014 _packet40 = new Json_3014();
			_packet40.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet40.today = Today;
			strJson = JsonMapper.ToJson(_packet40);
			break;

		case 4000:
			
			Json_4000 _packet41 = new Json_4000();
			_packet41.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet41.userid = facebook_Long_Id;
			strJson = JsonMapper.ToJson(_packet41);
			break;
			
		case 4020 :
			Json_4020 _packet42 = new Json_4020();
			_packet42.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet42);
			break;
			
		case 4022 :
			Json_4022 _packet43 = new Json_4022();
			_packet43.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet43);
			break;
			
		case 4023 :
			Json_4023 _packet44 = new Json_4023();
			_packet44.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet44);
			break;
			
		case 4024:
			Json_4024 _packet45 = new Json_4024();
			_packet45.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet45);
			break;
		
		case 4002 :
			Json_4002 _packet46 = new Json_4002();
			_packet46.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet46.today = Today;

			// region is 0 when AppLanguage is 0 and 1 for any other value. If reading AppLanguage
			// throws, region falls back to 0 and the request is still sent.
			try
			{
				if(GlobalData.AppLanguage == 0)
					_packet46.region = 0;
				else
					_packet46.region = 1;
			}
			catch
			{
				_packet46.region = 0;
			}

			strJson = JsonMapper.ToJson(_packet46);
			break;
			
		case 4003 :
		case 4004 :
		case 4005 :
		case 4009 :
		case 4010 :
		case 5017 :
		case 5021 :
			
			UnityJsonDataHeader _packet47 = new UnityJsonDataHeader();
			_packet47.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet47);
			break;
		
		case 4007 :
			
			Json_4007 _packet48 = new Json_4007();
			_packet48.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			strJson = JsonMapper.ToJson(_packet48);
			break;
		
		case 4008:
			
			Json_4008 _packet49 = new Json_4008();
			_packet49.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet49.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet49);
			break;
		case 4025 :
			
			// Socket 4025 sends the Json_4011 layout, carrying m_iMailIndex as the mail index.
			Json_4011 _packet50 = new Json_4011();
			_packet50.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet50.mailIndex = m_iMailIndex;
			
			strJson = JsonMapper.ToJson(_packet50);
			break;
		case 4012:
			
			Json_4012 _packet51 = new Json_4012();
			_packet51.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			// The local UTC offset is sent as hours times 100. TimeSpan.ToString gives text such
			// as 09:00:00, whose first part 09 becomes 900, and an offset of minus five hours
			// gives -05:00:00 and -500. Minutes are dropped, so a +5:30 offset also sends 500.
			System.TimeZone zone = System.TimeZone.CurrentTimeZone;
			System.DateTime local = System.DateTime.Now;
			System.TimeSpan utcOffset = zone.GetUtcOffset (local);
			
			string[] subString =  utcOffset.ToString ().Split(':');
			
			int HourToInt = (int.Parse (subString [0]) * 100);
			
			
			_packet51.UTC = HourToInt;
			
			strJson = JsonMapper.ToJson(_packet51);
			break;
		case 4014:
			
			Json_4014 _packet52 = new Json_4014();
			_packet52.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet52.helpNum = endHelpNum;
			
			strJson = JsonMapper.ToJson(_packet52);
			break;
		
		case 4016:
			
			Json_4016 _packet53 = new Json_4016();
			_packet53.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet53.fid = m_iAlbumQuestFishID;
			
			strJson = JsonMapper.ToJson(_packet53);
			break;
		
		case 4018:
			
			Json_4018 _packet54 = new Json_4018();
			_packet54.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet54.qIndex = m_iSpotAlbumeDoneIndex;
			
			strJson = JsonMapper.ToJson(_packet54);
			break;
		
		case 4019:
			
			Json_4019 _packet55 = new Json_4019();
			_packet55.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet55.mapIndex = m_iSpotAlbumeMapIndex;
			
			strJson = JsonMapper.ToJson(_packet55);
			break;
		
		
		case 5000 :
			
			Json_5000 _packet56 = new Json_5000();
			_packet56.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			// Type, id and coin-or-bucks type come from the m_Equip_ fields, which 5000, 5001 and
			// 5009 all read, so they must describe the intended item before each of these calls.
			_packet56.type = m_Equip_type_i;
			_packet56.id = m_Equip_id_i;
			_packet56.rtype = m_Equip_coin_bucks_type_i;
			
			strJson = JsonMapper.ToJson(_packet56);
			break;
			
		case 5001:

			Json_5001 _packet57 = new Json_5001();
			_packet57.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet57.type = m_Equip_type_i;
			_packet57.id = m_Equip_id_i;
			_packet57.utype = m_Equip_coin_bucks_type_i;
			
			strJson = JsonMapper.ToJson(_packet57);
			break;
			
		case 5002:
			
			Json_5002 _packet58 = new Json_5002();
			_packet58.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet58.type = m_Equip_type_i;
			
			strJson = JsonMapper.ToJson(_packet58);
			break;
			
		case 5003:
			
			Json_5003 _packet59 = new Json_5003();
			_packet59.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet59.type = m_Equip_type_i;
			_packet59.rIndex = m_Equip_rIndex_l;
			
			strJson = JsonMapper.ToJson(_packet59);
			
			break;
		
		case 5004 :
		case 5014 :

			// 5004 and 5014 share the Json_5004 layout and its buy fields; they differ only in
			// url_socket_number.
			Json_5004 _packet60 = new Json_5004();
			_packet60.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet60.type = m_Equip_type_i;
			_packet60.rID = m_Equip_id_i;
			_packet60.btype = m_Equip_buyType;
			_packet60.bcount = m_Equip_buyCount;
			_packet60.shopindex = m_Equip_shopIndex;
			_packet60.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet60);
			break;
			
		case 5005:
			
			Json_5005 _packet61 = new Json_5005();
			_packet61.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet61.shopindex = m_Equip_shopIndex;
			_packet61.itemID = m_Equip_id_i;
			
			_packet61.today = nowDateToInt();
			
			strJson = JsonMapper.ToJson(_packet61);
			break;
		
		case 5006:
			
			Json_5006 _packet62 = new Json_5006();
			_packet62.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet62.type = m_Equip_type_i;
			_packet62.shopindex = m_Equip_shopIndex;
			_packet62.bcount = m_Equip_bCount;
			
			_packet62.today = nowDateToInt ();
			
			// ucount is always sent as 0 in this request.
			_packet62.ucount = 0;
			
			strJson = JsonMapper.ToJson(_packet62);
			break;
			
		case 5007:
			
			Json_5007 _packet63 = new Json_5007();
			_packet63.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet63.shopindex = m_Equip_shopIndex;
			
			_packet63.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet63);
			break;
			
		case 5008:
			
			Json_5008 _packet64 = new Json_5008();
			_packet64.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet64.shopindex = m_Equip_shopIndex;
			
			_packet64.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet64);
			break;
		
		case 5009:
			
			Json_5009 _packet65 = new Json_5009();
			_packet65.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			_packet65.rid = m_iEquip_Rid;
			_packet65.lid = m_iEquip_Lid;
			_packet65.rtype = m_Equip_coin_bucks_type_i;
			
			strJson = JsonMapper.ToJson(_packet65);
			break;
		
		case 5010:
			
			Json_5010 _packet66 = new Json_5010();
			_packet66.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			// The lost lure index comes from the popup control and the battle index from
			// BattleLogJson.bIndex, so both should refer to the same fishing attempt.
			_packet66.lureIndex = mFriendEvent.mRF2UI_Control.popup_control.LostLureIndex;
			_packet66.battleIndex = BattleLogJson.bIndex;
			
			strJson = JsonMapper.ToJson(_packet66);
			break;
			
		case 5011:
			
			Json_5011 _packet67 = new Json_5011();
			_packet67.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			
			_packet67.rodID = m_iEquip_Rid;
			_packet67.lineID = m_iEquip_Lid;
			
			strJson = JsonMapper.ToJson(_packet67);
			break;
		
		
		case 5018:
			Json_5018 _packet68 = new Json_5018();
			_packet68.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// mapIndex is the shop index minus 1000800, so a shop index of 1000803 sends map 3,
			// and a shop index below 1000800 gives a negative value.
			_packet68.mapIndex = m_Equip_shopIndex - 1000800;
			_packet68.today = nowDateToInt ();
			strJson = JsonMapper.ToJson(_packet68);
			break;

		case 5020:
			
			Json_5020 _packet69 = new Json_5020();
			_packet69.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet69);
			break;
		case 6000 :
			
		case 6002 :
		case 6008:
		case 6012:
		case 6014 :
		case 6019 :
			
			// These numbers, like the earlier groups, send only the common header.
			UnityJsonDataHeader _packet70 = new UnityJsonDataHeader();
			_packet70.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet70);
			
			break;
		case 6020 :
			
			Json_6020 _packet71 = new Json_6020();
			_packet71.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// m_qID, m_qCount and m_qEnd are shared with case 6001, which also sends m_qType and
			// m_qNext, so they hold whichever quest was set last.
			_packet71.qID = m_qID;
			_packet71.qCount = m_qCount;
			_packet71.qEnd = m_qEnd;
			_packet71.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet71);
			break;
		case 6001 :
			
			Json_6001 _packet72 = new Json_6001();
			_packet72.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet72.qType = m_qType;
			_packet72.qID = m_qID;
			_packet72.qCount = m_qCount;
			_packet72.qEnd = m_qEnd;
			_packet72.qNext = m_qNext;
			_packet72.today = nowDateToInt ();
			
			strJson = JsonMapper.ToJson(_packet72);
			break;
			
		case 6003 :
			
			Json_6003 _packet73 = new Json_6003();
			_packet73.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			// 큰고기가 뜨나?
			Player P = Player.Instance ();
			
			// count stays 0 when the inventory has no item 409, so a missing item is treated the
			// same as an empty stack.
			int count = 0;
			
			ItemData _k_11 = P.Inventory.GetItemDataFromID(409);
			
			if(_k_11 != null)
			{
				count = _k_11.Quantity;
			}
			
			
			
			
			// item1 is 1 only when the player has chosen to use the item and holds at least one.
			// That branch also sets UseOnePeromon and records a USE_ITEM retention event, and the
			// other branch clears the flag, so building this request changes player state as well
			// as the request text.
			if(P.UsePeromon && count > 0)
			{
				_packet73.item1 = 1;
				P.UseOnePeromon = true;
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("USE_ITEM","Big_Up");
				
			}else{
				_packet73.item1 = 0;
				P.UseOnePeromon = false;
			}
			// item2 is always 0 and UseOneLuckyItem is always cleared for this request.
			_packet73.item2 = 0;
			P.UseOneLuckyItem = false;
			
			// fishing_type comes from the map selection control's SpendEnergyCode.
			_packet73.fishing_type = RF2UI_Control.instance().selectMapControl.SpendEnergyCode;
			
			strJson = JsonMapper.ToJson(_packet73);
			break;

		case 6004 :
			
			Json_6004 _packet74 = new Json_6004();
			_packet74.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet74.getSC = (int)mGame_GetCoin;
			_packet74.getBucks = (int)mGame_GetBuck;
			_packet74.fishid = (int)mGame_FishID;
			_packet74.fishwe = (float)mGame_FishLbs;
			_packet74.today = nowDateToInt ();

			Player P4 = Player.Instance ();
			_packet74.gauge = (int)(P4.SetTheHookBarValue * 100.0f);
			RodData _ROD_4 = P4.GetEquippedRodData();
			_packet74.rodIndex = _ROD_4.longIndex;
			_packet74.rodDur = (int)_ROD_4.CurDuration;
			LineData _LINE_4 = P4.GetEquippedLineData();
			_packet74.lineIndex = _LINE_4.longIndex;
			_packet74.lineDur = (int)_LINE_4.CurDuration;
			
			_packet74.gExp = (int)mGame_GetExp;
			
			_packet74.get408 = (int)mGame_Get408;
			_packet74.get409 = (int)mGame_Get409;
			_packet74.get410 = (int)mGame_Get410;
			
			
			// Hand-built like 7102 but without mapNum, and gExp closes the object.
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			strJson = strJson + "\"getSC\":" + mGame_GetCoin + ",";
			strJson = strJson + "\"getBucks\":" + mGame_GetBuck + ",";
			strJson = strJson + "\"fishid\":" + mGame_FishID + ",";
			strJson = strJson + "\"fishwe\":" + mGame_FishLbs + ",";
			
			strJson = strJson + "\"gauge\":" + _packet74.gauge + ",";
			strJson = strJson + "\"rodIndex\":" + _packet74.rodIndex + ",";
			strJson = strJson + "\"rodDur\":" + _packet74.rodDur + ",";
			strJson = strJson + "\"lineIndex\":" + _packet74.lineIndex + ",";
			strJson = strJson + "\"lineDur\":" + _packet74.lineDur + ",";
			
			strJson = strJson + "\"getItems\":[" + mGame_Get408 + "," + mGame_Get409 + "," + mGame_Get410 + ",0,0,0,0,0,0],";
			
			strJson = strJson + "\"today\":" + _packet74.today + ",";
			
			strJson = strJson + "\"gExp\":" + mGame_GetExp + "}";
			break;

		case 6023 :
			
			Json_6023 _packet80 = new Json_6023();
			_packet80.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet80.getSC = (int)mGame_GetCoin;
			_packet80.getBucks = (int)mGame_GetBuck;
			_packet80.fishid = (int)mGame_FishID;
			_packet80.fishwe = (float)mGame_FishLbs;
			_packet80.today = nowDateToInt ();
			
			Player P2 = Player.Instance ();
			_packet80.gauge = (int)(P2.SetTheHookBarValue * 100.0f);
			RodData _ROD_2 = P2.GetEquippedRodData();
			_packet80.rodIndex = _ROD_2.longIndex;
			_packet80.rodDur = (int)_ROD_2.CurDuration;
			LineData _LINE_2 = P2.GetEquippedLineData();
			_packet80.lineIndex = _LINE_2.longIndex;
			_packet80.lineDur = (int)_LINE_2.CurDuration;
			
			_packet80.gExp = (int)mGame_GetExp;
			_packet80.get408 = (int)mGame_Get408;
			_packet80.get409 = (int)mGame_Get409;
			_packet80.get410 = (int)mGame_Get410;
			
			// Same as 6004 with fishGrade and fishBig appended, in the same way that 7402 extends
			// 7102.
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			strJson = strJson + "\"getSC\":" + mGame_GetCoin + ",";
			strJson = strJson + "\"getBucks\":" + mGame_GetBuck + ",";
			strJson = strJson + "\"fishid\":" + mGame_FishID + ",";
			strJson = strJson + "\"fishwe\":" + mGame_FishLbs + ",";
			
			strJson = strJson + "\"gauge\":" + _packet80.gauge + ",";
			strJson = strJson + "\"rodIndex\":" + _packet80.rodIndex + ",";
			strJson = strJson + "\"rodDur\":" + _packet80.rodDur + ",";
			strJson = strJson + "\"lineIndex\":" + _packet80.lineIndex + ",";
			strJson = strJson + "\"lineDur\":" + _packet80.lineDur + ",";
			
			strJson = strJson + "\"getItems\":[" + mGame_Get408 + "," + mGame_Get409 + "," + mGame_Get410 + ",0,0,0,0,0,0],";
			
			strJson = strJson + "\"today\":" + _packet80.today + ",";
			
			strJson = strJson + "\"gExp\":" + mGame_GetExp + ",";
			
			strJson = strJson + "\"fishGrade\":" + mGame_FishGrade + ",";
			strJson = strJson + "\"fishBig\":" + mGame_ISBigFish + "}";
			
			break;


			// code 6005 물고기 판매 데이터 보내기
		case 6005 :
			Json_6005 _packet75 = new Json_6005();
			_packet75.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			// 획득한 코인
			_packet75.getSC = (int)mGame_FishSell_Coin;
			// The coin total is cast to int, while use416 is passed through from
			// mGame_FishSell_use416 as it is.
			_packet75.use416 = mGame_FishSell_use416;
			
			strJson = JsonMapper.ToJson(_packet75);
			break;
			// code 6006 인벤토리 물고기 낚시
		case 6006 :
		case 6024 :
			// 6006 and 6024 share the Json_6006 layout and both send m_FishID.
			Json_6006 _packet76 = new Json_6006();
			_packet76.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			
			
			_packet76.fishid = m_FishID;
			
			strJson = JsonMapper.ToJson(_packet76);
			break;
			
			// code 6007 PlayFab RF2 NPC 낚시
		case 6007 :
			Json_6007 _packet77 = new Json_6007();
			_packet77.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// The NPC fish id and weight are copied from strIN_fishID and strIN_fishlbs without
			// conversion.
			_packet77.fishid = strIN_fishID; 
			_packet77.fishwe = strIN_fishlbs; 
			
			strJson = JsonMapper.ToJson(_packet77);
			break;
			
		case 6009 :
			Json_6009 _packet78 = new Json_6009();
			_packet78.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			// Besides the two result indexes, the currently equipped rod and line are reported,
			// with durability truncated to int.
			_packet78.rIndex = game_rIndex; 
			_packet78.nrIndex = game_nIndex;
			
			Player P3 = Player.Instance ();
			RodData _ROD_3 = P3.GetEquippedRodData();
			_packet78.rodIndex = _ROD_3.longIndex;
			_packet78.rodDur = (int)_ROD_3.CurDuration;
			LineData _LINE_3 = P3.GetEquippedLineData();
			_packet78.lineIndex = _LINE_3.longIndex;
			_packet78.lineDur = (int)_LINE_3.CurDuration;
			
			strJson = JsonMapper.ToJson(_packet78);
			break;

		case 6013 :
			Json_6013 _packet94 = new Json_6013();
			_packet94.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			_packet94.useItem = userItemType;

			// The JSON text is built by hand from the header values and userItemType, so only
			// those fields are sent.
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			strJson = strJson + "\"useItem\":" + userItemType + "}";
			break;
			

			// code 7000 PlayFab RF2 유저 데이타를 요구..
			// 처음 play fag rf2를 실행하면 이 요청을 보냄..
		case 7000 :

			Player P7 = Player.Instance ();

			// Each count starts at 0, so an item missing from the inventory is sent as 0 instead
			// of being read through a null reference.
			int count1 = 0;
			int count2 = 0;
			int count3 = 0;

			ItemData _k_111 = P7.Inventory.GetItemDataFromID(408);
			ItemData _k_112 = P7.Inventory.GetItemDataFromID(409);
			ItemData _k_113 = P7.Inventory.GetItemDataFromID(410);

			if(_k_111 != null)
			{
				count1 = _k_111.Quantity;
			}
			if(_k_112 != null)
			{
				count2 = _k_112.Quantity;
			}
			if(_k_113 != null)
			{
				count3 = _k_113.Quantity;
			}
			
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			// Rank and FishTanks.Level are each sent with one added, so a Rank of 0 is sent as
			// userLv 1.
			strJson = strJson + "\"userLv\":" + (P7.Rank+1) + ",";
			strJson = strJson + "\"SC\":" + P7.Coins + ",";
			strJson = strJson + "\"fishTank\":" + (P7.FishTanks.Level+1) + ",";
			strJson = strJson + "\"item408\":" + count1 + ",";
			strJson = strJson + "\"item409\":" + (count2) + ",";
			strJson = strJson + "\"item410\":" + count3 + "}";
			
			break;

		
		case 7005 :
			strJson = "{\"comm\":\"" + comm + "\",\"facebookid\":\"" + facebookid + "\",\"idfa\":\"" + idfa + "\",\"userIndex\":" + userIndex + ",\"gamever\":" + gamever + ",\"gameid\":" + gameid + ",\"time\":" + (long)millisec + ",";
			
			// The fish tank is sent as an object keyed by index strings. With two fish the data
			// part reads {"0":{"fishId":12,"fishWe":3.5},"1":{...}}, and with an empty tank the
			// loop never runs and data is {}.
			strJson = strJson + "\"data\":{";

			Player loadPlayer = Player.Instance ();

			// Cloud 에 fishId, fishWe 를 form data로 만들어 기록 해라..
			int allFish = loadPlayer.FishTanks.GetFishCount();
			
			for(int i = 0; i < allFish; i ++)
			{
				int fishID = (int)loadPlayer.FishTanks.GetFishDataFromIndex(i).id;
				// fishWe is a float written with the invariant culture, so the decimal
				// separator is always a dot whatever the device locale.
				float fishWe = loadPlayer.FishTanks.GetBesFishSize(i);
				
				
				// Only entries after the first get a leading comma, which keeps the object valid
				// for any fish count.
				if(i == 0)
					strJson = strJson + "\"" + i + "\":{";
				else
					strJson = strJson + ",\"" + i + "\":{";
				
				
				
				strJson = strJson + "\"fishId\":" + fishID + ",";
				strJson = strJson + "\"fishWe\":" + fishWe.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
				
				
				strJson = strJson + "}";
				
			}
			
			// The first brace closes data and the second closes the whole body.
			strJson = strJson + "}";
			
			strJson = strJson + "}";
				

			break;
			
			// Mission 하나의 정보 서버에 요청하기..,
		case 5015:
			
			Json_5015 _packet79 = new Json_5015();
			_packet79.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet79);
			
			break;
		case 5022:
			
			// 5022 sends the same header-only Json_5015 layout as 5015 under its own socket
			// number.
			Json_5015 _packetMISSION_V2 = new Json_5015();
			_packetMISSION_V2.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packetMISSION_V2);
			
			break;

		// Mission 완료 보고..
		case 5016:
			UnityJsonDataHeader _packet81 = new UnityJsonDataHeader();
			_packet81.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet81);
			break;
			
		case 5019: //맥시멈 쪽지 요구:
			
			UnityJsonDataHeader _packet82 = new UnityJsonDataHeader();
			_packet82.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet82);
			
			break;
			
		case 3007 :
			
			Json_3007 _packet83 = new Json_3007();
			_packet83.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);

			strJson = JsonMapper.ToJson(_packet83);

			break;
		
			// code 6015 물고기 미니게임 시작
		case 6015 :
			
			Json_6015 _packet84 = new Json_6015();
			_packet84.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet84);
			break;

		
			// code 6016 미니게임 끈자 리스트 가겨오기
		case 6016 :
			
			Json_6016 _packet92 = new Json_6016();
			_packet92.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);

			strJson = JsonMapper.ToJson(_packet92);
			break;

			// code 6017 미니게임 끈자 리스트 가겨오기
		case 6017 :
			
			Json_6017 _packet85 = new Json_6017();
			_packet85.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);

			strJson = JsonMapper.ToJson(_packet85);
			break;

		case 6018:
			Json_6018 _packet86 = new Json_6018();
			_packet86.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet86);
			break;

		case 8001:
			
			Json_8001 _packet87 = new Json_8001();
			_packet87.today = Today;
			_packet87.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet87);
			break;

		case 8002:
			
			Json_8002 _packet88 = new Json_8002();
			_packet88.today = Today;
			_packet88.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet88);
			break;
			
		case 8004:
			
			Json_8004 _packet89 = new Json_8004();
			_packet89.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet89);
			break;
			
		case 8005:
			Json_8005 _packet90 = new Json_8005();
			_packet90.SetHeader(comm, facebookid, idfa, userIndex, gamever, gameid, (long)millisec);
			strJson = JsonMapper.ToJson(_packet90);
			break;
			
		}
		
		// The port follows the thousands range of the socket number. Below 3000 uses 13000, 3000
		// to 3999 uses 13001, and each later block up to 9999 has its own port, so 6004 goes to
		// 13404. Numbers of 10000 or more match no branch and keep the port from the previous
		// call.
		if(m_iSendScoket_Number < 3000)
		{
			url_port_number = "13000"; // main
		}else if(m_iSendScoket_Number < 4000)
		{
			url_port_number = "13001"; // play fab
		}else if(m_iSendScoket_Number < 5000){
			url_port_number = "13202"; // equip shop info
		}else if(m_iSendScoket_Number < 6000){
			url_port_number = "13003"; // 맥시멈 , 미니항 , 광장
		}else if(m_iSendScoket_Number < 7000){
			url_port_number = "13404"; // fish, fishing
		}else if(m_iSendScoket_Number < 8000){
			url_port_number = "13005";
                }else if(m_iSendScoket_Number < 9000){
			url_port_number = "13006"; // FRIENDS
                }else if(m_iSendScoket_Number < 10000){
			url_port_number = "13007";
		}
		
		
		// The send is started only after strJson, url_socket_number and url_port_number are all
		// set for this request, and this method does not wait for the reply.
		StartCoroutine(SendJsonWait());
	}

}
