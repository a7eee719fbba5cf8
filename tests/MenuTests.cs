using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The main menu, played from the start.
public class MenuTests
{
    /// <summary>
    /// These paths go through menu9x16, the layout shown at the default 1080x1920 screen.
    /// </summary>
    const string M = "Main Canvas/menu9x16/", W = M + "Main Window/", F = M + "Menus/Player Fields/";
    const string S = W + "Settings Window/Panel/", Sp = W + "Spells Window/Panel/Spell ", St = W + "Store Window/Panel/";

    static string Scene => SceneManager.GetActiveScene().name;

    // The layout made for the screen's aspect is shown, and Play loads the game scene made for it
    [Theory]
    [InlineData(1080, 1920, "9x16")]
    [InlineData(1080, 2160, "1x2")]
    [InlineData(1080, 2280, "9x19")]
    [InlineData(1080, 2220, "9x18.5")]
    [InlineData(1080, 2340, "9x19.5")]
    [InlineData(1200, 1920, "10x16")]
    [InlineData(1080, 2400, "9x16")]                    // an aspect of no range: the 9x16 layout
    public void MenuLayoutByAspect(int width, int height, string aspect)
    {
        Play.Start("helper=1", width, height);
        Play.Do("wait 1");
        foreach (var a in new[] { "9x16", "1x2", "9x19", "9x18.5", "9x19.5", "10x16" })
            Assert.Equal(a == aspect, Play.Active("Main Canvas/menu" + a));
        // The orthographic size is the same for every aspect.
        Assert.Equal(11.64f, Camera.main.orthographicSize);
        Play.Do("tap Main Canvas/menu" + aspect + "/Main Window/Play", "wait 0.05");
        Assert.Equal("game" + aspect, Scene);
    }

    // A new player's Play starts the tour; 18 taps on the helper, 500 coins at the 7th, then it is saved
    [Fact]
    public void FirstStartTour()
    {
        Play.Start();
        Play.Do("wait 1", "tap " + W + "Play");
        Assert.Equal("My king, welcome to the game!", Play.Text(M + "Helper/Text"));
        for (int i = 1; i <= 18; i++)
        {
            Play.Do("tap " + M + "Helper");
            // Coins stay 0 through the 6th tap and read 500 from the 7th on. The coins arrow shows
            // only on the 9th tap.
            Assert.Equal(i < 7 ? 0 : 500, Play.Pref("coins"));
            Assert.Equal(i == 9, Play.Active(M + "Helper/Arrow Coins"));
        }
        Assert.False(Play.Active(M + "Helper"));
        // The tour ends still in "main menu"; the Play tap that began it loads no scene.
        Assert.Equal((1, "500", "main menu"), (Play.Pref("helper"), Play.Text(F + "Coins"), Scene));
    }

    // Levels loads "levels", whose START loads the game; the game's EXIT goes back to the menu,
    // whose Play shows the loading window, its slider and percent moving, then loads the game
    [Fact]
    public void SceneLoadingWithProgress()
    {
        Play.Start("helper=1");
        Play.Do("wait 1", "tap " + W + "Levels", "wait 1");
        Assert.True(Play.Active("Levels Control"));
        // START in the levels scene loads "game", not one of the per-aspect "game" scenes.
        Play.Do("tap " + W + "START");
        Assert.True(Play.Active(M + "Load Window/Loading Slider"));
        Play.Do("wait 1");
        Assert.Equal("game", Scene);
        // Each 0.02 s wait is one third of the load: 33%, then 67%, and the third wait finishes
        // it.
        Play.Do("tap Pause", "tap Pause Menu/EXIT", "wait 1", "tap " + W + "Play", "wait 0.02");
        Assert.False(Play.Active(M + "Main Window"));
        Assert.Equal("33%", Play.Text(M + "Load Window/Loading Text"));
        Play.Do("wait 0.02");
        Assert.Equal("67%", Play.Text(M + "Load Window/Loading Text"));
        // 2/3 is the slider value behind the "67%" text.
        Assert.Equal(2 / 3f, Play.Get<Slider>(M + "Load Window/Loading Slider").value, 3);
        Play.Do("wait 0.02");
        Assert.Equal("game9x16", Scene);
    }

    // Switches save their setting (one never saved on starts OFF); music stops and starts;
    // language turns the texts Russian, and they stay so in the next scene
    [Fact]
    public void SettingsSwitches()
    {
        Play.Start("helper=1 music=1 sound=1");
        Play.Do("wait 1", "tap " + W + "Settings", "wait 1");
        var music = Play.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        // A key never saved reads 0, which shows as OFF.
        Assert.Equal((0, "OFF"), (Play.Pref("notifications"), Play.Text(S + "Notifications Switch/State")));
        Play.Do("tap " + S + "Music Switch", "tap " + S + "Sound Switch");
        Assert.False(music.isPlaying);
        Assert.Equal((0, 0, "OFF"), (Play.Pref("music"), Play.Pref("sound"), Play.Text(S + "Music Switch/State")));
        Play.Do("tap " + S + "Music Switch", "tap " + S + "Language Switch");
        Assert.True(music.isPlaying);
        Assert.Equal((1, 1), (Play.Pref("music"), Play.Pref("language")));
        // Sound was tapped off earlier, so it shows ВЫКЛ. while music, tapped on again, shows ВКЛ.
        Assert.Equal(("ВКЛ.", "ВЫКЛ.", "МАГАЗИН"), (Play.Text(S + "Music Switch/State"), Play.Text(S + "Sound Switch/State"), Play.Text(W + "Store")));
        Play.Do("tap " + W + "Levels", "wait 1");
        Assert.Equal("УРОВЕНЬ", Play.Text(F + "Level Caption"));
    }

