// The host's part: builds the game's two scenes in code as the editor's scene files would hold
// them (the components on their objects, the inspector's fields filled, the buttons wired), and
// the prefabs beside them: the bonus manager, the machines and their reel symbols. It registers
// the theme bundles that DLCScript downloads. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Program calls Register once, before Engine.Launch; it makes the prefabs, registers the bundles
/// and adds the two scene builders, which read the static fields it fills.
/// </summary>
public static class Scenes
{
    // DLCScript's bundle server: a theme's bundle is this, then its number, then ".unity3d"; it
    // takes three seconds to download, the small Extras bundle one.
    public const string BundleURL = "https://bundles.example/SlotMachine";
    /// <summary>
    /// Scene 0's BundleLoader and CachingLoadExample both point at this bundle, which Register
    /// serves.
    /// </summary>
    public const string ExtrasURL = "https://bundles.example/Extras.unity3d";

    /// <summary>
    /// Register sets this and the MainMenu builder hands it to MenuManager, so Register has to have
    /// run before that builder does.
    /// </summary>
    static GameObject bonusManagerPrefab;
    /// <summary>
    /// The prefabs of themes 1 to 3, which need no download; GameScene gives them to MenuController
    /// as IncludedTheme.
    /// </summary>
    static GameObject[] includedMachines;
    /// <summary>
    /// The thirteen symbol prefabs' transforms, indexed by symbol number; Machine reads them, so
    /// they are built before any machine.
    /// </summary>
    static Transform[] symbols;

    public static void Register()
    {
        // k runs from 0 to 12, so the symbol numbers line up with SlotMachine's WILD 10, POWER1 11
        // and POWER2 12.
        symbols = Enumerable.Range(0, 13).Select(k => Engine.Prefab(() => Symbol(k)).transform).ToArray();
        // Only themes 1, 2 and 3 are built into the game; ThemeSelection gives these three no
        // download bar.
        includedMachines = new[] { 1, 2, 3 }.Select(n => Engine.Prefab(() => Machine(n))).ToArray();
        // Themes 4 to 15 make twelve bundles, the same twelve that DLCScript's DownloadBars and
        // MenuManager's DownloadBarsRef are sized for.
        for (int n = 4; n <= 15; n++)
        {
            // The prefab builder is a lambda, and a for loop's variable is shared by every
            // iteration, so each lambda captures its own copy instead of n.
            int theme = n;
            // Each theme bundle holds just its one machine prefab.
            Engine.RegisterBundle(BundleURL + n + ".unity3d", 3, Engine.Prefab(() => Machine(theme)));
        }
        // The Extras bundle holds two parentless art prefabs; CachingLoadExample in scene 0 asks
        // for the one named Banner.
        Engine.RegisterBundle(ExtrasURL, 1, Engine.Prefab(() => Art("ExtrasLogo", null)), Engine.Prefab(() => Art("Banner", null)));
        bonusManagerPrefab = Engine.Prefab(BonusManagerPrefab);
        // Loader.LoadLevel is given these names, as in GuiManager.OnHome; MainMenu is added first,
        // and the headings below call it scene 0.
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GameScene", GameScene);
    }

    // ---- Building blocks ----

    static GameObject Make(string name, Component parent, float x = 0, float y = 0, float z = 0)
    {
        // Make: the position is set after parenting, so x, y and z are local to the parent; with a
        // null parent the object is a root and they are world coordinates.
        var go = new GameObject(name);
        // Any component can serve as parent, since only its transform is taken; callers pass
        // builders' components, transforms or null.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // Scale starts at one, so Player.Visible counts the object as shown unless a caller zeroes
        // x or y, as NetworkNotice and AutoSpinPopup do.
        go.transform.localScale = Vector3.one;
        return go;
    }

    static tk2dTextMesh Text(string name, Component parent, string text, float x = 0, float y = 0)
    {
        // The text mesh sits on a new child object called name, not on the parent itself.
        var mesh = Make(name, parent, x, y).AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }

