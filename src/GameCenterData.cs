/*
 * Holds static play counters and pushes them to the platform's score and achievement services
 * through Support. CheckUpdateHighScore writes one score to a per-route board (index + 1) and to
 * the shared board 0. CheckAchievement turns each counter into a 0–100 progress value per
 * achievement, reports it, and then asks FileIO to save achievement state. The counters are plain
 * statics, so they must be set before CheckAchievement runs for the reported progress to reflect
 * them.
 */
using UnityEngine;


public class GameCenterData: MonoBehaviour
{
	public const int MAIN_QUEST_COUNT = 169;
	public const int FISH_ALBUM_COUNT = 97;
	
    public static int fishingCount = 0;
    public static int fishAlbumCount;


    public static int treasureBox;

    public static int pearlCount;

    public static int trashCanCount;

    public static int lv10RodCount;

    public static int lv10LineCount;

    public static int rivalTopCount;

    void Start()
    {


    }

    public static void CheckUpdateHighScore(int index, double score)
    {
        double point = score;
        double myHighScore = 0;
        double worldHighScore = 0;
        int this_Way_index;

        // Scores above 20000 are reported as 0 rather than capped, so 25000 becomes 0 on both
        // boards.
        if (point > 20000){
            point = 0;
        }

        // Board 0 is the shared board, so per-route boards start at 1 and index 0 maps to board 1.
        this_Way_index = index+1;

        myHighScore = Support.GetHighScore(this_Way_index);
        worldHighScore = Support.GetHighScore(0);

		// On Android both boards are sent the score without comparing against the stored best;
		// elsewhere each board is updated only when the score beats its stored value.
		if (Application.platform == RuntimePlatform.Android) 
		{
			Support.UpdateHighScore(this_Way_index, point);
			Support.UpdateHighScore(0, point);
		} 
		else 
		{
			if (point > myHighScore) {
				Support.UpdateHighScore(this_Way_index, point);
			}
			if (point > worldHighScore) {
				Support.UpdateHighScore(0, point);
			}
		}
    }

    public static void CheckAchievement()
    {
        // Nothing is reported or saved when the platform service is not connected.
        if (!Support.IsGameCenterConnect())
            return;

        float percent = 0.0f;
        // Each goal maps a counter to percent as counter * 100 / target and clamps at 100; here
        // the target is 1 catch, so any catch completes AC_11.
        percent = fishingCount * 100;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_11, percent);
        percent = fishingCount;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_12, percent);
        // fishingCount / 5 is integer division before the float assignment, so progress moves in
        // whole steps: 7 catches give 1, and 500 catches reach 100. AC_14 and AC_15 complete at
        // 1000 and 5000.
        percent = fishingCount / 5;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_13, percent);
        percent = fishingCount / 10;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_14, percent);
        percent = fishingCount / 50;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_15, percent);
        // Treasure boxes complete AC_16 at 10 and AC_17 at 100; pearls below follow the same 10
        // and 100 targets.
        percent = treasureBox*10;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_16, percent);
        percent = treasureBox;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_17, percent);
        percent = pearlCount*10;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_18, percent);
        percent = pearlCount;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_19, percent);

        // Trash cans complete AC_20 at 50, since 50 * 2 = 100.
        percent = trashCanCount * 2;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_20, percent);

        // A single level 10 rod, or line below, completes AC_02 or AC_03.
        percent = lv10RodCount * 100;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_02, percent);

        percent = lv10LineCount * 100;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
		Support.CheckAchievment(Achievement.AC_03, percent);

        // Album goals complete at 15, 30, 50 and 75 entries, and then at FISH_ALBUM_COUNT for AC_08. For
        // example, 15 * 100 / 15 = 100.
        percent = fishAlbumCount * 100.0f/15.0f;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_04, percent);

        percent = fishAlbumCount * 100.0f / 30.0f;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_05, percent);

        percent = fishAlbumCount * 100.0f / 50.0f;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_06, percent);

        percent = fishAlbumCount * 100.0f / 75.0f;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_07, percent);

        percent = fishAlbumCount * 100.0f / FISH_ALBUM_COUNT;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_08, percent);


        // Rival top finishes complete AC_21 at 10, AC_22 at 50 and AC_23 at 100.
        percent = rivalTopCount * 10;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_21, percent);

        percent = rivalTopCount * 2;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_22, percent);

        percent = rivalTopCount;
        if (percent > 100.0f)
        {
            percent = 100.0f;
        }
        Support.CheckAchievment(Achievement.AC_23, percent);

        // Saving runs once, after every achievement has been reported, and only when connected.
        FileIO.Instance().AchivementSave();

    }
}
