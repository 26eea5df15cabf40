/*
 * Runs the fishing game as a set of GameSystem objects, one per eState, and routes touch input to
 * the current one. Instance finds the scene's StateManager lazily. ChangeState, SavedChangeState
 * and ChangePrevState only record the new state and notify enabled state objects. The actual
 * switch happens on the next Update, which ends the old system, picks the new one from gameSystems
 * by the state's int value, and starts it. Ordinary frames just call Update on the current system,
 * and a negative curState stops all of this.
 */
using UnityEngine;
using System.Collections;


public class StateManager : MonoBehaviour, TouchObject
{
	static StateManager inst = null;
	public static StateManager Instance()
	{
		if( inst == null )
		{
			inst = GameObject.FindObjectOfType(typeof(StateManager)) as StateManager;
		}
		return inst;
	}
    public FishStateManager fishStateMan;
    public GameObject sceneRoot;

    public eState gameState { get { return curState; } }
    public eState gamePrevState { get { return prevState; } }

    private eState curState;
    private eState prevState;
#region helper vars & handling
    /// <summary>
    /// Position in gameSystems is the lookup key: the system at index i runs when (int)curState is
    /// i. The order in which Start adds systems must therefore follow eState.
    /// </summary>
    ArrayList stateObjects;
    ArrayList gameSystems;
    GameSystem curSystem = null;
    /// <summary>
    /// These flags describe the pending switch: bSavedChange skips End on the old system, and
    /// bLoadedChange skips Start on the new one.
    /// </summary>
    bool bChangeState = false;
    bool bSavedChange = false;
    bool bLoadedChange = false;
#endregion

    void Awake()
    {
		stateObjects= new ArrayList();

		gameSystems = new ArrayList();
	}
	
	// Use this for initialization
	void Start ()
	{
        // Idle is added first and started immediately, so the system at index 0 is current at
        // startup.
        GameSystem sys = new cSystemIdle();
        if (sys == null)
		    return;

        gameSystems.Add(sys);
        curSystem = sys;

        sys = new cSystemCast();
        gameSystems.Add(sys);
        sys = new cSystemLure();
        gameSystems.Add(sys);
        sys = new cSystemBattle();
        gameSystems.Add(sys);
        sys = new cSystemCatch();
        gameSystems.Add(sys);
        sys = new cSystemFailed();
        gameSystems.Add(sys);
        sys = new cSystemResult();
        gameSystems.Add(sys);
        sys = new cSystemReward();
        gameSystems.Add(sys);
        sys = new cSystemPause();
        gameSystems.Add(sys);
        sys = new cSystemHelpPause();
        gameSystems.Add(sys);

        sys = new cSystemRivalBattleResult();
        gameSystems.Add(sys);
        sys = new cSystemFinishRivalBattle();
        gameSystems.Add(sys);

        curSystem.Start();

   		TouchManager.AddObject(this, "StateManager-Start");
	}

    void Update()
    {
        if (curState < 0)
            return;

        // No system gets an Update on the switch frame. If several changes arrive before it, the
        // old system's End runs once with the latest state, and only the last state's system
        // starts.
        if (bChangeState)
        {
            if (!bSavedChange)
            {
                // End receives the state being switched to, because curState has already been
                // overwritten.
                curSystem.End(curState);
            }
            bChangeState = false;
            curSystem = (GameSystem)gameSystems[(int)curState];
            if (!bLoadedChange)
            {
                curSystem.Start();
            }
        }
        else
        {
            curSystem.Update();
        }
    }
    
    public void DeleteTouchObject()
    {
	    TouchManager.DeleteObject(this, "StateManager-Delete");
    }
    
    public void AddTouchObject()
    {
	    TouchManager.AddObject(this, "StateManager-Add");
    }
    
	void OnDestroy()
	{
   		TouchManager.DeleteObject(this, "StateManager-OnDestory");
	}

    public void ChangeState(eState state)
    {
        // The call is ignored when either the current or the requested state is negative, so a
        // negative state can be neither left nor entered here.
        if (curState < 0 ||
            state < 0 )
            return;

        prevState = curState;
        curState = state;

        for (int i = 0; i<stateObjects.Count; i++)
        {
            IStateObject o = (IStateObject)stateObjects[i];
            if (o.Enabled)
            {
                o.ChangeState(state);
            }
        }

        bChangeState = true;
        bSavedChange = false;
        bLoadedChange = false;

        // Catch and Failed also tell Fish_Preview to hide the battle fish or item right away, not
        // at the deferred switch.
        if (state == eState.state_Catch || state == eState.state_Failed)
        {
            Fish_Preview.Instance().ShowOffBattleFishOrItem();
        }
    }

    /// <summary>
    /// Same as ChangeState, except that the old system's End is skipped and Fish_Preview is not
    /// called.
    /// </summary>
    public void SavedChangeState(eState state)
    {
        if (curState < 0 ||
            state < 0)
            return;

        prevState = curState;
        curState = state;

        for (int i = 0; i < stateObjects.Count; i++ )
        {
            IStateObject o = (IStateObject)stateObjects[i];
            if (o.Enabled)
            {
                o.ChangeState(state);
            }
        }

        bChangeState = true;
        bSavedChange = true;
        bLoadedChange = false;
    }
    public void ChangePrevState()
    {
        if (curState < 0)
            return;

        // Swaps the current and previous states, so two calls in a row return to the starting
        // state. The new system's Start is skipped.
        eState tempState = prevState;
        prevState = curState;
        curState = tempState;

        for (int i = 0; i < stateObjects.Count; i++)
        {
            IStateObject o = (IStateObject)stateObjects[i];
            if (o.Enabled)
            {
                o.ChangeState(tempState);
            }
        }

        bChangeState = true;
        bSavedChange = false;
        bLoadedChange = true;
    }
    
	/// <summary>
	/// Touches go to curSystem, which stays the old system until Update runs the pending switch.
	/// </summary>
	public void TouchBegin(Touch touch)
    {
        curSystem.TouchBegin(touch);
    }
	public void TouchMoved(Touch touch)
    {
        curSystem.TouchMoved(touch);
    }
    
	public void TouchEnded(Touch touch)
    {
        curSystem.TouchEnded(touch);
    }

    public void StartFishing()
    {
        // Acts only in state_Idle, and casts curSystem to cSystemIdle.
        if (curState == eState.state_Idle)
        {
            ((cSystemIdle)curSystem).StartFishing();
        }
    }
}
