using UnityEngine;

/// <summary>
/// The ring of bonus spots on the water that turns while the player aims. Spot i gives cast bonus
/// i (0-1 big fish, 2-3 exp, 4-5 strength, 6-7 tension); the cast takes the lit spot lying under
/// selectPoint when the ring stops.
/// </summary>
public class VFX_CastingSpotMgr : MonoBehaviour
{
    public GameObject[] bonusPoint;
    public Transform selectPoint;
    public float selectRadius = 1f;
    public float rotateSpeed = 30f;     // degrees per second around the ring's up axis
    public int bonusCount = 2;          // spots lit per cast without the five-coloured sand

    /// <summary>
    /// Set while the five-coloured sand item is in use: every spot is lit.
    /// </summary>
    public bool IsAllPoint;

    bool bRotation;

    void Update()
    {
        if (bRotation)
        {
            transform.Rotate(0f, rotateSpeed * Time.deltaTime, 0f);
        }
    }

    public void setRotation(bool bRotate)
    {
        bRotation = bRotate;
    }

    /// <summary>
    /// Lights the spots for the next cast and starts the ring turning.
    /// </summary>
    public void resetBonusPoint()
    {
        for (int i = 0; i < bonusPoint.Length; i++)
        {
            bonusPoint[i].SetActive(IsAllPoint);
        }

        if (!IsAllPoint)
        {
            for (int lit = 0; lit < bonusCount && lit < bonusPoint.Length; )
            {
                GameObject spot = bonusPoint[Random.Range(0, bonusPoint.Length)];
                if (!spot.activeSelf)
                {
                    spot.SetActive(true);
                    lit++;
                }
            }
        }

        bRotation = true;
    }

    /// <summary>
    /// The bonus kind of the lit spot nearest to selectPoint, or -1 when none is within
    /// selectRadius.
    /// </summary>
    public int getSelectSpotKind()
    {
        int kind = -1;
        float nearest = selectRadius;
        for (int i = 0; i < bonusPoint.Length; i++)
        {
            if (!bonusPoint[i].activeSelf)
            {
                continue;
            }
            float distance = Vector3.Distance(bonusPoint[i].transform.position, selectPoint.position);
            if (distance <= nearest)
            {
                nearest = distance;
                kind = i;
            }
        }
        return kind;
    }
}
