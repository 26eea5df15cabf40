/*
 * Draws the fishing line as a 3D spline through the lineSpot transforms using VectorLine. Setup
 * waits for an object tagged MapCamera: Start tries once and Update keeps trying until Begin runs.
 * Begin sets that camera for VectorLine, copies the spot positions and builds the line; after
 * that, LateUpdate redraws only when a spot has moved. lineSpot needs at least three entries,
 * since entries 1 and 2 are cached and restored by index.
 */
using UnityEngine;

public class FishLineRender : MonoBehaviour {

    public Transform[] lineSpot;
    public int segments;
    public Camera mainCam;
    public Material lineMaterial;

    bool begin;
    VectorLine line;
    Vector3[] splinePoints = null;

    private Transform lineSpot1;
    private Transform lineSpot2;

    // Use this for initialization
    void Start () {
        // Entries 1 and 2 are remembered so LateUpdate can put them back if those transforms are
        // destroyed and compare equal to null.
        lineSpot1 = lineSpot[1];
        lineSpot2 = lineSpot[2];

        GameObject o = GameObject.FindGameObjectWithTag("MapCamera");
        if (o == null)
            return;
        Begin(o);
	}
	
    void Update()
    {
        if (!begin)
        {
            GameObject o = GameObject.FindGameObjectWithTag("MapCamera");
            if (o == null)
                return;
            Begin(o);
        }
    }


    /// <summary>
    /// Bends the line from the rod to a fish by writing the rod position and then the fish position
    /// twice into the first three points, then redraws. Other points keep their values, and
    /// LateUpdate overwrites these three once the spots differ by more than its threshold.
    /// </summary>
    private void SetJumpLine(Transform fishTrans)
    {
        Transform tempRod = lineSpot[0];
        Transform tempFish = fishTrans;
     
        splinePoints[0] = tempRod.position;                  // rod
        splinePoints[1] = tempFish.position;                 // fish
        splinePoints[2] = tempFish.position;                 // fish

        line.MakeSpline(splinePoints, segments);
        line.Draw3D();
    }

    // Update is called once per frame
    void LateUpdate () {
	    // Runs after every Update, so spots moved this frame are already in place when the line is
	    // rebuilt.
	    if (!begin)
	        return;

        if (lineSpot[1] == null)
        {
            lineSpot[1] = lineSpot1;
        }

        if (lineSpot[2] == null)
        {
            lineSpot[2] = lineSpot2;
        }

        // A spot counts as moved only if it shifted more than 0.005 units from its stored point.
        // Smaller shifts leave the stored point as it is, so slow drift is picked up once it adds
        // up past the threshold.
        bool isDirty = false;
        for (int i = 0; i < lineSpot.Length; i++)
        {
            if (splinePoints[i] != lineSpot[i].position)
            {
                if ((splinePoints[i] - lineSpot[i].position).magnitude > 0.005f)
                {
                    splinePoints[i] = lineSpot[i].position;
                    isDirty = true;
                }
            }
        }

        if (isDirty)
        {
            line.MakeSpline(splinePoints, segments);
            line.Draw3D();
        }
	}

    void Begin(GameObject o)
    {
        // Set first, so Update stops searching for the camera.
        begin = true;

        mainCam = o.GetComponent<Camera>();
        VectorLine.SetCamera3D(mainCam);

        splinePoints = new Vector3[lineSpot.Length];

        for (int i = 0; i < lineSpot.Length; i++)
        {
            splinePoints[i] = lineSpot[i].position;
        }

        // The line holds segments + 1 points, which MakeSpline fills for that segment count; its
        // object is parented under this transform.
        line = new VectorLine("FishingLine", new Vector3[segments + 1], Color.white, lineMaterial, 1.0f, LineType.Continuous);
        line.vectorObject.transform.parent = transform;

        line.MakeSpline(splinePoints, segments);
        line.Draw3D();
    }

}
