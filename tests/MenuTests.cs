// The main menu.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the main menu from a fresh prefs file: the defaults seeded on the first launch, the timed
/// launch bonus, the ad on Play, the sound toggle, exit confirmation, the leaderboard and the
/// credits display. Launch takes saved prefs to set up each case, and Relaunch keeps whatever the
/// previous launch saved.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Writes a time in the same ToBinary form that is given for the saved "sysString" key, set the
    /// given number of hours in the past.
    /// </summary>
    static string HoursAgo(double hours) { return DateTime.Now.AddHours(-hours).ToBinary().ToString(); }

    [Fact]
    public void FirstLaunchSeedsCreditsAndKeysAndPlaysMenuMusic()
    {
        Launch();
        Assert.Equal(50000, Saved(CONSTANT.GAME_MONEY_STRING));
        // Enumerable.Range(4, 11) covers the keys Level4 to Level14.
        Assert.All(Enumerable.Range(4, 11), n => Assert.True(PlayerPrefs.HasKey("Level" + n)));
        Assert.Equal(0, Saved("RemoveAds"));
        Assert.Contains("Sound(on)", Player.Screen());
        // Exactly one BonusManagerObject is expected in the scene.
        Assert.Single(Engine.SceneObjects(), go => go.name == "BonusManagerObject");
        Assert.Equal("MainMenuMusic", SoundManager.instance.musicSource.clip.name);
        Assert.True(SoundManager.instance.musicSource.isPlaying);
        Do("wait 1", "click Play");
        Assert.Equal("50000", Text("ThemeCredits"));
    }

    [Fact]
    public void LaunchBonusIsGivenOnceFourHoursAfterTheFirstLaunch()
    {
        // Five hours after the saved time the bonus is expected to give 5000 credits and set
        // IsBonusGiven; a relaunch must not give it again, while the FreeBonus button gives
        // another 5000.
        Launch(("sysString", HoursAgo(5)), (CONSTANT.GAME_MONEY_STRING, 50000));
        Assert.Contains("You Got 5000 Bonus Credits", Text("BonusText"));
        Assert.Equal(55000, Saved(CONSTANT.GAME_MONEY_STRING));
        Assert.Equal(1, Saved("IsBonusGiven"));
        Do("click BonusOk");
        Assert.Null(Text("BonusText"));
        Relaunch();
        Assert.Null(Text("BonusText"));
        Assert.Equal(55000, Saved(CONSTANT.GAME_MONEY_STRING));
        Do("click FreeBonus");
        Assert.Equal(60000, Saved(CONSTANT.GAME_MONEY_STRING));
        Assert.Contains("You Got 5000 Bonus Credits", Text("BonusText"));
    }

    [Fact]
    public void LaunchBonusGrowsWithTheLevelAndWaitsForFourHours()
    {
        // At 3.9 hours there is no bonus yet; at 4.1 hours the amount depends on the level, 10000
        // at level 20 and 50000 at level 75.
        Launch(("sysString", HoursAgo(3.9)), (CONSTANT.GAME_MONEY_STRING, 50000));
        Assert.Null(Text("BonusText"));
        Assert.Equal(50000, Saved(CONSTANT.GAME_MONEY_STRING));
        Launch(("sysString", HoursAgo(4.1)), (CONSTANT.GAME_MONEY_STRING, 50000), (CONSTANT.GAME_LEVEL_STRING, 20));
        Assert.Contains("You Got 10000 Bonus Credits", Text("BonusText"));
        Launch(("sysString", HoursAgo(4.1)), (CONSTANT.GAME_MONEY_STRING, 50000), (CONSTANT.GAME_LEVEL_STRING, 75));
        Assert.Contains("You Got 50000 Bonus Credits", Text("BonusText"));
    }

    [Fact]
    public void PlayShowsAnAdAndOpensTheThemesAndBackReturns()
    {
        Launch();
        Do("wait 1", "click Play");
        Assert.Contains("interstitial ad shown", log.ToString());
        Assert.True(Clickable("Theme1"));
        Assert.False(Clickable("Play"));
        Assert.Equal("ThemeSelectionMusic", SoundManager.instance.musicSource.clip.name);
        Do("click ThemesBack");
        Assert.True(Clickable("Play"));
        Assert.False(Clickable("Theme1"));
        Assert.Equal("MainMenuMusic", SoundManager.instance.musicSource.clip.name);
    }

    [Fact]
    public void NoAdWhenAdsAreRemovedOrTheDeviceIsOffline()
    {
        // Ads are skipped either when RemoveAds is 1 or when the device is offline, and in both
        // cases the theme screen still opens.
        Launch(("RemoveAds", 1));
        Do("wait 1", "click Play");
        Assert.DoesNotContain("interstitial ad shown", log.ToString());
        Launch();
        Do("wait 1", "offline", "click Play");
        Assert.DoesNotContain("interstitial ad shown", log.ToString());
        Assert.True(Clickable("Theme1"));
    }

    [Fact]
    public void SoundToggleIsSavedAndRestoredOnTheNextLaunch()
    {
        Launch();
        // The toggle saves SLOT_GAME_SOUND as 0 and mutes the music; on the next launch it starts
        // muted, and toggling again saves 1.
        Do("click Sound");
        Assert.Equal(0, Saved("SLOT_GAME_SOUND"));
        Assert.True(SoundManager.instance.musicSource.mute);
        Relaunch();
        Assert.Contains("Sound(off)", Player.Screen());
        Assert.True(SoundManager.instance.musicSource.mute);
        Do("click Sound");
        Assert.Equal(1, Saved("SLOT_GAME_SOUND"));
        Assert.False(SoundManager.instance.effectSource.mute);
    }

    [Fact]
    public void ExitAsksFirstAndOkQuits()
    {
        Launch();
        Do("click Exit");
        Assert.NotNull(Text("ConfirmationText"));
        // BonusMessage appears in the exit dialog on the first launch but not after a relaunch.
        Assert.NotNull(Text("BonusMessage"));
        Do("click ExitCancel");
        Assert.Null(Text("ConfirmationText"));
        Relaunch();
        Do("click Exit");
        Assert.Null(Text("BonusMessage"));
        Do("click ExitOk");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LeaderboardSignsInLoadsScoresAndShowsTheBoard()
    {
        Launch();
        Do("click Leaderboard", "wait 0.1");
        string played = log.ToString();
        Assert.Contains("Authentication successful", played);
        // Scores have to be loaded before the leaderboard screen is shown, which is checked by
        // where each message first appears in the log.
        Assert.True(played.IndexOf("load scores") < played.IndexOf("leaderboard UI shown"));
    }

    [Fact]
    public void ShowCreditShowsTheSavedCredits()
    {
        Launch((CONSTANT.GAME_MONEY_STRING, 1234));
        Do("click Credits");
        Assert.Equal("1234", Text("Credits"));
    }
}
