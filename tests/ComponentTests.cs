// Jobs 21 to 24: the components placed in the scenes, and pausing.
using System.IO;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
    static Vector3 At(string name) { return Find(name).transform.position; }

    [Fact]
    public void PlaceObjectAndReScaleSetTheirObjectsUp()
    {
        Launch();
        Assert.Equal(-400 + 30f, At("Exit").x);
        Assert.Equal(240 - 15f, At("Exit").y);
        Assert.Equal(400 - 30f, At("ShopBtn").x);
        Assert.Equal(-240 + 15f, At("Sound").y);
        Assert.True(Find("Exit").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(0f, At("Leaderboard").x);
        Do("wait 1.1");
        Assert.Equal(At("Sound").x + 60, At("Leaderboard").x);
        Assert.Equal(At("Sound").y, At("Leaderboard").y);
        Assert.Equal(1.5f, Find("Logo").transform.localScale.x);
    }

    [Fact]
    public void WinningLineBlinks()
    {
        StartGame();
        SpinWith("1 2 3 4 5", "0 0 0 6 7", "2 3 4 5 6");
        SpriteRenderer line = Find("Line1").GetComponent<SpriteRenderer>();
        Do("wait 0.25");
        Assert.Equal(0f, line.color.a);
        Do("wait 0.2");
        Assert.Equal(1f, line.color.a);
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
        Assert.False(File.Exists(prefs));
        Do("pause");
        Assert.Contains("StartTimer", File.ReadAllText(prefs));
    }
}
