/*
 * Gives each MonoBehaviour type T one instance, found in the scene or created on a new persistent
 * GameObject when first requested. Once any instance of that type is destroyed, Instance returns
 * null for the rest of the run.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;
    /// <summary>
    /// Static fields are separate for each closed generic type, so each T keeps its own flag and
    /// instance.
    /// </summary>
    private static bool s_IsDestroyed;

    public static T Instance
    {
        get
        {
            if (s_IsDestroyed)
                return null;

            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(T)) as T;

                if (s_Instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent(typeof(T)) as T;
                }
            }

            return s_Instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if ((bool)s_Instance)
            Destroy(s_Instance);

        s_Instance = null;
        s_IsDestroyed = true;
    }
}
