using UnityEngine;

/// <summary>
/// Holds the score, which each defeated enemy raises by its scoreValue.
/// </summary>
public class ScoreManager : MonoBehaviour {
    public static int score;
}
