// The theme screen, the included themes and the downloaded ones.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the theme screen and theme loading: credits, unlocks by level, the bonus timer, the fade,
/// the scrolling palette, the locked-theme messages, downloads with their bars, offline play from
/// the cache, and the notices for errors, stalls and a dropped network. Downloads are driven with
/// the Player commands "offline", "online", "stall" and "unstall" between waits.
/// </summary>
public class ThemeTests : GameTest
{
    static float Alpha(int theme) { return Find("Theme" + theme).GetComponent<SpriteRenderer>().color.a; }
    static float Scale(string name) { return Find(name).transform.localScale.x; }

    [Fact]
    public void ThemeScreenShowsCreditsUnlocksTicksFadesAndScrolls()
    {
        // StartTimer is set, and sysString1 is one hour old, so the timer is expected to show
        // about 2:59 left.
        Launch((CONSTANT.GAME_LEVEL_STRING, 3), ("StartTimer", 1), ("sysString1", DateTime.Now.AddHours(-1).ToBinary().ToString()));
        PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, 777);
        Do("wait 1", "click Play");
        Assert.Equal("777", Text("ThemeCredits"));
        Assert.Equal(1f, Alpha(3));
        // An unlocked theme is drawn with alpha 1 and a locked one with alpha 0.5; at level 3
        // theme 3 is open and theme 4 is not.
        Assert.Equal(0.5f, Alpha(4));
        Do("wait 1");
        Assert.StartsWith("Bonus Available Till : 2:59:", Text("BonusTimer").Replace("\n", " "));
        Assert.True(Find("Fade").GetComponent<SpriteRenderer>().color.a <= 0);
        Assert.Equal(1f, Scale("Theme3"));
        // The theme in focus is at full scale and the others at 0.8; each ScrollRight moves the
        // palette to x −28 and then −58 and swaps which theme is in focus.
        Assert.Equal(0.8f, Scale("Theme8"));
        Assert.False(Clickable("ScrollLeft"));
        Do("click ScrollRight");
        Assert.Equal(-28f, Find("Palette").transform.localPosition.x);
        Assert.Equal(1f, Scale("Theme8"));
        Assert.Equal(0.8f, Scale("Theme3"));
        Do("click ScrollRight");
        Assert.Equal(-58f, Find("Palette").transform.localPosition.x);
        // Scrolling is expected to stop at each end: ScrollLeft cannot be clicked at the start,
        // and ScrollRight cannot be clicked after two steps.
        Assert.False(Clickable("ScrollRight"));
        Do("click ScrollLeft");
        Assert.Equal(-28f, Find("Palette").transform.localPosition.x);
    }

    [Fact]
    public void ThemesUnlockByLevel()
    {
        // Level 12 opens theme 5 but not theme 6, and level 80 opens theme 15.
        Launch((CONSTANT.GAME_LEVEL_STRING, 12));
        Do("wait 1", "click Play");
        Assert.Equal(1f, Alpha(5));
        Assert.Equal(0.5f, Alpha(6));
        Launch((CONSTANT.GAME_LEVEL_STRING, 80));
        Do("wait 1", "click Play");
        Assert.Equal(1f, Alpha(15));
    }

    [Fact]
    public void LockedIncludedThemeSaysItsLevelAndAnUnlockedOneLoadsTheGame()
    {
        Launch();
        Do("wait 1", "click Play", "click Theme2");
        Assert.Equal("You Need To Reach At 2 Level To UnLock This Theme ", Text("UnlockMessage"));
        StartGame(2, (CONSTANT.GAME_LEVEL_STRING, 2));
        Assert.Equal(2, GLOBAL.selectedTheme);
    }

    [Fact]
    public void DownloadedThemeFillsItsBarThenPlaysAndLaterLoadsFromTheCacheOffline()
    {
        Launch((CONSTANT.GAME_LEVEL_STRING, 5));
        // One second into the download the bar is expected to be between 20% and 50% full; three
        // more seconds load the game, set Level4 to 1 and release the bundle.
        Do("wait 1", "click Play", "click Theme4", "wait 1");
        Assert.True(Find("DownloadBar4").activeSelf);
        float filled = Scale("DownloadFill4");
        Assert.InRange(filled, 0.2f, 0.5f);
        Do("wait 3");
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal(1, Saved("Level4"));
        Assert.Equal("SlotMachine", SlotMachine.instance.name);
        Assert.True(DLCScript._instance.bundle == null);
        Relaunch();
        // The theme that has been downloaded opens offline from the cache after a relaunch.
        Do("offline", "wait 1", "click Play", "click Theme4", "wait 1");
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal(4, GLOBAL.selectedTheme);
    }

    [Fact]
    public void OfflineThemeNeverDownloadedShowsTheNoticeWhichCloses()
    {
        Launch((CONSTANT.GAME_LEVEL_STRING, 30));
        // A theme that has never been downloaded opens the offline notice, which blocks the other
        // themes until it is closed.
        Do("wait 1", "offline", "click Play", "click Theme5");
        Assert.Equal("No Internet Connection", Text("NetworkNoticeText"));
        Assert.Equal("You need to download the theme to play. ", Text("UnlockMessage"));
        Assert.False(Clickable("Theme1"));
        Do("click NetworkNoticeClose");
        Assert.Null(Text("NetworkNoticeText"));
        Assert.True(Clickable("Theme1"));
        // Theme 9 shows the notice without the unlock message.
        Do("click Theme9");
        Assert.NotNull(Text("NetworkNoticeText"));
        Assert.Null(Text("UnlockMessage"));
    }

    [Fact]
    public void DownloadErrorShowsTheNotice()
    {
        // With Level5 set but the device offline, the error is logged, the notice appears and the
        // scene stays on MainMenu.
        Launch((CONSTANT.GAME_LEVEL_STRING, 10), ("Level5", 1));
        Do("wait 1", "offline", "click Play", "click Theme5");
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.Contains("WWW download had an error", log.ToString());
        Assert.NotNull(Text("NetworkNoticeText"));
        Assert.False(Find("DownloadBar5").activeSelf);
    }

    [Fact]
    public void EachThemeFillsItsOwnBar()
    {
        Launch((CONSTANT.GAME_LEVEL_STRING, 80));
        Do("wait 1", "click Play", "click Theme15", "wait 1");
        Assert.True(Find("DownloadBar15").activeSelf);
        Assert.False(Find("DownloadBar4").activeSelf);
    }

    [Fact]
    public void StalledDownloadShowsTheNotice()
    {
        Launch((CONSTANT.GAME_LEVEL_STRING, 80));
        // A stall shows no notice after 6 s but does after another 8 s; it hides the bar, leaves
        // Level5 at 0, and still lets another theme load after unstall.
        Do("wait 1", "click Play", "click Theme4", "wait 4", "click Home", "wait 1", "click Play", "click Theme5", "wait 1", "stall", "wait 6");
        Assert.Null(Text("NetworkNoticeText"));
        Do("wait 8");
        Assert.NotNull(Text("NetworkNoticeText"));
        Assert.False(Find("DownloadBar5").activeSelf);
        Assert.Equal("MainMenu", Engine.SceneName);
        Do("click NetworkNoticeClose", "unstall", "click Theme6", "wait 4");
        Assert.Equal(6, GLOBAL.selectedTheme);
        Assert.Equal(0, Saved("Level5"));
    }

    [Fact]
    public void NetworkDroppingMidDownloadShowsTheNotice()
    {
        Launch((CONSTANT.GAME_LEVEL_STRING, 80));
        // Going offline 1 s into a download shows the notice; after it closes and the network is
        // back, theme 5 loads and plays at a bet of 1000, while Level4 stays at 0.
        Do("wait 1", "click Play", "click Theme4", "wait 1", "offline", "wait 1.5");
        Assert.NotNull(Text("NetworkNoticeText"));
        Assert.False(Clickable("Theme1"));
        Do("click NetworkNoticeClose");
        Assert.True(Clickable("Theme1"));
        Do("online", "click Theme5");
        Assert.Null(Text("NetworkNoticeText"));
        Do("wait 4");
        Assert.Equal("1000", Text("Bet"));
        Assert.Equal(0, Saved("Level4"));
        Assert.DoesNotContain("NullReferenceException", log.ToString());
    }
}
