/*
 * Refills the glass with milk and a random particle amount that falls as difficulty rises.
 */
using UnityEngine;

public class Glass : MonoBehaviour
{
    public float MilkAmount;
    public float ParticleAmount;
    public LevelManager level;

    public void SetAmounts()
    {
        MilkAmount = 100f;
        // Both bounds are ints, so the draw is a whole number: difficulty 0 gives bounds 100 and
        // 90, and difficulty 9 gives 10 and 0.
        ParticleAmount = Random.Range(100 - level.Difficulty*10, 100 - (level.Difficulty + 1)*10);
        
    }
    
}
