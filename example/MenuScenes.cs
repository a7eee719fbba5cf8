/*
 * Builds the "main menu" and "levels" scenes in code. Each scene makes one canvas with a GameData,
 * then one inactive layout per screen aspect through Layout. Each layout has its own top bar,
 * Localization, main window and load window, stored in GameData's per-aspect arrays at the
 * aspect's index. MainMenu fills each layout with Play, Levels, the tour helper, the settings
 * switches, the spell shop, the unit upgrades and the gem store. Levels adds START and Main Menu
 * to each layout, then one shared grid of 91 level cubes. Texts runs last in each layout and gives
 * a label to each still-empty translated field it accepts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scenes "main menu" and "levels", built in code as their Unity scenes hold them.
static class MenuScenes
{
    /// <summary>
    /// The index of an aspect here is its layout index in GameData's arrays. The names match the
    /// game scene variants that Commands.Start registers.
    /// </summary>
    static readonly string[] Aspects = { "9x16", "1x2", "9x19", "9x18.5", "9x19.5", "10x16" };
    /// <summary>
    /// Localization field-name prefixes that belong to the game scene. MainMenu's Texts call skips
    /// them.
    /// </summary>
    static readonly string[] GameTexts = { "pause", "win", "lose", "newWave", "startText", "mainMenuText" };

    public static void MainMenu()
    {
        var cam = Build.Obj("Camera", null, new Vector3(0, 0, -10));
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraScreenResolution>().sceneName = "main menu";
        Music();
        var sound = Build.Obj("Menu Sound");
        Build.Audio(sound, "menu sound");
        sound.AddComponent<PlayAudio>();
        var canvas = Build.Obj("Main Canvas");
        var data = canvas.AddComponent<GameData>();
        // Ten level sprites named "level0" through "level9".
        data.levels = Build.Sprites("level", 10);
        var store = Build.Obj("Purchase Manager");
        var pm = store.AddComponent<PurchaseManager>();
        pm.C_PRODUCTS = new[] { "gems_10", "gems_22", "gems_60", "gems_130" };
        pm.NC_PRODUCTS = new string[0];
        // pm.menuTypes is the same collection object GameData holds, so the layouts Layout stores
        // there later are seen by the PurchaseManager too.
        pm.menuTypes = data.menuTypes;
        store.AddComponent<Game>().mainCanvas = canvas;

        for (int i = 0; i < Aspects.Length; i++)
        {
            var (layout, player, loc, main) = Layout(data, i);
            var fields = player.gameObject;
            StartGame start = null;
            // start is declared before the button so the click closure can reach the StartGame
            // added to that same button. A click only reads it after it has been assigned.
            start = Build.Button("Play", main, () => start.StartLevel()).AddComponent<StartGame>();
            (start.loadingSlider, start.mainCanvas, start.playerPrefs) = (data.loadingSlider[i], canvas, fields);
            // Button returns the GameObject, which Localization keeps as levelsText.
            loc.levelsText = Build.Button("Levels", main, data.LoadLevels);

            // The first-start tour: tapped to go on
            var helperObj = Build.Inactive("Helper", layout);
            helperObj.AddComponent<BoxCollider>();
            var helper = helperObj.AddComponent<Helper>();
            helper.dwarf = Build.Inactive("Dwarf", helperObj.transform);
            helper.message = Build.Inactive("Message", helperObj.transform);
            helper.text = Build.Inactive("Text", helperObj.transform);
            helper.helperText = helper.text.AddComponent<Text>();
            helper.arrow_coins = Arrow("Arrow Coins", helperObj.transform);
            helper.arrow_gems = Arrow("Arrow Gems", helperObj.transform);
            helper.arrow_experience = Arrow("Arrow Experience", helperObj.transform);
            helper.arrow_spells = Arrow("Arrow Spells", helperObj.transform);
            (helper.localization, helper.playerFields, player.helper) = (loc.gameObject, fields, helperObj);

            // Settings: a switch per setting; the language switch also retranslates the layout
            var (settingsButton, settings) = Popup("Settings", main);
            loc.settingsText = settingsButton;
            // Each switch is a button whose click reaches its own SwitchOnOff, assigned before any
            // click can happen. The Settings component gets the lowercased name, for example
            // "music".
            var switches = new[] { "Music", "Sound", "Notifications", "Language" }.Select(name =>
            {
                SwitchOnOff sw = null;
                var go = Build.Button(name + " Switch", settings, () => sw.ButtonClick());
                go.AddComponent<Settings>().button = name.ToLower();
                sw = go.AddComponent<SwitchOnOff>();
                sw.stateText = Build.Label("State", go.transform, "ON").GetComponent<Text>();
                sw.localization = loc.gameObject;
                return go;
            }).ToArray();
            // This listener is added after the one Build.Button registered, so the language
            // switch's own click runs first and then Localization.ChangeLanguage.
            switches[3].GetComponent<Button>().onClick.AddListener(loc.ChangeLanguage);
            (loc.settingsONObj1, loc.settingsONObj2, loc.settingsONObj3) = (switches[0], switches[1], switches[2]);
            (loc.settingsON1, loc.settingsON2, loc.settingsON3) = (State(switches[0]), State(switches[1]), State(switches[2]));

            // The spell shop: each spell disabled, to buy (for coins or gems), enabled (levels up) or at max
            var (spellsButton, shop) = Popup("Spells", main);
            loc.spellsText = spellsButton;
            // SpellsMenu sits on the panel's object and gets ten sprites named "spell level0"
            // through "spell level9".
            var spellsMenu = shop.gameObject.AddComponent<SpellsMenu>();
            (spellsMenu.mainCanvas, spellsMenu.levels) = (canvas, Build.Sprites("spell level", 10));
            for (int n = 1; n <= 10; n++)
            {
                var spell = Build.Obj("Spell " + n, shop);
                // active.level is 9n - 6: 3 for spell 1, 30 for spell 4 and 84 for spell 10.
                var active = spell.AddComponent<SpellsActive>();
                (active.spellNumber, active.level) = (n, 9 * n - 6);
                active.disabledItem = Build.Obj("Disabled", spell.transform);
                active.buyItem = Build.Inactive("Buy", spell.transform);
                active.enabledItem = Build.Inactive("Enabled", spell.transform);
                active.maxItem = Build.Inactive("Max", spell.transform);
                // Each spell gets two open buttons. One carries a coin price of 1200n and the
                // other a gem price of 10n, so spell 3 opens for 3600 coins or 30 gems.
                foreach (var coins in new[] { true, false })
                {
                    OpenSpell open = null;
                    open = Build.Button(coins ? "Open Coins" : "Open Gems", active.buyItem.transform, () => open.SpellOpen()).AddComponent<OpenSpell>();
                    (open.spellNumber, open.spellBlock) = (n, spell);
                    if (coins) open.openPriceCoins = 1200 * n; else open.openPriceGems = 10 * n;
                }
                BuySpell buy = null;
                buy = Build.Button("Upgrade", active.enabledItem.transform, () => buy.SpellBuy()).AddComponent<BuySpell>();
                (buy.spellNumber, buy.spellItem, buy.mainCanvas, buy.playerPrefs, buy.spellsShop) = (n, spell, canvas, fields, shop.gameObject);
                // The price label and the level object are shared between BuySpell and
                // SpellsMenu's arrays at index n-1.
                buy.spellPriceObj = spellsMenu.spellsPrice[n - 1] = Build.Label("Price", active.enabledItem.transform);
                buy.spellLevelObj = spellsMenu.spellsLevels[n - 1] = Build.Obj("Level", active.enabledItem.transform);
                buy.spellLevelObj.AddComponent<Image>();
                var toggle = Build.Obj("Choose", spell.transform).AddComponent<Toggle>();
                // The choose toggle starts non-interactable, so Tap leaves it unchanged until
                // something enables it.
                toggle.interactable = false;
                var choose = toggle.gameObject.AddComponent<SpellsChoose>();
                choose.spellNumber = n;
                // The listener ignores the new value and passes the toggle itself.
                toggle.onValueChanged.AddListener(on => choose.ToggleValueChanged(toggle));
                buy.spellToggleObj = toggle.gameObject;
                loc.spellsItem[n - 1] = spell;
            }

            // Unit upgrades: the cost text is tapped; the unit's picture follows its level
            var units = Build.Obj("Units", main).transform;
            for (int n = 1; n <= 10; n++)
            {
                var image = Build.Obj("Unit " + n, units);
                image.AddComponent<SpriteRenderer>();
                var types = image.AddComponent<UnitType>();
                // Every Sprite[] field of UnitType gets ten sprites named after the field, from
                // the field name plus 0 to the field name plus 9.
                foreach (var f in typeof(UnitType).GetFields().Where(f => f.FieldType == typeof(Sprite[])))
                    f.SetValue(types, Build.Sprites(f.Name, 10));
                var upgrade = Build.Label("Upgrade Unit" + n, units);
                // The upgrade label has no Button, so Tap reaches it as a world object through its
                // BoxCollider.
                upgrade.AddComponent<BoxCollider>();
                upgrade.AddComponent<GameValues>();
                upgrade.AddComponent<ButtonsUpgrade>().unitImage = image;
            }

            // The gem store: prices asked from the store as it opens, one button per pack
            var (storeButton, storePanel) = Popup("Store", main, pm.UpdatePrices);
            loc.storeText = storeButton;
            // Select's index k is the product's position, so the "gems_60" button buys consumable
            // 2. Each price label sits under its own button.
            var prices = pm.C_PRODUCTS.Select((id, k) => Build.Label("Price", Build.Button(id, storePanel, () => pm.BuyConsumable(k)).transform)).ToArray();
            var gemsPrice = layout.gameObject.AddComponent<GemsPrice>();
            (gemsPrice.gems10, gemsPrice.gems22, gemsPrice.gems60, gemsPrice.gems130) = (prices[0], prices[1], prices[2], prices[3]);

            // Texts only fills null fields, so the fields set above, such as levelsText and
            // settingsText, keep their objects.
            Texts(loc, name => !GameTexts.Any(name.StartsWith));
        }
    }

    public static void Levels()
    {
        var camObj = Build.Obj("Camera");
        // The level camera is a perspective camera tilted 60° down. PinchZoom gets this camera,
        // the canvas and a zoom speed of 0.1.
        camObj.transform.rotation = Quaternion.Euler(60, 0, 0);
        var cam = camObj.AddComponent<Camera>();
        cam.orthographic = false;
        Music();
        var canvas = Build.Obj("Main Canvas");
        var data = canvas.AddComponent<GameData>();
        var zoom = camObj.AddComponent<PinchZoom>();
        (zoom.mainCamera, zoom.mainCanvas, zoom.perspectiveZoomSpeed) = (cam, canvas, 0.1f);
        for (int i = 0; i < Aspects.Length; i++)
        {
            var (_, player, loc, main) = Layout(data, i);
            // Only the first layout's player bar goes to PinchZoom.
            if (i == 0) zoom.playerMenus = player.gameObject;
            StartLevel start = null;
            start = Build.Button("START", main, () => start.StartGameLevel()).AddComponent<StartLevel>();
            (start.loadingSlider, start.mainCanvas) = (data.loadingSlider[i].gameObject, canvas);
            loc.mainMenuText = Build.Button("Main Menu", main, data.LoadMainMenu);
            // Only the coin and gem shop texts get labels in this scene's layouts.
            Texts(loc, name => name.StartsWith("coinsShop") || name.StartsWith("gemsShop"));
        }

        var control = Build.Obj("Levels Control");
        Build.Audio(control, "level selected");
        var levels = control.AddComponent<LevelsControl>();
        (levels.cam, levels.mainCanvas) = (cam, canvas);
        levels.pointer = Build.Obj("Pointer", control.transform);
        levels.allotment = Build.Obj("Allotment", control.transform);
        for (int k = 0; k < 7; k++) levels.cloudsGroup[k] = Build.Obj("Clouds " + (k + 1), control.transform);
        Material active = new Material("active"), dark = new Material("dark"), gold = new Material("gold"), grey = new Material("star");
        // 91 cubes on a grid 13 wide, 7 apart in x and 6 apart in z. Level n sits at column
        // (n-1)%13 and row (n-1)/13. Level 1 is at (-60, 0, -20), level 14 at (-60, 0, -14) and
        // level 91 at (24, 0, 16).
        for (int n = 1; n <= 91; n++)
        {
            var cube = Build.Thing("Level Cube " + n, control.transform, new Vector3(-60 + (n - 1) % 13 * 7, 0, -20 + (n - 1) / 13 * 6));
            // The dark material replaces the one Thing made. The four material objects are shared
            // by all the cubes.
            cube.GetComponent<Renderer>().sharedMaterial = dark;
            var level = cube.AddComponent<Level>();
            (level.level, level.activeShader, level.DarkMaterial, level.GoldMaterial) = (n, active, dark, gold);
            (level.pointer, level.allotment) = (levels.pointer, levels.allotment);
            var stars = new GameObject[3];
            for (int s = 0; s < 3; s++)
            {
                // The stars sit 0.3 apart above the cube, at x -0.3, 0 and 0.3, and share one
                // material named "star".
                stars[s] = Build.Obj("Star " + (s + 1), cube.transform, new Vector3(s * 0.3f - 0.3f, 0.5f, 0));
                stars[s].AddComponent<Renderer>().sharedMaterial = grey;
            }
            (level.starOne, level.starTwo, level.starThree) = (stars[0], stars[1], stars[2]);
            levels.levels[n - 1] = cube;
        }
        var buttons = Build.Obj("Level Buttons");
        // Fifty further tappable objects with LevelsButtons, in a row at z -30 with x from 1 to
        // 50.
        for (int n = 1; n <= 50; n++)
            Build.Thing("Level " + n, buttons.transform, new Vector3(n, 0, -30)).AddComponent<LevelsButtons>();
    }

    static void Music()
    {
        // Both menu scenes get a "music" AudioSource with AudioScript, while the game scene uses
        // "battle music".
        var music = Build.Obj("Music");
        Build.Audio(music, "music");
        music.AddComponent<AudioScript>();
    }

    // A layout of the canvas for one screen aspect, built inactive (GameData activates the screen's one):
    // the top bar "Menus/Player Fields", the layout's Localization, its main window and loading window.
    static (Transform, PlayerMenus, Localization, Transform) Layout(GameData data, int i)
    {
        // The layout is named "menu" plus the aspect, for example "menu9x16" at index 0.
        var layout = Build.Inactive("menu" + Aspects[i], data.transform);
        var fields = Build.Obj("Player Fields", Build.Obj("Menus", layout.transform).transform);
        var player = fields.AddComponent<PlayerMenus>();
        player.coinsText = Build.Label("Coins", fields.transform).GetComponent<Text>();
        player.gemsText = Build.Label("Gems", fields.transform).GetComponent<Text>();
        player.experienceText = Build.Label("Experience", fields.transform).GetComponent<Text>();
        player.levelField = Build.Label("Level", fields.transform);
        player.noCoins = Build.Inactive("No Coins", fields.transform);
        player.noCoins.AddComponent<Text>();
        player.noCoins.AddComponent<PopupMessages>().timerValue = 2f;
        var loc = Build.Obj("Localization", layout.transform).AddComponent<Localization>();
        player.localization = loc.gameObject;
        loc.levelField = Build.Label("Level Caption", fields.transform, "LEVEL");
        loc.experienceField = Build.Label("Experience Caption", fields.transform, "EXP.:");
        var main = Build.Obj("Main Window", layout.transform);
        var load = Build.Inactive("Load Window", layout.transform);
        (data.menuTypes[i], data.MainWindow[i], data.LoadWindow[i], data.localization[i]) = (layout, main, load, loc.gameObject);
        // The loading slider and text for index i live in that layout's own load window.
        data.loadingSlider[i] = Build.Obj("Loading Slider", load.transform).AddComponent<Slider>();
        data.loadingText[i] = Build.Label("Loading Text", load.transform).GetComponent<Text>();
        return (layout.transform, player, loc, main.transform);
    }

    // The layout's other translated texts, chosen by field name: plain Text objects under its Localization.
    static void Texts(Localization loc, Func<string, bool> which)
    {
        // Only GameObject fields that are still null and accepted by which get a label named after
        // the field, placed under the Localization's own object.
        foreach (var f in typeof(Localization).GetFields())
            if (f.FieldType == typeof(GameObject) && f.GetValue(loc) == null && which(f.Name))
                f.SetValue(loc, Build.Label(f.Name, loc.transform));
    }

    // A popup window, closed at start, and the button that opens it: its panel grows in (PopupMenuControl).
    static (GameObject, Transform) Popup(string name, Transform parent, Action opened = null)
    {
        var popup = Build.Inactive(name + " Window", parent);
        var panel = Build.Obj("Panel", popup.transform);
        panel.transform.localScale = Vector3.zero;
        var control = popup.AddComponent<PopupMenuControl>();
        (control.popupPanel, control._isCloseOn) = (panel, true);
        control.buttonClose = Build.Button("Close", popup.transform, () => popup.SetActive(false));
        // The returned open button shows the window and then calls opened, if one was given.
        return (Build.Button(name, parent, () => { popup.SetActive(true); opened?.Invoke(); }), panel.transform);
    }

    // An arrow of the tour, bobbing up and down by its HelperArrow values.
    static GameObject Arrow(string name, Transform parent)
    {
        var arrow = Build.Inactive(name, parent);
        // Every arrow gets the same values: stepUp and pointerSet true, topValue 0.05, and moves
        // of 0.002 and -0.002.
        var h = arrow.AddComponent<HelperArrow>();
        (h.stepUp, h.pointerSet, h.topValue, h.moveY1, h.moveY2) = (true, true, 0.05f, 0.002f, -0.002f);
        return arrow;
    }

    /// <summary>
    /// Returns the switch's state label object, which Localization keeps as settingsON1 to
    /// settingsON3.
    /// </summary>
    static GameObject State(GameObject settingSwitch) => settingSwitch.GetComponent<SwitchOnOff>().stateText.gameObject;
}
