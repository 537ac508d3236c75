using UnityEngine;

/// <summary>
/// The score of the level being played.
/// </summary>
public class ScoreTracker : MonoBehaviour {
    public int score;

    public void ScoreIncrease(int amount) {
        score = score + amount;
    }

    public void ScoreDecrease(int amount) {
        score = score - amount;
    }
}
