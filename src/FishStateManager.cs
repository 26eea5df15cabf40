/*
 * Simulates a hooked fish's changing state value. StartState seeds the value from GameData, picks
 * random time and state patterns, reads the min and max for the fish's rank, and enables Update.
 * Each cycle has three periods. In each period, Update spreads that period's step over its frame
 * count and clamps the value; after the third period, it chooses new patterns. StateValue and
 * GetMaxStatus expose the result.
 */
using UnityEngine;


public class FishStateManager : MonoBehaviour
{
    public Vector3[] timePattern;
    public Vector3[] statePattern;
    /// <summary>
    /// x is the minimum and y the maximum state value for the fish level used as the index.
    /// </summary>
    public Vector2[] stateRange;       // 물고기 랭크별 스테이트 범위

    int timePatternIndex;       // 랜덤      
    int statepatternIndex;

    int curFrame; // 현 프레임.
    int period;

    bool bStart;

    int minStatus;
    int maxStatus;

    /// <summary>
    /// Pool of state pattern indices. When a cycle ends, the next statepatternIndex is drawn from
    /// it, so every value has to be a valid statePattern index.
    /// </summary>
    int[] stateTable = new[]         // 스테이트 패턴       
    {
        2,0,0,
        4,2,1,
        4,0,2,
        1,0,2,
        0,0,4,
        3,0,2,
        4,2,0,
        0,4,2,
        0,2,0,
        1,0,2,
        0,2,3,
        4,0,4,
        2,3,2,
        4,4,3,
        2,3,3,
        0,2,0,
        2,1,4,
        2,3,0,
        4,4,1,
        2,0,2,
        0,2,4,
        1,0,3,
        1,4,2,
        0,2,0,
        4,2,2,
        3,0,4,
        0,1,2,
        0,2,4,
        2,0,4,
        0,2,4,
        1,0,2,
        2,4,0,
        3,1,0,
        2
    };

    float stateValue = 50.0f;

    private static FishStateManager inst = null;

    public static FishStateManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(FishStateManager)) as FishStateManager;
        }
        return inst;
    }

    public float StateValue
    {
        get
        {
            return stateValue;
        }
    }

    // Use this for initialization
    void Start()
    {
        stateValue = 50.0f;
        // Integer Random.Range excludes the upper bound, so time patterns are 0-3 and state
        // patterns 0-4.
        timePatternIndex = Random.Range(0, 4);
        statepatternIndex = Random.Range(0, 5);
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until StartState runs.
        if (bStart)
        {
            // Component period of each pattern: the state pattern gives the total change and the
            // time pattern the frame count. With v = 10 and f = 20, the value grows by 0.5 per
            // frame, 10 over the period. The float cast avoids integer division.
            int v = (int)statePattern[statepatternIndex][period];
            int f = (int)timePattern[timePatternIndex][period];
            stateValue += (float)v / f;

            // The value is clamped to the rank's range on every frame.
            if (stateValue > maxStatus)
            {
                stateValue = maxStatus;
            }
            else if (stateValue < minStatus)
            {
                stateValue = minStatus;
            }

            curFrame++;

            // After f frames the next period starts; after period 2 the cycle restarts with fresh
            // patterns.
            if (curFrame >= f)
            {
                ++period;
                if (period >= 3)
                {
                    period = 0;
                    timePatternIndex = Random.Range(0, 4);
                    statepatternIndex = ExtRandom<int>.Choice(stateTable);
                }
                curFrame = 0;
            }
        }
    }

    public void StartState()
    {
        // The starting value is random between the GameData bounds and is not clamped until the
        // first Update.
        stateValue = UnityEngine.Random.Range(GameData.Instance().statusInitStart, GameData.Instance().statusInitEnd);
        timePatternIndex = Random.Range(0, 4);
        statepatternIndex = Random.Range(0, 5);

        // The fish's level indexes stateRange, so stateRange needs an entry for every level.
        int rank = (int) GameData.Instance().fishData.level;

        minStatus = (int) stateRange[rank].x;
        maxStatus = (int) stateRange[rank].y;

        period = 0;
        curFrame = 0;
        bStart = true;

    }

    public int GetMaxStatus()
    {
        return maxStatus;
    }    
}
