/*
 * Keeps the player's progress (score, score before, rockets, difficulty, current level and high
 * score) in Unity PlayerPrefs and mirrors some of it in static fields. Start loads the saved
 * values into those fields once and shows the continue button only if a saved score exists. The
 * Set and Add methods write straight to PlayerPrefs and do not update the static fields, so those
 * fields stay at their Start values until code assigns them. Each Local variant is an instance
 * copy that does the same thing as its static counterpart.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class InfoStorage : MonoBehaviour
{
    public GameObject continueButton;
    public static int score = 0;
    public static int scoreBefore = 0;
    public static int numberOfLevels = 8;
    public static int playerRockets = 0;
    public static int playerRocketsBefore = 0;
    public static string levelNow = string.Empty;
    public static readonly int easy = 0;
    public static readonly int medium = 1;
    public static readonly int hard = 2;
    /// <summary>
    /// Start overwrites this initial medium value with GetDifficulty, which gives 0 (easy) when no
    /// difficulty has been saved.
    /// </summary>
    public static int difficulty = medium;

    /// <summary>
    /// These are the PlayerPrefs key names, so renaming one makes its previously saved value
    /// unreachable.
    /// </summary>
    private static string levelN = "LevelNow";
    private static string scr = "Score";
    private static string scrB = "ScoreBefore";
    private static string rockets = "PlayerRockets";
    private static string rocketsB = "PlayerRocketsBefore";
    private static string diff = "Difficulty";
    private static string highscore = "HighScore";

    private void Start()
    {
        // Keeps this component, and the values it loaded, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);

        score = GetScore();
        // A missing key reads as 0, so a saved score of exactly 0 also hides the continue button.
        continueButton.SetActive(score != 0);
        scoreBefore = GetScoreBefore();
        playerRockets = GetRockets();
        difficulty = GetDifficulty();

        levelNow = GetLevelNow();
        // GetString returns an empty string when the key is missing, so the first run saves Level1
        // as the current level.
        if (levelNow.Equals(string.Empty))
        {
            levelNow = "Level1";
            SetLevelNow(levelNow);
        }
    }

    #region High score

    public static void SetHighScore(int score)
    {
        PlayerPrefs.SetInt(highscore, score);
    }

    public static int GetHighScore() 
    {
        return PlayerPrefs.GetInt(highscore);
    }

    #endregion
    #region Difficulty

    public static void SetDifficulty(int difficulty)
    {
        // Values outside easy..hard are silently ignored; for example, 3 leaves the stored
        // difficulty unchanged.
        if(hard >= difficulty && difficulty >= easy)
            PlayerPrefs.SetInt(diff, difficulty);
    }

    public void SetDifficultyLocal(int difficulty)
    {
        if (hard >= difficulty && difficulty >= easy)
            PlayerPrefs.SetInt(diff, difficulty);
    }

    public static int GetDifficulty()
    {
        return PlayerPrefs.GetInt(diff);
    }

    #endregion
    #region Player rockets

    public static void SetRockets(int rocketAmount)
    {
        PlayerPrefs.SetInt(rockets, rocketAmount);
    }

    public void SetRocketsLocal(int rocketAmount)
    {
        PlayerPrefs.SetInt(rockets, rocketAmount);
    }

    public static int GetRockets()
    {
        return PlayerPrefs.GetInt(rockets);
    }

    public static void SetRocketsBefore(int rocketAmount)
    {
        PlayerPrefs.SetInt(rocketsB, rocketAmount);
    }

    public void SetRocketsBeforeLocal(int rocketAmount)
    {
        PlayerPrefs.SetInt(rocketsB, rocketAmount);
    }

    public static int GetRocketsBefore()
    {
        return PlayerPrefs.GetInt(rocketsB);
    }

    #endregion
    #region Score

    public static void SetScore(int score)
    {
        PlayerPrefs.SetInt(scr, score);
    }

    public static void SetScoreZero()
    {
        SetScore(0);
    }

    public void SetScoreZeroLocal()
    {
        SetScore(0);
    }

    /// <summary>
    /// Reads the stored score and writes back the sum; for example, a stored 40 plus 10 saves 50.
    /// </summary>
    public static void AddScore(int score)
    {
        SetScore(GetScore() + score);
    }

    public static int GetScore()
    {
        return PlayerPrefs.GetInt(scr);
    }

    public static void SetScoreBefore(int score)
    {
        PlayerPrefs.SetInt(scrB, score);
    }

    public static void SetScoreBeforeZero()
    {
        SetScoreBefore(0);
    }

    public void SetScoreBeforeZeroLocal()
    {
        SetScoreBefore(0);
    }

    public static void AddScoreBefore(int score)
    {
        SetScoreBefore(GetScoreBefore() + score);
    }

    public static int GetScoreBefore()
    {
        return PlayerPrefs.GetInt(scrB);
    }

    #endregion
    #region Levels

    public static string GetLevelNow()
    {
        return PlayerPrefs.GetString(levelN);
    }

    public static void SetLevelNow(string newLevelNow)
    {
        PlayerPrefs.SetString(levelN, newLevelNow);
    }
    #endregion
}
