// The machine, and the rules that its spins rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the slot machine scene and checks its rules: the starting bet, lines and bar, how lines
/// and stake step, spin payouts with the wild, free spins, the egg and card bonus games, odd or
/// even, auto-spin, levelling, the instructions and the return to the menu. SpinWith fixes each
/// spin's result, and SeedFor fixes which bonus game a spin opens. Expected figures are worked from
/// the starting stake of 150 per line on 10 lines, for a total bet of 1500 per spin.
/// </summary>
public class MachineTests : GameTest
{
    [Fact]
    public void GameStartsWithTheThemesBetTenLinesAndTheSavedBar()
    {
        // Theme 3 at level 3 is expected to start at a bet of 500 on 10 lines, so the total bet is
        // 500 × 10 = 5000.
        StartGame(3, (CONSTANT.GAME_LEVEL_STRING, 3), (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0.5f));
        Assert.Equal("500", Text("Bet"));
        Assert.Equal("10", Text("Lines"));
        Assert.Equal("5000", Text("TotalBet"));
        Assert.Equal("50000", Text("GameCredits"));
        Assert.Equal("3", Text("Level"));
        Assert.Equal(0.5f, Bar);
        Assert.Equal("GamePlayMusic", SoundManager.instance.musicSource.clip.name);
        Assert.Same(Find("GameCredits").GetComponent<tk2dTextMesh>(), SlotMachine.instance.txttotalCredits);
        Assert.Same(SlotMachine.instance.gameObject, Find("Spin").GetComponent<tk2dUIItem>().sendMessageTarget);
        Assert.All(SlotMachine.instance.reels, reel => Assert.Equal(4, reel.objectList.Count));
    }

    [Fact]
    public void LinesWrapAndTheStakeStepsWithinTheThemesRange()
    {
        StartGame();
        Do("click MaxLines");
        Assert.Equal("3000", Text("TotalBet"));
        // Lines wrap both ways: one step up from 20 gives 1, and one step down from 1 gives 20.
        Do("click LineUp");
        Assert.Equal("1", Text("Lines"));
        Do("click LineDown");
        Assert.Equal("20", Text("Lines"));
        // Three steps up are expected to stop at 500 for theme 1, while theme 2 reaches 800, so
        // the stake's range depends on the theme.
        Do("click StakeUp", "click StakeUp", "click StakeUp");
        Assert.Equal("500", Text("Bet"));
        Do("click StakeDown");
        Assert.Equal("250", Text("Bet"));
        Assert.Equal("5000", Text("TotalBet"));
        StartGame(2, (CONSTANT.GAME_LEVEL_STRING, 2));
        Do("click StakeUp", "click StakeUp", "click StakeUp");
        Assert.Equal("800", Text("Bet"));
    }

    [Fact]
    public void SpinTakesTheStakeAndPaysItsLines()
    {
        StartGame();
        // Only the middle row pays, with three 0s: the expected win is 750, and the credits become
        // 50000 − 1500 + 750 = 49250, which is also saved.
        SpinWith("1 2 3 4 5", "0 0 0 6 7", "2 3 4 5 6");
        Assert.Equal("750", Text("Win"));
        Assert.Equal("49250", Text("GameCredits"));
        Assert.Equal(49250, Saved(CONSTANT.GAME_MONEY_STRING));
        Assert.NotNull(Find("Line1(Clone)"));
        Assert.Null(Find("Line2(Clone)"));
    }

    [Fact]
    public void TooFewCreditsShowTheMessageWhichEscapeCloses()
    {
        // With 1000 credits a 1500 bet is refused and nothing is taken; after MaxLines and LineUp
        // bring the lines to 1, a spin costs 150, leaving 850.
        StartGame(1, (CONSTANT.GAME_MONEY_STRING, 1000));
        Do("click Spin");
        Assert.Equal("1000", Text("GameCredits"));
        Assert.StartsWith("Not enough credits", Text("MessageText"));
        Do("key escape");
        Assert.Null(Text("MessageText"));
        Assert.True(SlotMachine.instance.IsGameSceneactive);
        Do("click MaxLines", "click LineUp", "click Spin");
        Assert.Equal("850", Text("GameCredits"));
    }

