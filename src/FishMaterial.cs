using UnityEngine;

/// <summary>
/// Sits on every fish model and swaps the materials of its body and fin renderers: the natural
/// colours for a caught fish, a dark silhouette for one not caught yet.
/// </summary>
public class FishMaterial : MonoBehaviour
{
    public enum FISH_COLOR_TYPE
    {
        DEFAULT = 0,
    }

    /// <summary>
    /// Material numbers as the album items name them.
    /// </summary>
    public static class MatType
    {
        public const int BASIC = 0;
        public const int BLACK2 = 2;
    }

    /// <summary>
    /// The same numbers as the fish album names them.
    /// </summary>
    public static class MatrialType
    {
        public const int Naturally = 0;
        public const int Silhouette = 2;
    }

    public GameObject body;
    public GameObject fin;

    /// <summary>
    /// Indexed by material number: 0 is the natural look, 2 the black silhouette.
    /// </summary>
    public Material[] bodyMaterials;
    public Material[] finMaterials;

    public void SetMatrialType(int type)
    {
        body.GetComponent<Renderer>().material = bodyMaterials[type];
        fin.GetComponent<Renderer>().material = finMaterials[type];
    }

    public void SetMatrialType(FISH_COLOR_TYPE type)
    {
        SetMatrialType((int)type);
    }
}
