/*
 * Puts the battle's random draws behind an instance that forwards to UnityEngine.Random's single
 * global generator, so Init reseeds every other use of that generator too.
 */
using UnityEngine;

public class BattleRandom
{
    public void Init(int seed)
    {
        Random.seed = seed;
    }

    public float Value()
    {
        return Random.value;
    }

    public float Range(float min, float max)
    {
        return Random.Range(min, max);
    }

    public float Range(int min, int max)
    {
        return Random.Range(min, max);
    }
}
