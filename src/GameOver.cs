using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    private ScoreMergeBetweenScene ScoreMerge;
    private Text scoreText;

    // Use this for initialization
    void Start() {
        scoreText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        // A ScoreMergeBetweenScene must exist in the scene. It is looked up again every frame.
        ScoreMerge = FindObjectOfType<ScoreMergeBetweenScene>();
        scoreText.text = "Score: " + ScoreMerge.score2;
    }
}
