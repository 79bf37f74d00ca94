/*
 * Returns a pooled particle effect to the BoardItems pool once it and all its child particle
 * systems have finished.
 */
using UnityEngine;
using PathologicalGames;

public class TokenMatchScript : MonoBehaviour
{

    ParticleSystem particle;

    public void Awake()
    {
        particle = this.gameObject.GetComponent<ParticleSystem>();
    }

    public void Update()
    {
        if (!particle.IsAlive(true))
        {
            particle.Stop(true);
            PoolManager.Pools["BoardItems"].Despawn(this.transform);
        }
    }
}
