/*
 * Finds itself through a cached scene search and owns five particle controls. Start hides all of
 * them, and DestoryAllParticle destroys the object of each control whose IsEnded is false.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
    public ParticleControl basic;
    public ParticleControl lureFalll;
    public ParticleControl fishBite;
    public ParticleControl catchFish;
    public ParticleControl fishBattle;

    private static ParticleManager inst = null;
    
    public static ParticleManager Instance()
    {
        if (inst == null)
            inst = FindObjectOfType(typeof(ParticleManager)) as ParticleManager;
        return inst;
    }

    void Start()
    {
        basic.Hide();
        lureFalll.Hide();
        fishBite.Hide();
        catchFish.Hide();
        fishBattle.Hide();
    }

    public void DestoryAllParticle()
    {
        // IsEnded is also false for hidden or never-shown controls, so those reach DestroyParticle
        // too.
        if (!basic.IsEnded)
            basic.DestroyParticle();
        if (!lureFalll.IsEnded)
            lureFalll.DestroyParticle();
        if (!fishBite.IsEnded)
            fishBite.DestroyParticle();
        if (!catchFish.IsEnded)
            catchFish.DestroyParticle();
        if (!fishBattle.IsEnded)
            fishBattle.DestroyParticle();
    }
}
