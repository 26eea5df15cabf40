/*
 * Keeps one particle instance attached to a follow transform. Show creates the instance once and
 * reuses it afterwards, Hide only marks it ended, and Update moves it to pos each frame while
 * timing the lifetime and repeat flags. Non-legacy instances are driven through their
 * ParticleSystem's Play and Stop; legacy ones are left running.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    public Transform pos;
    public bool legacy = true;
    public GameObject particlePrefab;
    public float lifeTime;                  // for continue, set lifetime
    public float timeRepeat;                // for repeat, repeat time

    private GameObject particleObject;
    private float startTime;               // particle start time
    private bool particleEnd = true;       // particle ending for continue and repeat

    public bool IsEnded
    {
        get
        {
            // True only when a shown particle has lost its object, such as after DestroyParticle
            // between Show and Hide; a hidden or never-shown control reports false.
            bool result = !particleEnd && particleObject == null;
            return result;
        }
    }

    void Awake()
    {
        if (pos == null)
            pos = transform;
        if (!legacy)
            Show();
    }

    void Update()
    {
        if (particleObject != null && pos != null)
        {
            Vector3 v = pos.position;
            particleObject.transform.position = v;

            // Example with lifeTime 2 and timeRepeat 3: shown at time 0, marked ended just after 2
            // seconds, unmarked just after 5; only the flag changes here, and the object is not
            // replayed.
            if (!particleEnd && lifeTime > 0.0f)
            {// for continue
                if (Time.time - startTime > lifeTime)
                {
                    startTime = Time.time;
                    particleEnd = true;
                }
            }
            if (particleEnd && timeRepeat>0.0f )
            {// for repeat
                if(Time.time - startTime > timeRepeat)
                {
                    startTime = Time.time;
                    particleEnd = false;
                }
            }
        }
    }

    public void Show()
    {
        if (particleObject == null)
            particleObject = Instantiate(particlePrefab) as GameObject;
        else if (!legacy)
        {
            particleObject.GetComponent<ParticleSystem>().Play();
        }
        Vector3 v = pos.position;
        particleObject.transform.position = v;
        particleObject.transform.parent = pos;
        particleObject.transform.localRotation = Quaternion.identity;
        startTime = Time.time;
        particleEnd = false;

        // This one prefab name also tells the fish preview to show the battle fish or item.
        if (particlePrefab.name.Equals("particle-H_"))
        {
			Fish_Preview.Instance().ShowOnBattleFishOrItem();
        }
    }
    public void Hide()
    {
        if (particleObject == null)
        {
            particleEnd = true;
            return;
        }
        if (!legacy)
        {
            particleObject.GetComponent<ParticleSystem>().Stop();
        }
        particleEnd = true;
    }

    public void ShowChild(int index)
    {
    }
    public void HideChild(int index)
    {
    }

    public void DestroyParticle()
    {
        // Clearing the reference makes the next Show instantiate a fresh object.
        Destroy(particleObject);
        particleObject = null;
    }

    public void particleScale(float size)
    {
    }

}