    static GameObject Button(string name, Component parent, Component target, string message, float x = 0, float y = 0)
    {
        // Button returns the object rather than the item, so callers can add a collider, sprite or
        // Place to it or keep it in a GameObject field.
        GameObject go = Make(name, parent, x, y);
        Wire(go.AddComponent<tk2dUIItem>(), target, message);
        return go;
    }

    /// <summary>
    /// Wire takes any tk2dUIItem, which lets the sound toggle, a tk2dUIToggleButton, be wired like
    /// a plain button.
    /// </summary>
    static void Wire(tk2dUIItem item, Component target, string message)
    {
        // A null target leaves sendMessageTarget empty; the DoubleUp button is built this way, and
        // SlotMachine.Start points it at the machine's object.
        item.sendMessageTarget = target == null ? null : target.gameObject;
        // The message is a method name sent on click, so it has to match a method on the target's
        // object, for example OnPlay on MenuManager.
        item.SendMessageOnClickMethodName = message;
    }

    static GameObject Art(string name, Component parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Make(name, parent, x, y, z);
        // The sprite carries the object's own name, so the blank art pieces are told apart only by
        // name.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    static BoxCollider Box(GameObject go, float width, float height)
    {
        // The depth is fixed at 1; only width and height differ between callers.
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        return box;
    }

    /// <summary>
    /// The array's slots are null, so the list holds count entries, all of them null: a list of the
    /// right size for another script to fill, as MenuController fills SlotMachine's GamePlays.
    /// </summary>
    static List<GameObject> Nulls(int count) { return new List<GameObject>(new GameObject[count]); }

    /// <summary>
    /// Names count from 1: Sprites("CardFace", 10) gives CardFace1 through CardFace10.
    /// </summary>
    static Sprite[] Sprites(string name, int count) { return Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray(); }

    static void Place(GameObject go, PlaceObject.OBJECT_POSITION where, GameObject target = null)
    {
        // Every placed object gets a 60 by 30 2D box besides any collider it already has.
        go.AddComponent<BoxCollider2D>().size = new Vector2(60, 30);
        var place = go.AddComponent<PlaceObject>();
        place.objectPosition = where;
        // The target stays null for the screen-corner positions; the Leaderboard's RIGHT_SIDE
        // placement is the one call that passes a target, the sound toggle.
        place.targetObject = target;
    }

    /// <summary>
    /// Each scene builder calls this first, so the camera is the first object in either scene.
    /// </summary>
    static void Camera() { Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>(); }

    // ---- Prefabs ----

    static GameObject Symbol(int type)
    {
        GameObject go = Art("Symbol" + type, null);
        // Each symbol carries its own ReelObject, so every copy a reel makes moves itself down
        // while spinning.
        go.AddComponent<ReelObject>();
        return go;
    }

    static GameObject Machine(int theme)
    {
        // theme goes only into the root's name, so all fifteen machines are built alike apart from
        // it.
        var root = new GameObject("SlotMachine" + theme);
        var machine = root.AddComponent<SlotMachine>();
        root.AddComponent<NewSlotScript>();
        // The sprites are read from the symbol prefabs' SpriteRenderers in symbol order, so
        // Register must build the symbols first.
        root.AddComponent<PrefabScript>().allReelSprites = symbols.Select(s => s.GetComponent<SpriteRenderer>().sprite).ToList();
        // These sizes match what GameScene builds: three bonus panels, two popups, two coin
        // particle systems and ten theme effects, which MenuController fills into the machine.
        machine.GamePlays = Nulls(3);
        machine.popups = new Transform[2];
        machine.coinParticles = new ParticleSystem[2];
        machine.themeEffects = new GameObject[10];
        machine.reels = new Reel[5];
        for (int i = 0; i < 5; i++)
        {
            // Reels sit 3 apart around the middle: i = 0 gives x -6, i = 2 gives 0 and i = 4 gives
            // 6.
            machine.reels[i] = Make("Reel" + (i + 1), root.transform, (i - 2) * 3f).AddComponent<Reel>();
            // Every reel shares the same symbol array, so any reel can show any of the thirteen
            // symbols.
            machine.reels[i].reelObjects = symbols;
            // Reel numbers run from 1 to 5, one more than the reel's index in machine.reels.
            machine.reels[i].currentReelNumber = i + 1;
        }
        GameObject lines = Make("Lines", root.transform, 0, 0, -0.2f);
        machine.lineSprites = new GameObject[20];
        // Twenty line sprites, one for each row of SlotMachine.paylines: lineSprites[i] stands for
        // paylines[i] and is named Line(i + 1).
        for (int i = 0; i < 20; i++)
        {
            machine.lineSprites[i] = Art("Line" + (i + 1), lines.transform);
            machine.lineSprites[i].AddComponent<BlinkLineEffect>();
            // The originals stay hidden; ShowResult shows an activated copy of each winning line
            // and destroys those copies at the next spin.
            machine.lineSprites[i].SetActive(false);
        }
        return root;
    }

    static GameObject BonusManagerPrefab()
    {
        var root = new GameObject("BonusManager");
        var bonus = root.AddComponent<BonusManager>();
        bonus.popupObject = Make("BonusPopup", root.transform, 0, 0, -6);
        bonus.bonusText = Text("BonusText", bonus.popupObject.transform, "");
        Button("BonusOk", bonus.popupObject.transform, bonus, "hidePopup");
        // The popup is hidden only after its text and OK button are made under it, so they start
        // hidden with it; FreeBonus is a sibling outside the popup and stays shown.
        bonus.popupObject.SetActive(false);
        Button("FreeBonus", root.transform, bonus, "BonusWins", 300, -200);
        return root;
    }

    // ---- Scene 0: main menu and theme selection ----

    static void MainMenu()
    {
        Camera();

        var sound = Make("SoundManager", null).AddComponent<SoundManager>();
        // Music and effects get separate AudioSources on the one object, so both can play at once.
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.mainSceneMusic = new AudioClip("MainMenuMusic");
        sound.themeSelectionMusic = new AudioClip("ThemeSelectionMusic");
        sound.gamePlayMusic = new AudioClip("GamePlayMusic");
        sound.buttonClick = new AudioClip("ButtonClick");
        sound.flipCard = new AudioClip("FlipCard");
        sound.numberOpen = new AudioClip("NumberOpen");
        sound.stopReel = new AudioClip("StopReel");
        // GameScene builds no SoundManager, yet GuiManager and SlotMachine use
        // SoundManager.instance there, so the game scene relies on this one being kept by
        // DontdestroyScript.
        sound.gameObject.AddComponent<DontdestroyScript>();

        // GuiManager.OnHome goes through Loader.instance, so each scene builds its own Loader.
        Make("Loader", null).AddComponent<Loader>();

        var dlc = Make("DLC", null).AddComponent<DLCScript>();
        dlc.gameObject.AddComponent<DontdestroyScript>();
        // Twelve null slots each, one for each downloadable theme from 4 to 15.
        dlc.DownloadBars = Nulls(12);
        dlc.fillSprites = Nulls(12);
        dlc.notfParent = Make("NetworkNoticeBlocker", dlc, 0, 0, -8);
        // The blocker's box covers the whole screen but starts disabled, so it catches no touches
        // until the notice is raised.
        Box(dlc.notfParent, Screen.width, Screen.height).enabled = false;
        dlc.networkNotf = Make("NetworkNotice", dlc.notfParent.transform);
        Text("NetworkNoticeText", dlc.networkNotf.transform, "No Internet Connection");
        Button("NetworkNoticeClose", dlc.networkNotf.transform, dlc, "CloseNetworkFail");
        // At zero scale, Player.Visible and Player.Clickable count the notice, its text and its
        // close button as hidden although they are active.
        dlc.networkNotf.transform.localScale = new Vector3(0, 0, 1);

        GameObject shop = Make("Shop", null, 0, 0, -6);
        shop.AddComponent<IAPComboUI>();
        // InAppManager sits on the Shop object itself, so InAppManager.Instance.gameObject, which
        // SlotMachine.displayInappPanel shows and scales, is the whole shop.
        var inApp = shop.AddComponent<InAppManager>();
        Text("ShopTitle", shop.transform, "Coin Shop");
        string[] packs = { "90000Coins", "230000Coins", "450000CoinsAndRemoveAds", "1150000CoinsAndRemoveAds", "2700000CoinsAndRemoveAds", "6000000CoinsAndRemoveAds" };
        // Each pack gives a button named Buy plus the pack that sends Purchase plus the pack, so
        // Buy90000Coins sends Purchase90000Coins to the InAppManager.
        foreach (string pack in packs) Button("Buy" + pack, shop.transform, inApp, "Purchase" + pack);
        Button("ShopBack", shop.transform, inApp, "OnBack");
        // The shop's message text starts empty, so Player.Screen lists no line for it until text
        // is set.
        inApp.InternetConnPopup = Text("ShopMessage", shop.transform, "").gameObject;
        inApp.partIcles = Make("ShopParticles", shop.transform);
        inApp.partIcles.AddComponent<ParticleSystem>();
        // The objects kept across scenes sit under the DLC object, whose copy is destroyed when
        // scene 0 loads again.
        inApp.IapPurchased = Text("PurchasedMark", dlc, "Purchased").gameObject;

        // The popup is left active with empty text; SlotMachine shows its not-enough-credits
        // message through MessagePopupScript.Instance.
        var popup = Make("MessagePopup", null, 0, 0, -7).AddComponent<MessagePopupScript>();
        popup.MessageBox = Text("MessageText", popup, "");
        Button("MessageClose", popup, popup, "HidePopup");

        GameObject centre = Make("ThemeCentre", dlc);
        // A 1 by 1 trigger at the DLC object's origin, which is the world's origin because DLC is
        // a root at zero.
        Box(centre, 1, 1).isTrigger = true;
        centre.AddComponent<Centre_Thing>();

        var menu = Make("Menu", null).AddComponent<MenuManager>();
        // The bonus manager is handed over as a prefab, not built as an object in this scene.
        menu.BonusManagerObjectPrefeb = bonusManagerPrefab;
        menu.mainMenu = Make("MainMenuPanel", menu);
        Text("Title", menu.mainMenu.transform, "Slots");
        // Credits is a button that also carries its own text mesh, so Player.Screen lists it among
        // the buttons and again among the texts.
        menu.txttotalCredits = Button("Credits", menu.mainMenu.transform, menu, "ShowCredit", 0, 60);
        menu.txttotalCredits.AddComponent<tk2dTextMesh>().text = "Credits";
        Button("Play", menu.mainMenu.transform, menu, "OnPlay");
        GameObject soundButton = Make("Sound", menu.mainMenu.transform);
        // The sound control is a toggle rather than a plain item, so Player.Screen shows it with
        // (on) or (off).
        menu.soundButton = soundButton.AddComponent<tk2dUIToggleButton>();
        Wire(menu.soundButton, menu, "OnSound");
        Place(soundButton, PlaceObject.OBJECT_POSITION.BOTTOM_LEFT);
        Place(Button("Leaderboard", menu.mainMenu.transform, menu, "LeaderBoard"), PlaceObject.OBJECT_POSITION.RIGHT_SIDE, soundButton);
        menu.inAppBtn = Button("ShopBtn", menu.mainMenu.transform, menu, "OnInApp");
        Place(menu.inAppBtn, PlaceObject.OBJECT_POSITION.TOP_RIGHT);
        Place(Button("Exit", menu.mainMenu.transform, menu, "ShowConfirmationWindow"), PlaceObject.OBJECT_POSITION.TOP_LEFT);
        GameObject logo = Art("Logo", menu.mainMenu.transform, 0, 120);
        logo.transform.localScale = new Vector3(2, 2, 1);
        ReScale rescale = logo.AddComponent<ReScale>();
        rescale.myMinScale = 0.5f;
        rescale.myMaxScale = 1.5f;

        menu.confirmationPanel = Make("ConfirmationPanel", menu, 0, 0, -6);
        Text("ConfirmationText", menu.confirmationPanel.transform, "Do you want to exit?");
        // The bonus message lives inside the exit confirmation, so it is hidden and shown with
        // that panel.
        menu.BonusMessage = Text("BonusMessage", menu.confirmationPanel.transform, "Come back in four hours for your bonus credits!").gameObject;
        Button("ExitOk", menu.confirmationPanel.transform, menu, "OnOkButtonClick");
        Button("ExitCancel", menu.confirmationPanel.transform, menu, "HideConfirmationWindow");
        // The panel is hidden after its children are made, so its text and buttons start hidden
        // too.
        menu.confirmationPanel.SetActive(false);

        ThemeSelection(menu);

        var bundleLoader = Make("BundleLoader", null).AddComponent<BundleLoader>();
        // Both loaders ask for the Extras bundle at version 1, which Register serves with a
        // one-second download.
        bundleLoader.url = ExtrasURL;
        bundleLoader.version = 1;
        var cachingLoader = Make("CachingLoadExample", null).AddComponent<CachingLoadExample>();
        cachingLoader.BundleURL = ExtrasURL;
        cachingLoader.AssetName = "Banner";
        cachingLoader.version = 1;
    }

    /// <summary>
    /// Fifteen themes on a palette whose x is 2, -28 or -58 for the three screens; the centre
    /// theme of each screen sits on ThemeCentre, the trigger at the world's origin.
    /// </summary>
    static void ThemeSelection(MenuManager menu)
    {
        menu.themeSelection = Make("ThemeSelection", menu);
        var themes = menu.themeSelection.AddComponent<ThemeManager>();
        themes.FadeOut = Art("Fade", themes, 0, 0, -1).GetComponent<SpriteRenderer>();
        // The fade starts black and fully opaque.
        themes.FadeOut.color = new Color(0, 0, 0, 1);
        themes.ttlCredTxt = Text("ThemeCredits", themes, "", 0, 200);
        themes.txtBonusTimerMsg = Text("BonusTimer", themes, "", 0, 170);
        themes.txtUnLockThememsg = Text("UnlockMessage", themes, "", 0, -150);
        themes.Select_Effect = Make("SelectEffect", themes);
        Button("ThemesBack", themes, menu, "OnBack");
        // The scroll buttons message the ThemeManager, while ThemesBack messages MenuManager.
        themes.scrollBtns = new[] { Button("ScrollLeft", themes, themes, "ScrollLeft"), Button("ScrollRight", themes, themes, "ScrollRight") };
        themes.themePalette = Make("Palette", themes, 2);
        themes.Themes = new GameObject[15];
        menu.DownloadBarsRef = new List<GameObject>();
        menu.fillBarsRef = new List<GameObject>();
        for (int n = 1; n <= 15; n++)
        {
            // Theme n sits at local x 6(n - 1) - 14; on the palette at 2, theme 3 at -2 lands on
            // world x 0, at -28 theme 8 at 28 lands there, and at -58 theme 13 at 58 does.
            GameObject theme = Button("Theme" + n, themes.themePalette.transform, themes, "OnTheme" + n, 6 * (n - 1) - 14);
            theme.tag = "Theme";
            theme.AddComponent<SpriteRenderer>().sprite = new Sprite("Theme" + n);
            Box(theme, 5, 5);
            theme.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            // Themes is zero-based: theme n is Themes[n - 1].
            themes.Themes[n - 1] = theme;
            // Themes 1 to 3 are built into the game and get no download bar.
            if (n < 4) continue;
            GameObject bar = Make("DownloadBar" + n, theme.transform, 0, -3);
            GameObject fill = Art("DownloadFill" + n, bar.transform);
            // The fill starts at zero width, an empty bar, and its bar starts hidden.
            fill.transform.localScale = new Vector3(0, 1, 1);
            bar.SetActive(false);
            // Entries start at theme 4, so theme n's bar is DownloadBarsRef[n - 4] and its fill
            // fillBarsRef[n - 4], twelve of each.
            menu.DownloadBarsRef.Add(bar);
            menu.fillBarsRef.Add(fill);
        }
        // The whole selection is hidden once built, while the main menu panel stays shown.
        menu.themeSelection.SetActive(false);
    }

    // ---- Scene 1: the machine ----

    static void GameScene()
    {
        Camera();

        Make("Loader", null).AddComponent<Loader>();

        var gui = Make("GuiManager", null).AddComponent<GuiManager>();
        gui.Popup = Make("TotalWinPopup", gui, 0, 0, -6);
        Text("TotalWinTitle", gui.Popup.transform, "You Won");
        gui.txtPopupMoney = Text("TotalWinMoney", gui.Popup.transform, "");
        Button("TotalWinClose", gui.Popup.transform, gui, "OnCloseTotalWinPopup");
        gui.Popup.SetActive(false);

        var game = Make("Game", null).AddComponent<MenuController>();
        // GameScene points at the Game object's own transform.
        game.GameScene = game.transform;
        game.IncludedTheme = includedMachines;
        // The symbols' game objects, in symbol order.
        game.PrefabReelObjects = symbols.Select(s => s.gameObject).ToList();
        game.ObjectSpriteRenderers = new List<SpriteRenderer>();
        game.topCollider = Make("TopCollider", game);
        game.GamePanel = Make("GamePanel", game, 0, -150);
        Transform panel = game.GamePanel.transform;
        game.lineText = Text("Lines", panel, "");
        game.betText = Text("Bet", panel, "");
        game.totalBetText = Text("TotalBet", panel, "");
        game.txttotalCredits = Text("GameCredits", panel, "");
        game.txtTotalWin = Text("Win", panel, "");
        game.txtLevelNumber = Text("Level", panel, "");
        game.txtFreeSpin = Text("FreeSpins", panel, "");
        game.freeSpinMoneyWon = Text("FreeSpinWin", panel, "");
        // SpinSlotMachine is a SlotMachine method, not one on Game, so the Spin button is built
        // with no target here.
        game.SpinBtn = Button("Spin", panel, null, "SpinSlotMachine");
        game.DoubleUpBtn = Button("DoubleUp", panel, null, "OnDoubleUp");
        game.menuButtons = new List<GameObject> {
            Button("LineUp", panel, game, "OnLineIncrease"), Button("LineDown", panel, game, "OnLineDecrease"),
            Button("MaxLines", panel, game, "OnMaxLine"), Button("StakeUp", panel, game, "OnBetIncrease"),
            Button("StakeDown", panel, game, "OnBetDecrease"), Button("AutoSpin", panel, game, "OnAutoSpin"),
            game.SpinBtn, Button("Buy", panel, game, "OnBuy"), Button("Info", panel, game, "OnInstruction")
        };
        // Home is left out of menuButtons; it messages GuiManager, which sets CurrentPanel to 1
        // and loads the main menu.
        Button("Home", panel, gui, "OnHome");
        game.StopBtn = Button("StopAutoSpin", panel, game, "StopAutospin");
        // The stop button starts hidden; SlotMachine hides it again when neither free spins nor
        // auto-spins remain.
        game.StopBtn.SetActive(false);
        game.AutoSpinMenu = Make("AutoSpinMenu", panel);
        game.autoSpinOptions = new List<GameObject>();
        int[] counts = { 5, 10, 20, 30, 50 };
        for (int i = 0; i < counts.Length; i++)
        {
            // The options sit at x 100, 140, 180, 220 and 260 and send onAutoSpin5 through
            // onAutoSpin50.
            GameObject option = Button("AutoSpin" + counts[i], game.AutoSpinMenu.transform, game, "onAutoSpin" + counts[i], 100 + 40 * i);
            option.AddComponent<SpriteRenderer>();
            Box(option, 30, 20);
            game.autoSpinOptions.Add(option);
        }
        game.AutoSpinMenu.SetActive(false);

        game.themeEffects = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            game.themeEffects[i] = Make("ThemeEffect" + (i + 1), game);
            game.themeEffects[i].AddComponent<ParticleSystem>().enableEmission = false;
            // Indices 4 and 5 start inactive because SlotMachine.CheckEffects turns those two on
            // with SetActive, for themes 8 and 10; the rest stay active and it switches on their
            // emission.
            game.themeEffects[i].SetActive(i != 4 && i != 5);
        }
        game.coinParticles = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
        {
            game.coinParticles[i] = Make("Coins" + (i + 1), game).AddComponent<ParticleSystem>();
            game.coinParticles[i].enableEmission = false;
        }

        // SlotMachine relies on this order: 0 odd or even for double-up, then 1 eggs and 2 cards,
        // one of which Random.Range(1, 3) picks as the bonus game.
        game.GamePlays = new List<GameObject> { OddOrEvenPanel(game), EggPanel(game), CardPanel(game) };
        game.instructionPanel = InstructionPanel(game);
        // Progress has to be built before the popups array, which reads its LevelUpPopUp.
        ProgressBar progress = Progress(game, gui);
        // Index 0 is the total-win popup and 1 the level-up popup.
        game.popups = new[] { gui.Popup.transform, progress.LevelUpPopUp.transform };
    }

