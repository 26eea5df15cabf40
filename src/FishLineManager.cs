/*
 * Places the point where the fishing line leaves the rod, either attached to the rod tip or
 * detached and positioned relative to a target. Start caches the equipped line data, attaches
 * linePoint to rodEdge and switches the game to the idle state. SetLinePoint detaches linePoint
 * under this object and applies one of four placement modes; ResetLinePoint reattaches it to the
 * tip.
 */
using UnityEngine;

public class FishLineManager : MonoBehaviour
{
    public Transform rodEdge;        // 낚시대 끝
    public Transform linePoint;        // 낚시줄 
    public LineData lineData;
    public int lineIndex;

    private static FishLineManager inst = null;

    /// <summary>
    /// Finds the component in the scene on first use and caches it; returns null while none exists.
    /// </summary>
    public static FishLineManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(FishLineManager)) as FishLineManager;
        }
        return inst;
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        SetLineType();
        ResetLinePoint();

        StateManager.Instance().ChangeState(eState.state_Idle);
    }

    /// <summary>
    /// lineIndex is stored, but SetLineType reads the equipped line from Player rather than using
    /// the index.
    /// </summary>
    public void SelectLine(int index)
    {
        lineIndex = index;

        SetLineType();
    }

    public void SetLineType()
    {
        lineData = Player.Instance().GetEquippedLineData();
    }

    /// <summary>
    /// Reparenting first stops linePoint from following the rod tip. Mode 0 puts the point on the
    /// straight line from rodEdge to targetPos, one unit back in z. A rod at (0,5,10) and a target
    /// at (4,1,2) give (0.5,4.5,9).
    /// </summary>
    public void SetLinePoint(int v, Vector3 targetPos)
    {
        linePoint.parent = transform;

        if (v == 0)
        {
            Vector3 pos = linePoint.position;
            float x = targetPos.x - rodEdge.position.x;
            float y = targetPos.y - rodEdge.position.y;
            float z = targetPos.z - rodEdge.position.z;
            pos.z = rodEdge.position.z - 1;
            pos.y = (y / z) * (pos.z - rodEdge.position.z) + rodEdge.position.y;
            pos.x = (x / z) * (pos.z - rodEdge.position.z) + rodEdge.position.x;
            linePoint.position = pos;
        }
        else if (v == 1)
        {
            // Mode 1 places the point one unit below and two back from the tip, but never lower
            // than the target. If it ends up past the target in z, z becomes the target z plus
            // 0.5.
            Vector3 pos = rodEdge.position;
            pos.y--;
            pos.z -= 2;

            if (pos.y < targetPos.y)
            {
                pos.y = targetPos.y;
            }
            if (pos.z < targetPos.z)
            {
                pos.z = targetPos.z + 0.5f;
            }
            linePoint.position = pos;
        }
        else if (v == 2)
        {
            // Mode 2 copies the target; any other mode changes only z.
            Vector3 pos = linePoint.position;
            pos.x = targetPos.x;
            pos.y = targetPos.y;
            pos.z = targetPos.z;
            linePoint.position = pos;
        }
        else
        {
            Vector3 pos = linePoint.position;
            pos.z = targetPos.z;
            linePoint.position = pos;
        }
    }


    public void ResetLinePoint()
    {
        // Reattaching makes the point follow the rod tip again.
        linePoint.parent = rodEdge;
        linePoint.position = rodEdge.position;
    }
}
