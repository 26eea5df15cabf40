using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Field names have to match the server's JSON keys exactly; renaming one drops its value.
/// </summary>
public class DailyAlbumGetData
{
    public int f_id1;
    public int f_count1;    //n에 시작하는 해당 변수들은 모두 json 데이터용.
    public int f_id2;
    public int f_count2;
    public int f_id3;
    public int f_count3;

    public long resetTimer; //초기화 타이머
    public int endDay;//종료날짜, is_complete이 1 이상일때 보상이 완료된z도감
    public int endCount;    //보상은 해당 값만큼 is_complete값이 늘어나고 종료.
    public int f1_reType;   //잡은 물고기의 보상 종류 (붕어밥, 코인, 개인블럭, 루어 등등)
    public int f1_reValue;  //잡은 물고기의 보상 종류의 보상 값
    public int f2_reType;
    public int f2_reValue;
    public int f3_reType;
    public int f3_reValue;


    //일일도감이 랭킹 표절방지를 위해 조작된 rpc 프로세스를 추가함. 받은 물고기수를 저장하여 일말의 조작을 방지함.
    public int f_catch1;    //잡은 물고기의 성공 횟수
    public int f_catch2;
    public int f_catch3;
}


public class Result_6022 : Result_JsonBase
{
    public new Result_6022_Data data;

    public class Result_6022_Data
    {
        //일일도감에 해당하는 데이터
        public List<DailyAlbumGetData> album_list;
    }

}