    static GameObject OddOrEvenPanel(MenuController game)
    {
        // The three bonus panels share z -5 and each is hidden once built.
        var oddOrEven = Make("OddOrEvenPanel", game, 0, 0, -5).AddComponent<OddOrEven>();
        oddOrEven.displayNo = Text("OddEvenNumber", oddOrEven, "");
        oddOrEven.bonusText = Text("OddEvenPrize", oddOrEven, "");
        Button("Odd", oddOrEven, oddOrEven, "OnOdd");
        Button("Even", oddOrEven, oddOrEven, "OnEven");
        Button("OddEvenCollect", oddOrEven, oddOrEven, "HideOddOrEvenPanel");
        oddOrEven.gameObject.SetActive(false);
        return oddOrEven.gameObject;
    }

    static GameObject EggPanel(MenuController game)
    {
        var eggs = Make("EggPanel", game, 0, 0, -5).AddComponent<EggTouchListener>();
        eggs.bonusText = Text("EggPrize", eggs, "", 0, 60);
        eggs.Credit_text = Text("EggCredits", eggs, "", 0, 90);
        eggs.AnimatedText = Text("EggAnimatedText", eggs, "").gameObject;
        eggs.AnimatedText.AddComponent<Animator>();
        eggs.ParticleSprite = new Sprite("EggParticle");
        eggs.DisplayedSprite = new Sprite("EggOpen");
        eggs.unlockedSprite = new Sprite("EggClosed");
        eggs.allEggs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Six eggs 30 apart, from x -75 to 75, each with its own box and an empty number text.
            GameObject egg = Art("Egg" + (i + 1), eggs, -75 + 30 * i);
            Box(egg, 20, 20);
            egg.AddComponent<Egg>().lblDisplayNo = Text("EggNumber" + (i + 1), egg.transform, "");
            eggs.allEggs[i] = egg;
        }
        eggs.gameObject.SetActive(false);
        return eggs.gameObject;
    }

    static GameObject CardPanel(MenuController game)
    {
        var cards = Make("CardPanel", game, 0, 0, -5).AddComponent<CardTouchListener>();
        cards.bonusText = Text("CardPrize", cards, "", 0, 60);
        cards.CardSprite = new Sprite("CardBack");
        cards.allCards = Sprites("CardFace", 10);
        for (int i = 0; i < 5; i++)
        {
            // Five cards 30 apart, from x -60 to 60, all starting on CardSprite, the back.
            GameObject card = Make("Card" + (i + 1), cards, -60 + 30 * i);
            card.tag = "Card";
            card.AddComponent<SpriteRenderer>().sprite = cards.CardSprite;
            Box(card, 20, 30);
        }
        cards.gameObject.SetActive(false);
        return cards.gameObject;
    }

    static GameObject InstructionPanel(MenuController game)
    {
        var instructions = Make("InstructionPanel", game, 0, 0, -6).AddComponent<InstructionManager>();
        string[] pages = {
            "Pick the lines and the stake, then spin.",
            "Three free-spin symbols give free spins; three power symbols open a bonus game.",
            "Fill the bar to reach the next level and open new themes."
        };
        instructions.instScreens = new GameObject[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            instructions.instScreens[i] = Text("InstructionPage" + (i + 1), instructions, pages[i]).gameObject;
            // Only the first page starts shown.
            instructions.instScreens[i].SetActive(i == 0);
        }
        instructions.nxtButton = Button("InstructionNext", instructions, instructions, "OnNext");
        // The message has to match InstructionManager's method name exactly as written.
        instructions.prevButton = Button("InstructionPrevious", instructions, instructions, "OnPrevoius");
        Button("InstructionClose", instructions, instructions, "OnClose");
        instructions.BG = Art("InstructionBackground", instructions).GetComponent<SpriteRenderer>();
        instructions.insBG = Make("InstructionFrame", instructions).AddComponent<tk2dSprite>();
        instructions.lable = Art("InstructionLabel", instructions).GetComponent<SpriteRenderer>();
        return instructions.gameObject;
    }

    static ProgressBar Progress(MenuController game, GuiManager gui)
    {
        var progress = Make("Progress", game, 0, 200).AddComponent<ProgressBar>();
        progress.ProgressBg = Art("ProgressFill", progress);
        progress.progressAnimation = Make("ProgressAnimation", progress);
        progress.ProgressText = Text("ProgressText", progress, "").gameObject;
        // The reward background is a button that sends HideText to ProgressBar; it starts hidden.
        progress.transperentBg = Button("RewardBackground", progress, progress, "HideText");
        progress.transperentBg.SetActive(false);
        // At local y -200 under Progress at y 200, the level-up popup sits at y 0 of the Game
        // object.
        progress.LevelUpPopUp = Make("LevelUpPopup", progress, 0, -200, -6);
        Text("LevelUpText", progress.LevelUpPopUp.transform, "Level Up!");
        progress.LevelUpPopUpChildPlay = Make("LevelUpPlay", progress.LevelUpPopUp.transform);
        progress.newLevelSprite = Art("NewLevel", progress.LevelUpPopUp.transform);
        // Its close goes to GuiManager.OnCloseLevelUpPopup, which hides this popup and clears
        // PopUpState so a waiting next spin can go on.
        progress.LevelUpcloseBtn = Button("LevelUpClose", progress.LevelUpPopUp.transform, gui, "OnCloseLevelUpPopup");
        progress.LevelUpPopUp.SetActive(false);
        progress.autospinPopup = Text("AutoSpinPopup", progress, "More auto-spins unlocked!").gameObject;
        // Zero scale hides the auto-spin popup from Player.Visible while it stays active.
        progress.autospinPopup.transform.localScale = new Vector3(0, 0, 1);
        // Fifteen sprites, NewTheme1 to NewTheme15, one for each theme; the auto-spin popup gets
        // four.
        progress.themeNo = Sprites("NewTheme", 15);
        progress.autospinPopSprites = Sprites("AutoSpinUnlocked", 4);
        return progress;
    }
}