    // The language switch starts from the saved language, so one tap on it from Russian gives English
    [Fact]
    public void TheLanguageSwitchStartsFromTheSavedLanguage()
    {
        Play.Start("helper=1 language=1");
        Play.Do("wait 1", "tap " + W + "Settings", "wait 1");
        // At language=1 the switch reads ВЫКЛ.; one tap sets language to 0 and shows ON.
        Assert.Equal("ВЫКЛ.", Play.Text(S + "Language Switch/State"));
        Play.Do("tap " + S + "Language Switch");
        Assert.Equal((0, "ON", "STORE"), (Play.Pref("language"), Play.Text(S + "Language Switch/State"), Play.Text(W + "Store")));
    }

    // Spells open for coins or gems once the level allows, NO COINS / NO GEMS when short; levels up to MAX
    [Fact]
    public void SpellShop()
    {
        // Opening spell 1 costs 1200 coins (64200 to 63000) and spell 2 costs 20 gems. The nine
        // upgrades from level 1 to 10 then spend the remaining 63000 exactly.
        Play.Start("helper=1 currentLevel=30 coins=64200 gems=20");
        Play.Do("wait 1", "tap " + W + "Spells", "wait 1");
        Assert.True(Play.Active(Sp + "3/Buy"));
        Assert.True(Play.Active(Sp + "4/Disabled"));
        Play.Do("tap " + Sp + "1/Buy/Open Coins", "tap " + Sp + "2/Buy/Open Gems");
        Assert.Equal((63000, 0), (Play.Pref("coins"), Play.Pref("gems")));
        Assert.True(Play.Active(Sp + "2/Enabled"));
        Play.Do("tap " + Sp + "1/Enabled/Upgrade");
        Assert.Equal((2, "4000"), (Play.Pref("spell_1_level"), Play.Text(Sp + "1/Enabled/Price")));
        for (int i = 0; i < 8; i++) Play.Do("tap " + Sp + "1/Enabled/Upgrade");
        Assert.Equal((10, 0), (Play.Pref("spell_1_level"), Play.Pref("coins")));
        Assert.True(Play.Active(Sp + "1/Max"));
        Play.Do("tap " + Sp + "3/Buy/Open Coins");
        // The NO COINS and NO GEMS messages share the "No Coins" text.
        Assert.Equal("NO COINS", Play.Text(F + "No Coins"));
        Play.Do("tap " + Sp + "3/Buy/Open Gems");
        Assert.Equal("NO GEMS", Play.Text(F + "No Coins"));
        Assert.False(Play.Active(Sp + "3/Enabled"));
    }

    // Owned spells can be chosen, three at most: a fourth is refused with the message
    [Fact]
    public void ChooseThreeSpells()
    {
        // Spells 1 to 4 are owned and spell 5 is not, so only spell 5's toggle is not
        // interactable.
        Play.Start("helper=1 spell_1_level=1 spell_2_level=1 spell_3_level=1 spell_4_level=1");
        Play.Do("wait 1", "tap " + W + "Spells", "wait 1");
        Assert.False(Play.Get<Toggle>(Sp + "5/Choose").interactable);
        for (int n = 1; n <= 4; n++) Play.Do("tap " + Sp + n + "/Choose");
        Assert.Equal((1, 2, 3), (Play.Pref("spell_1"), Play.Pref("spell_2"), Play.Pref("spell_3")));
        Assert.False(Play.Get<Toggle>(Sp + "4/Choose").isOn);
        Assert.Equal("THREE SPELLS ARE ALREADY SELECTED", Play.Text(F + "No Coins"));
        // Unchoosing spell 2 frees the spell_2 slot, and spell 4 takes it.
        Play.Do("tap " + Sp + "2/Choose", "tap " + Sp + "4/Choose");
        Assert.Equal(4, Play.Pref("spell_2"));
    }

    // An upgrade raises its unit's level, to 10 at most, showing the cost and the unit's look
    [Fact]
    public void UnitUpgrades()
    {
        Play.Start("helper=1 unit1=3");
        Play.Do("wait 1", "tap " + W + "Units/Upgrade Unit2");
        Assert.Equal(3, Play.Pref("unit1"));                // a saved level is kept
        Assert.Equal((1, "400"), (Play.Pref("unit2"), Play.Text(W + "Units/Upgrade Unit2")));
        // Ten taps from level 3 stop at 10. Level 10 shows sprite index 9.
        for (int i = 0; i < 10; i++) Play.Do("tap " + W + "Units/Upgrade Unit1");
        Assert.Equal((10, "10000"), (Play.Pref("unit1"), Play.Text(W + "Units/Upgrade Unit1")));
        Assert.Equal("unit1Types9", Play.Get<SpriteRenderer>(W + "Units/Unit 1").sprite.name);
    }

    // The store shows the app store's prices; a purchase is declined unless approved, then adds the gems
    [Fact]
    public void GemStore()
    {
        Play.Start("helper=1 gems=5");
        Play.Do("wait 1", "tap " + W + "Store", "wait 1");
        Assert.Equal(("USD 1,99", "USD 19,99"), (Play.Text(St + "gems_10/Price"), Play.Text(St + "gems_130/Price")));
        // An unapproved purchase leaves gems at 5; once approved, gems_60 gives 5 + 60 = 65.
        Play.Do("tap " + St + "gems_60");
        Assert.Equal(5, Play.Pref("gems"));
        StoreStandIn.Approve("gems_60");
        Play.Do("tap " + St + "gems_60");
        Assert.Equal((65, "65"), (Play.Pref("gems"), Play.Text(F + "Gems")));
    }
}
