using UnityEngine;

/// <summary>
/// Kept across scene loads; copies the level's score each frame while a ScoreTracker exists, so the
/// game-over scene can show it.
/// </summary>
public class ScoreMergeBetweenScene : MonoBehaviour {
    public int score2;

    void Start() {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {
        ScoreTracker ScoreT = FindObjectOfType<ScoreTracker>();
        if (ScoreT != null) {
            score2 = ScoreT.score;
        }
    }
}
