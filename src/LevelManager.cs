/*
 * Holds the shared difficulty that Glass reads and Vacuum raises from level to level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public int Difficulty;

}
