/*
 * Covers three cases: the score surviving a scene load into the game-over text, AdManager
 * persisting across a load and finishing a video, and Adscript's banner and interstitial handling.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ScoreAndAdsTests : Scene {
    [Fact]
    public void ScoreIsCarriedThroughSceneLoadToGameOverText() {
        ScoreTracker score = Make("ScoreTracker", 0f, 0f, 0f).AddComponent<ScoreTracker>();
        Make("ScoreMerge", 0f, 0f, 0f).AddComponent<ScoreMergeBetweenScene>();
        // The first step starts both components. The step after the score changes lets the merge
        // object capture 90 before LoadScene, and GameOver then prints that value.
        Engine.Step();
        score.ScoreIncrease(100);
        score.ScoreDecrease(10);
        Engine.Step();
        Engine.LoadScene();
        Text text = Make("GameOverText", 0f, 0f, 0f).AddComponent<Text>();
        text.gameObject.AddComponent<GameOver>();
        Engine.Step();
        Assert.Equal("Score: 90", text.text);
    }

    [Fact]
    public void AdManagerOutlivesSceneLoadAndShowsAVideo() {
        AdManager ads = Make("AdManager", 0f, 0f, 0f).AddComponent<AdManager>();
        Engine.Step();
        Engine.LoadScene();
        Run(1f);
        ads.ShowAd();
        // FindObjectOfType still finds a showing AdManager after the load, so the manager survived
        // it. The video ends within about 5 s and counts as one ad shown.
        Assert.True(Object.FindObjectOfType<AdManager>().isShowing());
        Run(5.1f);
        Assert.False(ads.isShowing());
        Assert.Equal(1, Advertisement.adsShown);
    }

    [Fact]
    public void AdscriptShowsBannerAndOnlyALoadedInterstitial() {
        Adscript ads = Make("Adscript", 0f, 0f, 0f).AddComponent<Adscript>();
        // Before the first step no interstitial is loaded, so this call shows nothing. After
        // start-up the banner sits at bottom centre, and of the next two calls only one shows an
        // interstitial.
        ads.ShowInterstitial();
        Assert.Equal(0, admob.Admob.Instance().interstitialsShown);
        Engine.Step();
        Assert.Equal(admob.AdPosition.BOTTOM_CENTER, admob.Admob.Instance().bannerPosition);
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.Equal(1, admob.Admob.Instance().interstitialsShown);
    }
}