    [Fact]
    public void PayTableWithTheWildAndOnlyTheSelectedLines()
    {
        StartGame();
        // MaxLines followed by LineUp wraps the count to a single line, the middle row, so each
        // win below is the line's multiplier × 150.
        Do("click MaxLines", "click LineUp");
        SpinWith(NoWinTop, "10 10 2 2 7", NoWinBottom);
        // 10 is expected to substitute for the next symbol: "10 10 2 2" counts as four 2s and pays
        // 100 per unit of stake.
        Assert.Equal("" + 100 * 150, Text("Win"));
        Do("wait 2");
        SpinWith(NoWinTop, "10 10 10 10 10", NoWinBottom);
        Assert.Equal("" + 6000 * 150, Text("Win"));
        Do("wait 2");
        // A trailing 10 extends a run too: "3 3 3 10" pays the same 100 as four 3s, and the 12
        // after it is ignored.
        SpinWith(NoWinTop, "3 3 3 10 12", NoWinBottom);
        Assert.Equal("" + 100 * 150, Text("Win"));
        Do("wait 2");
        // A line that starts with 12 pays nothing, even when four 10s follow it.
        SpinWith(NoWinTop, "12 10 10 10 10", NoWinBottom);
        Assert.Equal("0", Text("Win"));
        Do("wait 2");
        SpinWith("0 0 0 0 0", NoWinMiddle, NoWinBottom);
        Assert.Equal("0", Text("Win"));
        Do("wait 2", "click LineUp");
        SpinWith("0 0 0 0 0", NoWinMiddle, NoWinBottom);
        Assert.Equal("" + 30 * 150, Text("Win"));
        Assert.NotNull(Find("Line2(Clone)"));
    }

    [Fact]
    public void ThreeFreeSpinSymbolsGiveFreeSpinsWithNoStake()
    {
        StartGame();
        // Three 12s on reels 1, 3 and 5 of the top row are expected to give 5 free spins. The
        // spins then run by themselves, and the count falls to 4 and later to 0.
        SpinWith("12 0 12 3 12", NoWinMiddle, NoWinBottom);
        Assert.Equal("5", Text("FreeSpins"));
        int afterTrigger = GLOBAL.totalCredit;
        Do("wait 2");
        Assert.Equal("4", Text("FreeSpins"));
        Do("wait 25");
        Assert.Equal("0", Text("FreeSpins"));
        // Free spins take no stake: the credits grow by exactly FreeSpinWin, and the bar shows
        // only the one paid spin at 1/35.
        Assert.Equal(afterTrigger + int.Parse(Text("FreeSpinWin")), GLOBAL.totalCredit);
        Assert.Equal(1f / 35, Bar, 4);
    }

