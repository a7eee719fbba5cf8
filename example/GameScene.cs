/*
 * Builds the battle scene's object tree in code: the camera, the canvas, the Player Fields HUD,
 * the Enemies spawner with 39 enemy prefabs, Game Rules with its messages, combo digits and
 * spells, the unit panel, the spell slots, the tour helper, and the canvas's data, store and
 * popups. Each object is created before the components that refer to it, and the cross-references
 * are set by assigning fields directly. Objects made with Prefab are handed to scripts as fields
 * (coins, gem, enemies, units, bolt), while Obj and Inactive place live scene objects. Helper, the
 * popups and the spell slots start inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;
using static UnityEngine.EngineHost;

// The scene "game" (also game9x16, game1x2, ...), built in code as its Unity scene holds it.
// Update order is creation order: "Player Fields" before "Enemies"; "Game Rules" after "Enemies",
// so that enemies going with the scene still find it in their OnDestroy.
static class GameScene
{
    public static void Build()
    {
        // The camera sits 20 units up and is rotated 90° about x so it looks straight down. It is
        // orthographic.
        var camera = Obj("Main Camera", null, new Vector3(0, 20, -1));
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>().orthographic = true;
        // sceneName is "game" for every aspect variant, because all of them are built here.
        camera.AddComponent<CameraScreenResolution>().sceneName = "game";

        var canvasGo = Obj("Main Canvas");
        var playerGo = Obj("Player Fields");
        var enemiesGo = Obj("Enemies");
        var rulesGo = Obj("Game Rules");
        var panelGo = Obj("Right Top Panel");
        var damages = Obj("Damages").transform;
        // Helper starts inactive at (0, 9, 2). Player, Enemies, Game Rules and the wave timer's
        // scripts are all given this same object.
        var helperGo = Inactive("Helper", null, new Vector3(0, 9, 2));
        var canvas = canvasGo.transform;
        var hud = Obj("HUD", canvas);
        // Audio returns the AudioSource, so .gameObject is the Music object, which also takes
        // AudioScript.
        Audio(Obj("Music"), "battle music").gameObject.AddComponent<AudioScript>();

        // Popup texts and prefabs the enemies drop
        var popupText = Prefab("Popup Text");
        popupText.AddComponent<Text>();
        popupText.AddComponent<TextPopup>();
        var splash = Prefab("Splash");
        splash.AddComponent<ParticleSystem>();
        Audio(splash, "splash");
        // A local factory for the three coin prefabs. Each gets its value, the shared popupText as
        // coinsText, a sprite, a collider and a "coin" clip.
        GameObject Coin(string name, int value)
        {
            var go = Prefab(name);
            var coins = go.AddComponent<Coins>();
            coins.coinsValue = value;
            coins.coinsText = popupText;
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            go.AddComponent<BoxCollider>();
            Audio(go, "coin");
            return go;
        }
        // The three coin prefabs differ only in name and coinsValue: 10, 30 and 50.
        var coin = Coin("Coin", 10);
        var thirtyCoin = Coin("Thirty Coins", 30);
        var fiftyCoin = Coin("Fifty Coins", 50);
        var gem = Prefab("Gem");
        gem.AddComponent<Gems>().gemsText = popupText;
        gem.AddComponent<Renderer>().sharedMaterial = new Material("gem");
        gem.AddComponent<BoxCollider>();
        Audio(gem, "gem");

        // Player Fields: the HUD counters
        var pt = playerGo.transform;
        var player = playerGo.AddComponent<Player>();
        // Counter makes a label under Player Fields that starts at "0" and returns its Text
        // component.
        Text Counter(string name) => Label(name, pt, "0").GetComponent<Text>();
        player.coinsText = Counter("Coins");
        player.gemsText = Counter("Gems");
        player.experienceText = Counter("Experience");
        player.lifesText = Counter("Lifes");
        player.touchesText = Counter("Touches");
        var coinsIcon = Obj("Coins Icon", pt, new Vector3(-2.227f, 8.957f, -0.529f));
        var gemsIcon = Obj("Gems Icon", pt, new Vector3(0.223f, 8.957f, -0.529f));
        Button("Buy Clicks", pt, () => player.BuyTouches());
        // noCoins is an inactive message with timer value 1.5. See Message.
        player.noCoins = Message("No Coins", canvas, 1.5f);
        player.gameRules = rulesGo;
        player.enemies = enemiesGo;
        player.helper = helperGo;
        player.localization = canvasGo;

        // Enemies: 39 enemy prefabs, the wave timer and NEW WAVE
        var et = enemiesGo.transform;
        // Enemies, Game Rules, Levels and Player all hold references to the other top-level
        // objects, so these objects must exist before any of their fields are set.
        var enemies = enemiesGo.AddComponent<Enemies>();
        var environment = Obj("Environment", et);
        enemies.environment = environment.transform;
        enemies.levels = rulesGo;
        enemies.gameRules = rulesGo;
        enemies.helper = helperGo;
        enemies.newWave = Label("NEW WAVE", et, "NEW WAVE");
        enemies.newWave.SetActive(false);
        Audio(enemies.newWave, "new wave").gameObject.AddComponent<PlayAudio>();
        // Fourteen colours blend from (1, 0, 1) at index 0 to (1, 1, 0) at index 13. Index 6 gives
        // about (1, 0.46, 0.54).
        for (int i = 0; i < 14; i++) enemies.damageColor[i] = new Color(1f, i / 13f, 1f - i / 13f);
        // One prefab is made for each type 0 to 38 and stored in enemyBlock at the same index.
        for (int t = 0; t < 39; t++)
        {
            var go = Prefab("Enemy " + t);
            var e = go.AddComponent<Enemy>();
            e.type = t;
            // Stats grow with t. At t = 10: health 180, speed 0.6, colorType 0, popupType 0,
            // tenCoins 2. At t = 30: health 480, speed 0.8, colorType 0, popupType 1, tenCoins 1.
            e.health = 30 + 15 * t;
            e.speed = 0.5f + 0.01f * t;
            e.colorType = t % 2;
            e.popupType = t < 20 ? 0 : 1;
            e.tenCoins = 1 + t % 3;
            // This is integer division. thirtyCoins is 0 for t below 13, 1 for 13 to 25 and 2 from
            // 26. fiftyCoins is 0 below 26 and 1 from 26.
            e.thirtyCoins = t / 13;
            e.fiftyCoins = t / 26;
            e.splash = splash;
            e.coin = coin;
            e.thirtyCoin = thirtyCoin;
            e.fiftyCoin = fiftyCoin;
            e.gem = gem;
            e.damageText = popupText;
            go.AddComponent<Animator>();
            // Each enemy prefab gets two AudioSources, "hit" first and then "roar".
            Audio(go, "hit");
            Audio(go, "roar");
            go.AddComponent<BoxCollider>();
            enemies.enemyBlock[t] = go;
        }
        // The wave timer lives in an inactive block. WaveSlider and Enemies both hold the block
        // and the timer, and Game Rules holds the timer as well.
        var waveBlock = Inactive("Wave Timer Block", et);
        var waveTimer = Obj("Wave Timer", waveBlock.transform);
        waveTimer.AddComponent<Slider>();
        var wave = waveTimer.AddComponent<WaveSlider>();
        wave.perText = Label("Wave Percent", waveTimer.transform).GetComponent<Text>();
        wave.waveSliderText = Label("Wave Seconds", waveTimer.transform);
        wave.waveTimerBlock = waveBlock;
        wave.playerFields = playerGo;
        wave.gameRules = rulesGo;
        wave.enemies = enemiesGo;
        enemies.WaveTimerBlock = waveBlock;
        enemies.WaveTimer = waveTimer;

        // Game Rules: start, combos, spells and the level's data
        var rt = rulesGo.transform;
        var rules = rulesGo.AddComponent<GameRules>();
        var levels = rulesGo.AddComponent<Levels>();
        Audio(rulesGo, "battle start");
        Audio(rulesGo, "close menu");
        // Ready and Go are messages with timer value 1. Go also carries a PlayAudio with the "go"
        // clip.
        rules.readyText = Message("Ready", canvas, 1f);
        rules.goText = Message("Go", canvas, 1f);
        Audio(rules.goText, "go").gameObject.AddComponent<PlayAudio>();
        rules.goodObject = Message("Good", canvas, 1f);
        rules.greatObject = Message("Great", canvas, 1f);
        rules.wowObject = Message("Wow", canvas, 1f);
        rules.comboObject = Inactive("Combo", canvas);
        Audio(rules.comboObject, "combo");
        // Digit makes a sprite slot under the Combo object. Three are made: Combo One, Combo First
        // and Combo Second.
        GameObject Digit(string name) { var go = Obj(name, rules.comboObject.transform); go.AddComponent<SpriteRenderer>(); return go; }
        rules.comboOne = Digit("Combo One");
        rules.comboFirst = Digit("Combo First");
        rules.comboSecond = Digit("Combo Second");
        // These are three ten-sprite sets named "combo 0".."combo 9", "spell level 0".."spell
        // level 9" and "spell icon 0".."spell icon 9".
        rules.comboNumbers = Sprites("combo ", 10);
        rules.levelsIcons = Sprites("spell level ", 10);
        rules.spellsIcons = Sprites("spell icon ", 10);
        rules.enemyDie = new AudioClip("enemy die");
        // rules.spells gets ten inactive effects. Index i is named Spell Effect i+1, so effect n
        // sits at index n-1.
        for (int i = 0; i < 10; i++) rules.spells[i] = Inactive("Spell Effect " + (i + 1), rt);
        rules.coinsIcon = coinsIcon;
        rules.gemsIcon = gemsIcon;
        rules.waveTimer = waveTimer;
        rules.helper = helperGo;
        rules.playerFields = playerGo;
        rules.enemies = enemiesGo;
        // The spell timer mirrors the wave timer: an inactive block holding a Slider with percent
        // and seconds labels, tied to Player Fields and Game Rules.
        rules.spellTimerBlock = Inactive("Spell Timer Block", canvas);
        rules.spellTimer = Obj("Spell Timer", rules.spellTimerBlock.transform);
        rules.spellTimer.AddComponent<Slider>();
        var spellSlider = rules.spellTimer.AddComponent<SpellsSlider>();
        spellSlider.perText = Label("Spell Percent", rules.spellTimer.transform).GetComponent<Text>();
        spellSlider.spellSliderText = Label("Spell Seconds", rules.spellTimer.transform);
        spellSlider.spellTimerBlock = rules.spellTimerBlock;
        spellSlider.playerFields = playerGo;
        spellSlider.gameRules = rulesGo;
        levels.enemies = enemiesGo;

        // Right Top Panel: one unit of each type at its place, the prefabs it makes the next ones from
        var panel = panelGo.AddComponent<UnitsPanel>();
        panel.rightPanel = panelGo.transform;
        // Ten costs, one per unit type 0 to 9 in order.
        panel.unitsCost = new[] { 50, 100, 70, 100, 100, 150, 200, 250, 250, 500 };
        var grey = Prefab("Grey Block");
        grey.AddComponent<SpriteRenderer>();
        var bolt = Prefab("Bolt");
        bolt.AddComponent<Bullet>();
        bolt.AddComponent<Renderer>().sharedMaterial = new Material("bolt");
        GameObject MakeUnit(GameObject go, int t)
        {
            var unit = go.AddComponent<Unit>();
            unit.type = t;
            // Only type 3 gets the Bolt prefab as its bullet block.
            if (t == 3) unit.bulletBlock = bolt;
            go.AddComponent<UnitPanel>().greyBlock = grey;
            go.AddComponent<Animator>();
            go.AddComponent<BoxCollider>();
            return go;
        }
        // Each type gets two copies: a prefab stored in unitsBlock[t], and a live unit under the
        // panel at panelGrid[t]. panelGrid is not set here, so its positions are whatever
        // UnitsPanel already holds.
        for (int t = 0; t < 10; t++)
        {
            panel.unitsBlock[t] = MakeUnit(Prefab("Unit " + t), t);
            MakeUnit(Obj("Unit " + t, panelGo.transform, panel.panelGrid[t]), t);
        }

        // Spells panel: three slots, shown for the spells chosen in the menu
        var spellsGo = Obj("Spells Panel");
        var spellsPanel = spellsGo.AddComponent<SpellsPanel>();
        spellsPanel.gameRules = rulesGo;
        // The three slot positions share x and step down in y and z. Slot i is named Spell i+1 and
        // gets spellMenuNumber i+1.
        var slots = new[] { new Vector3(2.364f, 5.622f, -5.946f), new Vector3(2.364f, 5.126f, -6.718f), new Vector3(2.364f, 4.627f, -7.481f) };
        for (int i = 0; i < 3; i++)
        {
            var go = Inactive("Spell " + (i + 1), spellsGo.transform, slots[i]);
            var spell = go.AddComponent<Spells>();
            spell.spellMenuNumber = i + 1;
            spell.spellPriceField = Label("Price", go.transform);
            spell.popupText = popupText;
            spell.levelIcon = Obj("Level Icon", go.transform);
            spell.levelIcon.AddComponent<SpriteRenderer>();
            spell.spellImage = Obj("Spell Image", go.transform);
            spell.spellImage.AddComponent<SpriteRenderer>();
            Audio(go, "spell");
            // Each slot has a BoxCollider and no Button, so Tap reaches it through mouse messages.
            go.AddComponent<BoxCollider>();
            spellsPanel.spells[i] = go;
        }

        // Helper: the battle tour and the monster, coins and touches hints
        var ht = helperGo.transform;
        var helper = helperGo.AddComponent<Helper>();
        // A BoxCollider on Helper makes it tappable as a world object.
        helperGo.AddComponent<BoxCollider>();
        helper.dwarf = Obj("Dwarf", ht);
        helper.message = Obj("Message", ht);
        helper.text = Label("Helper Text", ht);
        // helper.text is the label object and helperText is that label's Text component.
        helper.helperText = helper.text.GetComponent<Text>();
        helper.arrow_touches = Inactive("Arrow Touches", ht);
        helper.arrow_coins = Inactive("Arrow Coins", ht);
        helper.arrow_gems = Inactive("Arrow Gems", ht);
        helper.arrow_experience = Inactive("Arrow Experience", ht);
        helper.arrow_lifes = Inactive("Arrow Lifes", ht);
        helper.arrow_monster = Inactive("Arrow Monster", ht);
        helper.arrow_coin = Inactive("Arrow Coin", ht);
        helper.arrow_spells = Inactive("Arrow Spells", ht);
        helper.gameRules = rulesGo;
        helper.playerFields = playerGo;
        helper.localization = canvasGo;
        helper.waveTimer = waveTimer;

        // Main Canvas: GameData, Localization, the gem store, popups and the pause menu
        var gameData = canvasGo.AddComponent<GameData>();
        var loc = canvasGo.AddComponent<Localization>();
        var purchase = canvasGo.AddComponent<PurchaseManager>();
        canvasGo.AddComponent<Game>().mainCanvas = canvasGo;
        // Four consumable product ids, the same ones whose prices Commands.Start seeds, and no
        // non-consumables.
        purchase.C_PRODUCTS = new[] { "gems_10", "gems_22", "gems_60", "gems_130" };
        purchase.NC_PRODUCTS = new string[0];
        var loading = Inactive("Loading", canvas);
        var loadingText = Label("Loading Text", loading.transform).GetComponent<Text>();
        var loadingSlider = Obj("Loading Slider", loading.transform).AddComponent<Slider>();
        var store = Popup("Gem Store", canvas, true);
        var prices = store.AddComponent<GemsPrice>();
        var gemsPrice = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // index copies i for the closure. A for loop shares one i, so capturing i itself would
            // make every button buy index 4 once the loop ends.
            int index = i;
            gemsPrice[i] = Label("Price " + i, store.transform);
            Button("Buy " + i, store.transform, () => purchase.BuyConsumable(index));
        }
        prices.gems10 = gemsPrice[0];
        prices.gems22 = gemsPrice[1];
        prices.gems60 = gemsPrice[2];
        prices.gems130 = gemsPrice[3];
        // Opening the store also asks PurchaseManager to update its prices.
        Button("Store", hud.transform, () => { store.SetActive(true); purchase.UpdatePrices(); });
        // All six per-aspect slots point at the same objects, because this scene has one layout:
        // hud, the loading window with its text and slider, the canvas and the store.
        for (int i = 0; i < 6; i++)
        {
            gameData.menuTypes[i] = hud;
            gameData.MainWindow[i] = hud;
            gameData.LoadWindow[i] = loading;
            gameData.loadingText[i] = loadingText;
            gameData.loadingSlider[i] = loadingSlider;
            gameData.localization[i] = canvasGo;
            purchase.menuTypes[i] = store;
        }
        gameData.RightPanel = panelGo;
        gameData.MainEnvironment = environment;

        // The second button's slot: the popup hides slot 1 on level 91, where no next level is
        CompletePopupUI Complete(string name, string second, System.Action secondClick, int slot)
        {
            var go = Inactive(name, canvas);
            Audio(go, "counter");
            Audio(go, "star");
            var ui = go.AddComponent<CompletePopupUI>();
            var t = go.transform;
            ui.popupPanel = Obj("Panel", t);
            // The panel starts at zero scale, and so do the stars below.
            ui.popupPanel.transform.localScale = Vector3.zero;
            ui.textCompleteObj = Label("Title", t);
            ui.textScoreObj = Label("Score", t);
            ui.textScoreNumObj = Label("Score Label", t);
            ui.textComplete = ui.textCompleteObj.GetComponent<Text>();
            ui.textScore = ui.textScoreObj.GetComponent<Text>();
            ui.textScoreNum = ui.textScoreNumObj.GetComponent<Text>();
            ui.death = Label("Kills", t).GetComponent<Text>();
            ui.length = Label("Time", t).GetComponent<Text>();
            ui.money = Label("Money", t).GetComponent<Text>();
            ui.stars = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                ui.stars[i] = Obj("Star " + (i + 1), t);
                ui.stars[i].transform.localScale = Vector3.zero;
                ui.starsFX[i] = Inactive("Star FX " + (i + 1), t);
            }
            // Slots 0 and 2 hold Levels and Main Menu. The second button fills slot 1 for the win
            // popup and slot 3 for the lose popup, so each popup ends with three buttons and one
            // null.
            ui.buttons = new[] { Button("Levels", t, () => gameData.LoadLevels()), null, Button("Main Menu", t, () => gameData.LoadMainMenu()), null };
            ui.buttons[slot] = Button(second, t, secondClick);
            // Null slots are skipped. Every button starts inactive and at zero scale.
            foreach (var b in ui.buttons) if (b != null) { b.SetActive(false); b.transform.localScale = Vector3.zero; }
            ui.pos_01 = ui.stars[0].transform;
            ui.pos_02 = ui.stars[1].transform;
            ui.pos_03 = ui.stars[2].transform;
            return ui;
        }
        // NextLevel and LoadGame are passed as method groups converted to System.Action.
        var win = Complete("Win Popup", "Next Level", gameData.NextLevel, 1);
        var lose = Complete("Lose Popup", "Restart", gameData.LoadGame, 3);
        levels.winPopup = win.gameObject;
        levels.losePopup = lose.gameObject;

        var pause = Popup("Pause Menu", canvas, false);
        // Pause stops the wave timer and shows the menu. RESUME restarts the timer, closes the
        // menu through Game Rules and hides the popup.
        Button("Pause", hud.transform, () => { rules.PausedWaveTimer(); pause.SetActive(true); });
        var resume = Button("RESUME", pause.transform, () => { rules.ResumeWaveTimer(); rules.CloseMenu(); pause.SetActive(false); });
        var restart = Button("RESTART", pause.transform, () => gameData.LoadGame());
        var exit = Button("EXIT", pause.transform, () => gameData.LoadMainMenu());

        // The texts Localization translates; the menu-only groups stay empty
        foreach (var f in typeof(Localization).GetFields())
            if (f.Name.EndsWith("Field") || f.Name.StartsWith("coinsShop") || f.Name.StartsWith("gemsShop"))
                f.SetValue(loc, Label(f.Name, f.Name.StartsWith("gemsShop") ? store.transform : hud.transform));
        // These translated texts are objects that already exist, so they are assigned by hand
        // rather than by the loop.
        loc.pauseMain = exit;
        loc.pauseResume = resume;
        loc.pauseRestart = restart;
        loc.winTitle = win.textCompleteObj;
        loc.winExperience = win.textScoreNumObj;
        loc.loseTitle = lose.textCompleteObj;
        loc.loseExperience = lose.textScoreNumObj;
        loc.newWave = enemies.newWave;
    }

    // A message that shows for a while (PopupMessages), inactive until it is called.
    static GameObject Message(string name, Transform parent, float time)
    {
        // The Text starts as the object's name.
        var go = Inactive(name, parent);
        go.AddComponent<Text>().text = name;
        go.AddComponent<PopupMessages>().timerValue = time;
        return go;
    }

    // A popup window (PopupMenuControl) whose panel scales in when it opens.
    static GameObject Popup(string name, Transform parent, bool closeButton)
    {
        var go = Inactive(name, parent);
        var control = go.AddComponent<PopupMenuControl>();
        control.popupPanel = Obj("Panel", go.transform);
        control.popupPanel.transform.localScale = Vector3.zero;
        control._isCloseOn = closeButton;
        // The close button only deactivates the popup. With closeButton false, none is made and
        // buttonClose is left unset.
        if (closeButton) control.buttonClose = Button("Close Button", go.transform, () => go.SetActive(false));
        return go;
    }
}
