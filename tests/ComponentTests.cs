// The components placed in the scenes, and pausing.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the components placed in the scenes: the layout helpers that position and scale objects,
/// the blinking of winning lines, the loaders that read assets from the download cache, objects
/// kept across scene loads, and saving prefs on pause. Each test launches through the GameTest
/// harness, drives the game with Player commands and then reads positions, alphas, log text or
/// files.
/// </summary>
public class ComponentTests : GameTest
{
    static Vector3 At(string name) { return Find(name).transform.position; }

    [Fact]
    public void PlaceObjectAndReScaleSetTheirObjectsUp()
    {
        Launch();
        // Expected corner positions are the ±400 by ±240 edges moved inward by 30 on x and 15 on
        // y, so Exit sits at (-370, 225).
        Assert.Equal(-400 + 30f, At("Exit").x);
        Assert.Equal(240 - 15f, At("Exit").y);
        Assert.Equal(400 - 30f, At("ShopBtn").x);
        Assert.Equal(-240 + 15f, At("Sound").y);
        Assert.True(Find("Exit").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(0f, At("Leaderboard").x);
        // Leaderboard stays at x 0 until the theme screen has been opened and closed; after that
        // it is expected 60 to the right of Sound, on Sound's row.
        Do("wait 0.5", "click Play", "click ThemesBack", "wait 2");
        Assert.Equal(At("Sound").x + 60, At("Leaderboard").x);
        Assert.Equal(At("Sound").y, At("Leaderboard").y);
        Assert.Equal(1.5f, Find("Logo").transform.localScale.x);
    }

    static float[] ShownLineAlphas()
    {
        // Only visible objects with a BlinkLineEffect are counted, so lines from earlier spins
        // that are hidden add no alphas.
        return Engine.SceneObjects().Where(go => go.GetComponent<BlinkLineEffect>() != null && Player.Visible(go))
            .Select(go => go.GetComponent<SpriteRenderer>().color.a).ToArray();
    }

    [Fact]
    public void WinningLineBlinks()
    {
        StartGame();
        SpinWith("1 2 3 4 5", "0 0 0 6 7", "2 3 4 5 6");
        // With one winning line the alpha is expected to be 0 at 0.25 s after the stop and 1 at
        // 0.45 s; with two lines the test only checks that each alpha changes between the two
        // samples.
        Do("wait 0.25");
        Assert.Equal(new[] { 0f }, ShownLineAlphas());
        Do("wait 0.2");
        Assert.Equal(new[] { 1f }, ShownLineAlphas());
        Do("wait 2");
        SpinWith("0 0 0 4 5", "1 1 1 6 7", "2 3 4 5 6");
        Assert.NotNull(Find("Line1(Clone)"));
        Assert.NotNull(Find("Line2(Clone)"));
        Do("wait 0.25");
        float[] first = ShownLineAlphas();
        Assert.Equal(2, first.Length);
        Do("wait 0.2");
        Assert.All(ShownLineAlphas().Zip(first), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void BundleLoadersInstantiateTheirAssetsFromTheCacheAndThrowOnAnError()
    {
        Launch();
        Do("wait 4");
        Assert.NotNull(Find("ExtrasLogo(Clone)"));
        Assert.NotNull(Find("Banner(Clone)"));
        Relaunch();
        Do("offline", "wait 1");
        Assert.NotNull(Find("ExtrasLogo(Clone)"));
        Assert.NotNull(Find("Banner(Clone)"));
        // Deleting the cache and starting offline leaves the loaders nothing to read, so the
        // banner is missing and the download error is logged.
        File.Delete(prefs + ".cache");
        startOffline = true;
        Relaunch();
        Do("wait 1");
        Assert.Null(Find("Banner(Clone)"));
        Assert.Contains("WWW download had an error:", log.ToString());
    }

    [Fact]
    public void KeptObjectsOutliveTheSceneAndTheMachinesScriptsChangeNothing()
    {
        Launch();
        new GameObject("Kept").AddComponent<DontdestroyScript>();
        Do("wait 1", "click Play", "click Theme1");
        Assert.NotNull(Find("Kept"));
        Assert.NotNull(Find("PurchasedMark"));
        Assert.Equal(13, SlotMachine.instance.GetComponent<PrefabScript>().allReelSprites.Count);
        Assert.NotNull(SlotMachine.instance.GetComponent<NewSlotScript>());
    }

    [Fact]
    public void PauseSavesThePrefs()
    {
        Launch();
        Do("wait 1", "click Play", "wait 1");
        // The prefs file does not exist until the pause, which is expected to write it with
        // StartTimer in it.
        Assert.False(File.Exists(prefs));
        Do("pause");
        Assert.Contains("StartTimer", File.ReadAllText(prefs));
    }
}
