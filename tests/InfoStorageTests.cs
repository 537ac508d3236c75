/*
 * Checks InfoStorage's static, PlayerPrefs-backed score, level and difficulty. It also checks that
 * the component shows the continue button only while a nonzero score is saved. The static and
 * instance difficulty setters both accept 1 and 2 and ignore 3 and -1.
 */
using UnityEngine;
using Xunit;

public class InfoStorageTests : Scene {
    /// <summary>
    /// Adds InfoStorage with a continue button, then steps once so its start-up code sets the
    /// button's active state.
    /// </summary>
    private static GameObject StartMenu() {
        GameObject menu = new GameObject("Menu");
        InfoStorage storage = menu.AddComponent<InfoStorage>();
        storage.continueButton = new GameObject("Continue");
        Engine.Step();
        return storage.continueButton;
    }

    [Fact]
    public void SavedScoreShowsContinueAndMissingLevelIsLevel1() {
        InfoStorage.SetScore(120);
        InfoStorage.AddScore(30);
        Assert.True(StartMenu().activeSelf);
        Assert.Equal(150, InfoStorage.score);
        // No level was ever saved, because Scene clears PlayerPrefs, so the current level falls
        // back to Level1.
        Assert.Equal("Level1", InfoStorage.GetLevelNow());

        Engine.Reset();
        InfoStorage.SetScore(0);
        Assert.False(StartMenu().activeSelf);
    }

    [Fact]
    public void DifficultyOutsideRangeIsIgnored() {
        InfoStorage.SetDifficulty(2);
        InfoStorage.SetDifficulty(3);
        InfoStorage.SetDifficulty(-1);
        Assert.Equal(2, InfoStorage.GetDifficulty());
        InfoStorage storage = new GameObject("Menu").AddComponent<InfoStorage>();
        storage.SetDifficultyLocal(1);
        storage.SetDifficultyLocal(3);
        Assert.Equal(1, InfoStorage.GetDifficulty());
    }
}