    /// <summary>
    /// Returns the first seed for which Random.Range(1, 3) gives the wanted value; the upper bound
    /// is exclusive, so only 1 or 2 can match, and any other value would loop forever.
    /// </summary>
    static int SeedFor(int gamePlay)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            if (UnityEngine.Random.Range(1, 3) == gamePlay) return seed;
        }
    }

    [Fact]
    public void EggPickMultipliesItsNumbers()
    {
        StartGame();
        // Three 11s open a bonus game, and a seed of SeedFor(1) picks the egg game while the
        // machine's scene is inactive.
        SpinWith("11 0 11 3 11", NoWinMiddle, NoWinBottom, SeedFor(1));
        Assert.False(SlotMachine.instance.IsGameSceneactive);
        int before = GLOBAL.totalCredit;
        // The first tap and wait are expected to pay nothing; the three eggs' numbers are read
        // only after that.
        Do("tap Egg1", "wait 1");
        Assert.Equal(before, GLOBAL.totalCredit);
        int[] numbers = Enumerable.Range(1, 3).Select(i => Find("Egg" + i).GetComponent<Egg>().GeneratedNo).ToArray();
        Do("tap Egg1", "wait 3", "tap Egg2", "wait 3", "tap Egg3", "wait 4");
        // The prize is the product of the three numbers, for example 2 × 3 × 4 = 24, which is
        // added to the credits and saved.
        int product = numbers[0] * numbers[1] * numbers[2];
        Assert.Equal("" + product, Text("TotalWinMoney"));
        Assert.Equal(before + product, GLOBAL.totalCredit);
        Assert.Equal(GLOBAL.totalCredit, Saved(CONSTANT.GAME_MONEY_STRING));
        Do("click TotalWinClose");
        Assert.True(SlotMachine.instance.IsGameSceneactive);
        // Any of the six eggs can be one of the four that hold 1.
        var ones = new System.Collections.Generic.HashSet<string>();
        // Each time the panel is reopened the numbers are drawn again; over eight rounds every one
        // of the six egg names must hold a 1 at least once.
        for (int round = 0; round < 8; round++)
        {
            Find("EggPanel").SetActive(true);
            Do("wait 1");
            ones.UnionWith(Engine.SceneObjects().Where(go => go.GetComponent<Egg>() is Egg egg && egg.GeneratedNo == 1).Select(go => go.name));
            Find("EggPanel").SetActive(false);
        }
        Assert.Equal(6, ones.Count);
    }

    [Fact]
    public void CardPickPaysAMultipleOfTheBet()
    {
        StartGame();
        // SeedFor(2) makes the same trigger open the card game instead of the egg game.
        SpinWith("11 0 11 3 11", NoWinMiddle, NoWinBottom, SeedFor(2));
        int before = GLOBAL.totalCredit;
        Do("tap Card2", "wait 1");
        // The face index comes from the sprite name minus 1: "CardFace3" gives 2, which pays (2 +
        // 1) × 150 = 450, while "CardFace1" gives 0, which pays 15 × 150 = 2250.
        int face = int.Parse(Find("Card2").GetComponent<SpriteRenderer>().sprite.name.Replace("CardFace", "")) - 1;
        int prize = (face == 0 ? 15 : face + 1) * 150;
        Do("wait 2");
        Assert.Equal("" + prize, Text("TotalWinMoney"));
        Assert.Equal(before + prize, GLOBAL.totalCredit);
        Assert.Equal("CardBack", Find("Card2").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void OddOrEvenRaisesThePrizeUntilAWrongGuess()
    {
        StartGame();
        // Closing odd or even with escape before any guess leaves the credits at 50000.
        Do("click DoubleUp", "key escape");
        Assert.Null(Text("OddEvenPrize"));
        Assert.Equal(50000, GLOBAL.totalCredit);
        Do("click DoubleUp");
        int wins = 0;
        // Always guessing odd, each right guess raises the prize by 1000, so the shown prize is
        // 2000 after one win and 3000 after two; a wrong guess hides the prize text and ends the
        // loop.
        while (Text("OddEvenPrize") != null)
        {
            Do("click Odd", "wait 3");
            if (Text("OddEvenPrize") == null) break;
            Assert.Equal(1, int.Parse(Text("OddEvenNumber")) % 2);
            wins++;
            Assert.Equal("" + (wins * 1000 + 1000), Text("OddEvenPrize"));
        }
        // Credits are expected to gain the last prize shown, or nothing when the first guess is
        // wrong.
        Assert.Equal(50000 + (wins == 0 ? 0 : wins * 1000 + 1000), GLOBAL.totalCredit);
        Assert.True(SlotMachine.instance.IsGameSceneactive);
    }

    [Fact]
    public void AutoSpinRunsItsSpinsAndStopEndsThem()
    {
        StartGame();
        Do("click AutoSpin");
        // At the starting level only the 5-spin option can be clicked.
        Assert.True(Clickable("AutoSpin5"));
        Assert.False(Clickable("AutoSpin10"));
        Do("click AutoSpin5");
        Assert.True(Clickable("StopAutoSpin"));
        Do("wait 30");
        // Five auto-spins advance the bar by 5/35. When the stop is clicked during the next run,
        // only the spin already started is counted, which gives 6/35.
        Assert.Equal(5f / 35, Bar, 4);
        Assert.False(Clickable("StopAutoSpin"));
        Do("click AutoSpin", "click AutoSpin5", "click StopAutoSpin", "wait 10");
        Assert.Equal(6f / 35, Bar, 4);
    }

    [Fact]
    public void AutoSpinOptionsOpenByLevel()
    {
        // Level 30 opens the 10-spin option but not the 20-spin one, and level 75 opens the
        // 50-spin one.
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 30));
        Do("click AutoSpin");
        Assert.True(Clickable("AutoSpin10"));
        Assert.False(Clickable("AutoSpin20"));
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 75));
        Do("click AutoSpin");
        Assert.True(Clickable("AutoSpin50"));
    }

    [Fact]
    public void FullBarRaisesTheLevelWithItsRewardAndPopups()
    {
        // From a saved bar of 0.88, one losing paid spin is expected to raise the level to 2, pay
        // a 20000 reward, giving 50000 − 1500 + 20000, and empty the bar.
        StartGame(1, (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0.88f));
        SpinWith(NoWinTop, NoWinMiddle, NoWinBottom);
        Assert.Equal("2", Text("Level"));
        Assert.Equal(2, Saved(CONSTANT.GAME_LEVEL_STRING));
        Assert.Contains("20000 coins", Text("ProgressText"));
        Assert.EndsWith("now you are on level 2", Text("ProgressText"));
        Assert.Equal("" + (50000 - 1500 + 20000), Text("GameCredits"));
        Assert.Equal(0f, Bar);
        Do("wait 4");
        Assert.True(GuiManager.instance.PopUpState);
        Assert.NotNull(Text("LevelUpText"));
        // Both the level-up popup and the reward background have to be closed before PopUpState
        // clears.
        Do("click LevelUpClose", "click RewardBackground");
        Assert.False(GuiManager.instance.PopUpState);
        Assert.Null(Text("LevelUpText"));
        Assert.Null(Text("ProgressText"));
    }

    [Fact]
    public void LevelBandsSetTheBarsStepAndTheReward()
    {
        // The bar's step depends on the level band: 1/75 per spin at level 15 and 1/55 at level
        // 11.
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 15));
        SpinWith(NoWinTop, NoWinMiddle, NoWinBottom);
        Assert.Equal(1f / 75, Bar, 5);
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 11));
        SpinWith(NoWinTop, NoWinMiddle, NoWinBottom);
        Assert.Equal(1f / 55, Bar, 5);
        // Levelling up from 14 pays 40000 and briefly shows the popup for the newly unlocked
        // auto-spins.
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 14), (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0.88f));
        SpinWith(NoWinTop, NoWinMiddle, NoWinBottom);
        Assert.Contains("40000 coins", Text("ProgressText"));
        Do("wait 0.1");
        Assert.Equal("More auto-spins unlocked!", Text("AutoSpinPopup"));
        Do("wait 4");
        Assert.Null(Text("AutoSpinPopup"));
    }

    [Fact]
    public void InstructionsPageThroughAndCloseBackToTheGame()
    {
        StartGame();
        Do("click Info");
        Assert.NotNull(Text("InstructionPage1"));
        Assert.False(Clickable("InstructionPrevious"));
        // While the instructions are open, Spin takes no credits.
        Do("click Spin");
        Assert.Equal("50000", Text("GameCredits"));
        Do("click InstructionNext");
        Assert.NotNull(Text("InstructionPage2"));
        Assert.Null(Text("InstructionPage1"));
        // After the instructions close, the next spin takes 1500, leaving 48500.
        Do("click InstructionPrevious", "click InstructionClose", "wait 2", "click Spin");
        Assert.Null(Text("InstructionPage1"));
        Assert.Equal("48500", Text("GameCredits"));
        Do("wait 4", "click Info", "key escape", "wait 2");
        Assert.Null(Text("InstructionPage1"));
    }

    [Fact]
    public void ThemeEffectIsOffWhileTheShopOrTheInstructionsAreOpen()
    {
        StartGame();
        ParticleSystem effect = Find("ThemeEffect1").GetComponent<ParticleSystem>();
        // The theme's particle emission is switched off while the shop or the instructions cover
        // the machine, and back on once they close.
        Assert.True(effect.enableEmission);
        Do("click Buy");
        Assert.False(effect.enableEmission);
        Do("click ShopBack", "wait 1");
        Assert.True(effect.enableEmission);
        Do("click Info");
        Assert.False(effect.enableEmission);
        Do("click InstructionClose", "wait 2");
        Assert.True(effect.enableEmission);
    }

    [Fact]
    public void HomeReturnsToTheMenuWhereAnotherThemeCanBePlayed()
    {
        StartGame(1, (CONSTANT.GAME_LEVEL_STRING, 3));
        // Home is clicked while auto-spins are running; after theme 3 is started, a further 26 s
        // must leave the bar where it was, so those spins do not carry over.
        Do("click AutoSpin", "click AutoSpin5", "wait 2", "click Home", "wait 1");
        Assert.Equal("MainMenu", Engine.SceneName);
        Do("click Play", "click Theme3", "click Spin", "wait 4");
        Assert.Equal("500", Text("Bet"));
        float bar = Bar;
        Do("wait 26");
        Assert.Equal(bar, Bar);
        int credits = Saved(CONSTANT.GAME_MONEY_STRING);
        Do("click Home", "wait 1", "click Credits");
        Assert.Equal("" + credits, Text("Credits"));
        // The root object names must have no repeats after going back to the menu, so objects that
        // are kept across loads are not duplicated.
        var roots = Engine.SceneObjects().Where(go => go.transform.parent == null).Select(go => go.name).ToList();
        Assert.Equal(roots.Distinct(), roots);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
