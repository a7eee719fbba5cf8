/*
 * Plays the battle scene from start to finish through Play. Play starts the game with saved
 * preferences given as key=value text, runs tap, drag and wait commands, and then reads back which
 * objects are active, their texts and the preferences. Every test enters through the main menu's
 * Play button in Battle. KillAsTheyCome taps enemies in the order Levels.LevelEnemies gives, so
 * changing that formula changes the clone names the tests wait for. The expected numbers come from
 * the formulas in Levels: level 1 has five enemies, all type 0, and level 91 starts with type 38.
 * In one test EngineHost drives frames by hand to check a drag that is still in progress.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The battle (scene "game"), played from the start through the example's commands.
public class GameTests
{
    /// <summary>
    /// The trailing space lets Battle append the helper keys and the extra prefs as separate pairs.
    /// Tests rely on a later key overriding an earlier one with the same name, as level=91
    /// overrides level=1.
    /// </summary>
    const string Fresh = "helper=1 level=1 currentLevel=1 touches=100 ";
    /// <summary>
    /// Level 1's first enemy: LevelEnemies(1) has top = (1 - 1) * 38 / 90 = 0, so all five entries
    /// are type 0, and the early tests tap this clone name.
    /// </summary>
    const string Enemy0 = "Enemies/Environment/Enemy 0(Clone)";

    // Into battle by the menu's Play, after the tour (helper_game), the monster and coins hints already seen unless asked.
    static void Battle(string prefs = "", string helpers = "helper_game=1 helper_monster=1 helper_coins=1 ")
    {
        Play.Start(Fresh + helpers + prefs);
        Play.Do("wait 0.02", "tap Main Canvas/menu9x16/Main Window/Play", "wait 0.05");
    }

    // Taps the level's enemies from..to-1 as each comes (with playerLevel=100 one tap kills the first types).
    static void KillAsTheyCome(int from, int to)
    {
        // Gets the enemy order for the saved level. For level 6 the length is 5 + 6 / 2 = 8 and
        // top is 5 * 38 / 90 = 2, giving types 2, 1, 0, 0, 0, 2, 1, 0.
        var types = Play.Get<Levels>("Game Rules").LevelEnemies(Play.Pref("level"));
        for (int i = from; i < to; i++)
        {
            var path = "Enemies/Environment/Enemy " + types[i] + "(Clone)";
            // Polls in 0.1-second steps, at most 200 of them (20 seconds), until a clone of that
            // type exists. The tap is sent after the loop whether or not one was found.
            for (int w = 0; w < 200 && GameObject.Find(path) == null; w++) Play.Do("wait 0.1");
            Play.Do("tap " + path);
        }
    }

    /// <summary>
    /// The tests read 0 here before a button's scale-in and 1 once it has fully appeared.
    /// </summary>
    static float Scale(string path) => Play.Obj(path).transform.localScale.x;

    [Fact]
    public void FirstBattleTourThenReadyGoAndWaveTimer()
    {
        // Only the monster hint is marked as seen, so the tour (helper_game) runs. Seven taps
        // leave it up and the eighth closes it, and only then is helper_game saved.
        Battle("", "helper_monster=1 ");
        Play.Do("wait 0.5");
        Assert.True(Play.Active("Helper"));
        Assert.Equal("This is a battlefield.", Play.Text("Helper/Helper Text"));
        for (int i = 0; i < 7; i++) Play.Do("tap Helper");
        Assert.True(Play.Active("Helper"));
        Assert.False(PlayerPrefs.HasKey("helper_game"));
        Play.Do("tap Helper");
        Assert.False(Play.Active("Helper"));
        Assert.Equal(1, Play.Pref("helper_game"));
        Assert.Equal(100, Play.Pref("touches"));           // taps on the helper spend no clicks
        Assert.True(Play.Active("Ready"));
        Play.Do("wait 1.5");
        Assert.True(Play.Active("Go"));
        Assert.False(Play.Active("Wave Timer Block"));
        Play.Do("wait 1.75");
        // LevelWaves(1) has one row, {15, 5 + 1 / 10} = {15, 5}. The countdown is expected to read
        // 15 s here and 10 s five seconds later.
        Assert.Equal("15 s", Play.Text("Wave Seconds"));
        Play.Do("wait 5");
        Assert.Equal("10 s", Play.Text("Wave Seconds"));
        Assert.False(Play.Active("NEW WAVE"));
        Play.Do("wait 10");
        Assert.False(Play.Active("Wave Timer Block"));
        Assert.True(Play.Active("NEW WAVE"));
        Assert.Equal("NEW WAVE", Play.Text("NEW WAVE"));
        // Six seconds is more than level 1's wave length of 5 from LevelWaves, and NEW WAVE is
        // expected to be gone by then.
        Play.Do("wait 6");
        Assert.False(Play.Active("NEW WAVE"));
    }

    [Fact]
    public void EnemiesMarchByLevelDataTakeLifesAndLose()
    {
        // The monster hint is left unseen so that it interrupts the march.
        Battle("", "helper_game=1 helper_coins=1 ");
        Play.Do("wait 4");
        var enemy = Play.Obj(Enemy0).transform;
        Assert.Equal(5.3f - 0.5f * 1f, enemy.position.z, 1);
        // EnemyRate(1) = max(1, 4 - 1 * 0.035) = 3.965 seconds between enemies, so 3.5 more
        // seconds after the 4-second check reaches the second spawn.
        Play.Do("wait 3.5");                                // the second enemy: the monster hint stops the battle
        Assert.True(Play.Active("Helper/Arrow Monster"));
        Assert.Equal("Click on the monster to kill him!", Play.Text("Helper/Helper Text"));
        float z = enemy.position.z;
        Play.Do("wait 2");
        // While the hint is up, the first enemy stays at the same depth. After the tap it is
        // expected to walk about 1 unit in 2 seconds.
        Assert.Equal(z, enemy.position.z);
        Play.Do("tap Helper");
        Assert.Equal(1, Play.Pref("helper_monster"));
        Play.Do("wait 2");
        Assert.Equal(z - 1f, enemy.position.z, 1);
        // Nothing is tapped, so the enemies take the lives: 2 are left after these 20 seconds and
        // none after 10 more. At that point lifes=0 is saved and the lose popup opens.
        Play.Do("wait 20");
        Assert.Equal("2", Play.Text("Lifes"));
        Assert.Equal(Play.Get<Levels>("Game Rules").LevelEnemies(1).Length, Play.Get<Enemies>("Enemies").enemyCount);
        Assert.False(Play.Active("Lose Popup"));
        Play.Do("wait 10");
        Assert.Equal("0", Play.Text("Lifes"));
        Assert.Equal(0, Play.Pref("lifes"));
        Assert.True(Play.Active("Lose Popup"));
        Assert.Equal("YOU LOST!", Play.Text("Lose Popup/Title"));
        Play.Do("wait 2", "tap Lose Popup/Restart", "wait 1");
        // Restart reloads the battle scene (game9x16 here) at the same level, with the lives back
        // at 3.
        Assert.Equal(("game9x16", 1, "3"), (SceneManager.GetActiveScene().name, Play.Pref("level"), Play.Text("Lifes")));
        Assert.False(Play.Active("Lose Popup"));
        // Level 91 has 5 + 91 / 2 = 50 enemies, spaced EnemyRate(91) = max(1, 4 - 3.185) = 1
        // second apart. touches=0 rules out taps, so after 60 seconds Restart is expected fully
        // scaled in.
        Battle("level=91 currentLevel=91 touches=0");      // the last level: no Next Level, yet Restart stays
        Play.Do("wait 60");
        Assert.Equal(1f, Scale("Lose Popup/Restart"));
    }

    [Fact]
    public void TappingEnemiesSpendsClicksThenTouchesHelperAndBuyTouches()
    {
        // Each hit spends one click and deals 10. The purchase here costs 60 - 10 = 50 coins, so a
        // second purchase with only 10 coins left gets No Coins.
        Battle("touches=2 coins=60");
        Play.Do("wait 4", "tap " + Enemy0);
        Assert.Equal("- 10", Play.Text("Damages/Popup Text(Clone)"));
        Assert.Equal(20, Play.Get<Enemy>(Enemy0).health);
        Assert.Equal("1", Play.Text("Touches"));
        Play.Do("tap " + Enemy0);
        Assert.Equal("0", Play.Text("Touches"));
        // Clicks have run out while the coins still cover a purchase, so the touches hint shows.
        // The next test covers the same moment with no coins.
        Assert.True(Play.Active("Helper/Arrow Touches"));
        Assert.Equal("Oh, your clicks are over, buy more!", Play.Text("Helper/Helper Text"));
        Play.Do("tap " + Enemy0);
        Assert.Equal(10, Play.Get<Enemy>(Enemy0).health);   // no clicks, no damage
        Play.Do("tap Buy Clicks");
        Assert.Equal("100", Play.Text("Touches"));
        Assert.Equal("10", Play.Text("Coins"));
        Assert.False(Play.Active("Helper"));
        Assert.Equal(1, Play.Pref("helper_touches"));
        Play.Do("tap Buy Clicks");
        Assert.True(Play.Active("No Coins"));
        Assert.Equal("NO COINS", Play.Text("No Coins"));
        Assert.Equal("100", Play.Text("Touches"));
        Play.Do("tap " + Enemy0);
        Assert.Equal("99", Play.Text("Touches"));
    }

    [Fact]
    public void NoTouchesHelperWithoutTheCoinsToBuyClicks()
    {
        // One click and no coins: after the last click is spent no hint appears, so nothing halts
        // the battle and the enemy keeps walking.
        Battle("touches=1 coins=0");
        Play.Do("wait 4", "tap " + Enemy0, "wait 1");
        Assert.Equal("0", Play.Text("Touches"));
        Assert.False(Play.Active("Helper"));
        float z = Play.Obj(Enemy0).transform.position.z;
        Play.Do("wait 1");
        Assert.True(Play.Obj(Enemy0).transform.position.z < z);   // the battle goes on
    }

    [Fact]
    public void KillsDropCoinsGiveExperienceAndCombos()
    {
        // playerLevel=100 lets one tap kill the early types. At level 6 the first enemy is type 2,
        // as traced in KillAsTheyCome.
        Battle("level=6 playerLevel=100");
        KillAsTheyCome(0, 1);                              // type 2: 60 health, 3 coins, 10 experience
        Assert.False(Play.Active("Enemies/Environment/Enemy 2(Clone)"));
        Assert.True(Play.Get<ParticleSystem>("Splash(Clone)").isPlaying);
        Assert.True(Play.Active("Coin(Clone)"));
        Assert.Equal("10", Play.Text("Experience"));
        Assert.Equal(10, Play.Pref("experience"));
        Play.Do("wait 1.1");
        // The killed enemy is switched off at once and is gone about 1.1 seconds later. killLevel
        // has counted it by then.
        Assert.Null(Play.Obj("Enemies/Environment/Enemy 2(Clone)"));
        Assert.Equal(1, Play.Get<GameRules>("Game Rules").killLevel);
        KillAsTheyCome(1, 6);
        // Kills 1 to 6 make one chain that shows the combo 6 sprite, and the seventh kill brings
        // Good.
        Assert.True(Play.Active("Combo/Combo One"));
        Assert.Equal("combo 6", Play.Get<SpriteRenderer>("Combo/Combo One").sprite.name);
        Assert.False(Play.Active("Good"));
        KillAsTheyCome(6, 7);
        Assert.True(Play.Active("Good"));
        // Experience follows the types killed, 2, 1, 0, 0, 0, 2, 1: 10 + 20 + 20 * 3 + 10 + 20 =
        // 120.
        Assert.Equal(10 + 20 + 20 * 3 + 10 + 20, Play.Pref("experience"));
        Play.Do("wait 5");
        Assert.False(Play.Active("Combo"));                // no kill for 4.9 seconds ends the combo
    }

    [Fact]
    public void CollectingCoinsAndGems()
    {
        // Only the coins hint is left unseen, so the first drop brings it up.
        Battle("playerLevel=100 coins=0 gems=0", "helper_game=1 helper_monster=1 ");
        Play.Do("wait 4");
        // The roll comes from System.Random, which InitState reseeds with 146, so the gem depends
        // on that generator's sequence.
        UnityEngine.Random.InitState(146);                 // the next drop roll gives a gem
        Play.Do("tap " + Enemy0);
        Assert.True(Play.Active("Gem(Clone)"));
        Assert.True(Play.Active("Helper/Arrow Coin"));     // the coins hint
        Assert.Equal("Collect coins to buy clicks and spells.", Play.Text("Helper/Helper Text"));
        Play.Do("tap Coin(Clone)");
        Assert.Equal("0", Play.Text("Coins"));             // not while the hint is up
        Play.Do("tap Helper", "wait 1");
        Assert.Equal(1, Play.Pref("helper_coins"));
        // After the hint, both drops are tapped. Coins go from 0 to 10 with a + 10 popup and gems
        // from 0 to 1. The only click spent was the kill tap, 100 to 99.
        Play.Do("tap Coin(Clone)", "tap Gem(Clone)");
        Assert.Equal("10", Play.Text("Coins"));
        Assert.Equal("1", Play.Text("Gems"));
        Assert.Equal(1, Play.Pref("gems"));
        Assert.Equal("+ 10", Play.Text("Damages/Popup Text(Clone)"));
        Assert.Equal("99", Play.Text("Touches"));          // collecting spends no clicks
        Play.Do("wait 1.5");
        Assert.Null(Play.Obj("Coin(Clone)"));              // flown to the counter
        Assert.Null(Play.Obj("Gem(Clone)"));
        Assert.True(Scale("Coins Icon") > 1f);             // its pulse
    }

    [Fact]
    public void UnitsDraggedOntoTheGridPaidAndBolts()
    {
        // At level 91 the first enemy is type 38 (top = 90 * 38 / 90). Its 600 health is the base
        // the bolt check below measures from.
        Battle("level=91 currentLevel=91 coins=230");
        Play.Do("wait 3.1");
        var enemy = Play.Get<Enemy>("Enemies/Environment/Enemy 38(Clone)");
        // Column centres start at -2.1 and are 1.2 apart, so column 2 gives x = 0.3. Cell formats
        // the number with the invariant culture, so the drag command always gets a '.' decimal
        // point.
        float x = -2.1f + 1.2f * enemy.enemyColumn;
        string Cell(float z) => " " + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0 " + z;
        Play.Do("drag Right Top Panel/Unit 3" + Cell(-4.5f));
        Assert.Equal("130", Play.Text("Coins"));           // unitsCost[3], not the balance added
        Assert.Equal(new Vector3(x, 0, -4.5f), Play.Obj("Right Top Panel/Unit 3").transform.position);
        Assert.True(Play.Active("Right Top Panel/Unit 3(Clone)"));
        // Dropping on the cell Unit 3 already holds costs nothing and sends Unit 0 back to its
        // panel slot, panelGrid[0].
        Play.Do("drag Right Top Panel/Unit 0" + Cell(-4.5f));  // a taken cell
        Assert.Equal("130", Play.Text("Coins"));
        Assert.Equal(Play.Get<UnitsPanel>("Right Top Panel").panelGrid[0], Play.Obj("Right Top Panel/Unit 0").transform.position);
        var unit0 = Play.Obj("Right Top Panel/Unit 0");     // held over a free cell: the preview stands on it
        // These two hand-driven frames press Unit 0 and move the pointer over the free cell at z
        // -1.5 without releasing. That lets the test check the Grey Block preview on that cell
        // before the real drag drops the unit there.
        EngineHost.OnInput = () => { Input.mousePosition = Camera.main.WorldToScreenPoint(unit0.transform.position); EngineHost.SendMouse(unit0, "OnMouseDown"); };
        EngineHost.Frame();
        EngineHost.OnInput = () => { Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, -1.5f)); EngineHost.SendMouse(unit0, "OnMouseDrag"); };
        EngineHost.Frame();
        Assert.Equal(new Vector3(x, 0, -1.5f), GameObject.Find("Grey Block(Clone)").transform.position);
        Play.Do("drag Right Top Panel/Unit 0" + Cell(-1.5f));
        Assert.Equal(new Vector3(x, 0, -1.5f), Play.Obj("Right Top Panel/Unit 0").transform.position);
        // Unit 0 costs 130 - 80 = 50 coins.
        Assert.Equal("80", Play.Text("Coins"));
        Play.Do("drag Right Top Panel/Unit 1" + Cell(-2.5f));  // 100 coins: refused
        Assert.Equal("80", Play.Text("Coins"));
        Assert.Equal(Play.Get<UnitsPanel>("Right Top Panel").panelGrid[1], Play.Obj("Right Top Panel/Unit 1").transform.position);
        Play.Do("wait 2");
        // Health below 600 and in steps of 20 shows the type 3 unit's bolts landed during these 2
        // seconds.
        Assert.True(enemy.health < 600 && enemy.health % 20 == 0);   // bolts of the type 3 unit
    }

    [Fact]
    public void EnemiesStopAtAUnitWearItDownAndTheMeleeUnitKills()
    {
        // Unit 2 goes to z -4.5 and the melee Unit 0 to z -1.5, both in the enemy's column, so the
        // enemy meets Unit 0 first.
        Battle("coins=120");
        Play.Do("wait 3.1");
        var enemy = Play.Get<Enemy>(Enemy0);
        string x = (-2.1f + 1.2f * enemy.enemyColumn).ToString(System.Globalization.CultureInfo.InvariantCulture);
        Play.Do("drag Right Top Panel/Unit 2 " + x + " 0 -4.5");   // a unit out of reach, first in the column
        Play.Do("drag Right Top Panel/Unit 0 " + x + " 0 -1.5");
        Play.Do("wait 12.5");
        // The enemy halts 0.6 in front of Unit 0, at -0.9. The unit wears down to 90 health, and
        // the unit alone takes the enemy from 30 to 10.
        Assert.Equal(-1.5f + 0.6f, enemy.transform.position.z, 1);
        Assert.Equal(10, enemy.health);                     // struck by the melee unit, no tap
        Assert.Equal(90, Play.Get<Unit>("Right Top Panel/Unit 0").health);
        Play.Do("wait 2");
        // The kill then brings the 20 experience a type-0 enemy gives.
        Assert.Equal(20, Play.Pref("experience"));
    }

    [Fact]
    public void SpellsInBattle()
    {
        // Spell 1 is owned at level 1. The Spell 2 slot stays hidden because no spell_2 key is
        // set.
        Battle("spell_1=1 spell_1_level=1 coins=100");
        Play.Do("wait 8");
        Assert.True(Play.Active("Spells Panel/Spell 1"));
        Assert.False(Play.Active("Spells Panel/Spell 2"));
        Assert.Equal("70", Play.Text("Spells Panel/Spell 1/Price"));
        Play.Do("tap Spells Panel/Spell 1", "wait 0.1");
        // The price of 70 takes 100 coins down to 30. The spell deals 150 to every enemy on the
        // field, driving the 30-health enemy to -120, and its timer shows 5 seconds.
        Assert.Equal("30", Play.Text("Coins"));
        Assert.Equal("- 70", Play.Text("Damages/Popup Text(Clone)"));
        Assert.True(Play.Active("Spell Effect 1"));
        Assert.Equal("5 s", Play.Text("Spell Seconds"));
        Assert.Equal(30 - 150, Play.Get<Enemy>(Enemy0).health);    // every enemy on the field
        Assert.False(Play.Active(Enemy0));
        Play.Do("wait 5");
        Assert.False(Play.Active("Spell Effect 1"));
        Assert.False(Play.Active("Spell Timer Block"));
        // 30 coins are short of 70, so No Coins shows and the balance stays the same.
        Play.Do("tap Spells Panel/Spell 1");
        Assert.True(Play.Active("No Coins"));
        Assert.Equal("30", Play.Text("Coins"));
    }

    [Fact]
    public void ASecondSpellWhileOneRunsHurtsToo()
    {
        // 130 coins = 70 for spell 1 plus 60 for spell 2, leaving 0. The type-38 enemy loses 150
        // and then 90 from its 600, and spell 2's effect replaces spell 1's.
        Battle("level=91 currentLevel=91 spell_1=1 spell_1_level=1 spell_2=2 spell_2_level=1 coins=130");
        Play.Do("wait 8", "tap Spells Panel/Spell 1", "wait 1", "tap Spells Panel/Spell 2");
        Assert.Equal("0", Play.Text("Coins"));
        Assert.Equal(600 - 150 - 90, Play.Get<Enemy>("Enemies/Environment/Enemy 38(Clone)").health);
        Assert.False(Play.Active("Spell Effect 1"));
        Assert.True(Play.Active("Spell Effect 2"));
    }

    [Fact]
    public void WinCountsStarsSavesProgressAndLoadsTheNextLevel()
    {
        // Level 1's five type-0 enemies each die to one tap. The single coin collected, worth 10,
        // is the Money the popup shows.
        Battle("playerLevel=100");
        KillAsTheyCome(0, 1);
        Play.Do("tap Coin(Clone)");
        KillAsTheyCome(1, 5);
        Play.Do("wait 1.1");
        Assert.True(Play.Active("Win Popup"));
        Assert.Equal("YOU WON!", Play.Text("Win Popup/Title"));
        // PlayerWin gives stars = Clamp(3 lives, 1, 3) = 3 and currentLevel = Min(91, Max(1, 1 +
        // 1)) = 2.
        Assert.Equal(3, Play.Pref("level1_stars"));
        Assert.Equal(2, Play.Pref("currentLevel"));
        Play.Do("wait 5");
        Assert.Equal("100", Play.Text("Win Popup/Score"));      // 5 x 20 experience
        Assert.Equal("5", Play.Text("Win Popup/Kills"));
        Assert.False(Play.Active("NEW WAVE"));
        Assert.Equal("10", Play.Text("Win Popup/Money"));
        Assert.Equal(1f, Scale("Win Popup/Star 3"));
        Assert.Equal(1f, Scale("Win Popup/Next Level"));
        // Next Level goes through Loading into the battle scene at level 2, with the win popup
        // gone.
        Play.Do("tap Win Popup/Next Level");
        Assert.True(Play.Active("Loading"));
        Play.Do("wait 1");
        Assert.Equal("game9x16", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Play.Pref("level"));
        Assert.False(Play.Active("Win Popup"));
    }

    [Fact]
    public void LeavingABattleIsNoWin()
    {
        // After 25 seconds the player exits through the pause menu. PlayerWin returns without
        // saving when the battlefield is inactive, and the test expects no level1_stars key and
        // currentLevel still at 1.
        Battle();
        Play.Do("wait 25", "tap Pause", "tap Pause Menu/EXIT", "wait 1");
        Assert.Equal("main menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Play.Pref("currentLevel"));
        Assert.False(PlayerPrefs.HasKey("level1_stars"));
    }

    [Fact]
    public void PauseAndResumeTheWaveTimer()
    {
        Battle("sound=1");
        // Pausing at 5 seconds freezes the countdown at 13 s for 3 more seconds. RESUME plays the
        // close-menu sound on the second AudioSource, and the count goes on from 13 to 11 in 2
        // seconds.
        Play.Do("wait 5", "tap Pause");
        var seconds = Play.Text("Wave Seconds");
        Assert.Equal("13 s", seconds);
        Play.Do("wait 3");
        Assert.Equal(seconds, Play.Text("Wave Seconds"));
        Assert.Equal(1f, Scale("Pause Menu/Panel"));
        Play.Do("tap Pause Menu/RESUME");
        Assert.False(Play.Active("Pause Menu"));
        Assert.Equal("close menu", Play.Get<GameRules>("Game Rules").GetComponents<AudioSource>()[1].lastPlayed.name);
        Play.Do("wait 2");
        Assert.Equal("11 s", Play.Text("Wave Seconds"));
        // RESTART reloads the battle with both the pause menu and the wave timer block off.
        Play.Do("tap Pause", "tap Pause Menu/RESTART", "wait 1");
        Assert.Equal("game9x16", SceneManager.GetActiveScene().name);
        Assert.False(Play.Active("Pause Menu"));
        Assert.False(Play.Active("Wave Timer Block"));
    }

    [Fact]
    public void PopupsAndSounds()
    {
        // sound=1 and music=1 make the plays readable through lastPlayed and isPlaying. With 0
        // coins, Buy Clicks meets No Coins.
        Battle("sound=1 music=1 coins=0 gems=0");
        Play.Do("wait 0.1");
        Assert.Equal("battle start", Play.Get<AudioSource>("Game Rules").lastPlayed.name);
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
        Assert.True(Play.Active("Ready"));
        Play.Do("wait 1.5");
        Assert.False(Play.Active("Ready"));
        Assert.True(Play.Active("Go"));
        Assert.True(Play.Get<AudioSource>("Go").isPlaying);
        Play.Do("wait 2");
        Assert.False(Play.Active("Go"));
        Assert.Equal("roar", Play.Get<Enemy>(Enemy0).audio.lastPlayed.name);
        Play.Do("tap " + Enemy0);
        Assert.Equal("hit", Play.Get<AudioSource>(Enemy0).lastPlayed.name);
        Play.Do("tap Buy Clicks");
        Assert.True(Play.Active("No Coins"));
        Play.Do("wait 2");
        Assert.False(Play.Active("No Coins"));
        Play.Do("tap Store");
        Assert.Equal("USD 1,99", Play.Text("Gem Store/Price 0"));
        Play.Do("wait 0.6");
        Assert.Equal(1f, Scale("Gem Store/Panel"));
        // The close button is at scale 0 at 0.6 seconds and at 1 one second later, so it appears
        // after the panel.
        Assert.Equal(0f, Scale("Gem Store/Close Button"));
        Play.Do("wait 1");
        Assert.Equal(1f, Scale("Gem Store/Close Button"));
        // The gems_10 purchase is approved before Buy 0 is tapped, and the gem count then goes
        // from 0 to 10.
        StoreStandIn.Approve("gems_10");
        Play.Do("tap Gem Store/Buy 0");
        Assert.Equal("10", Play.Text("Gems"));
        Play.Do("tap Gem Store/Close Button");
        Assert.False(Play.Active("Gem Store"));
    }

    [Fact]
    public void LoseBeforeWinWhenTheLastEnemyTakesTheLastLife()
    {
        // Level 1 has 5 enemies. Killing 2 lets 3 through, which takes all 3 lives, so the lose
        // must come before any win: lose is set, no stars are saved and currentLevel stays at 1.
        Battle("playerLevel=100");
        KillAsTheyCome(0, 2);
        Play.Do("wait 40");
        Assert.True(Play.Active("Lose Popup"));
        Assert.False(Play.Active("Win Popup"));
        Assert.True(Play.Get<Levels>("Game Rules").lose);
        Assert.False(PlayerPrefs.HasKey("level1_stars"));
        Assert.Equal(1, Play.Pref("currentLevel"));
    }
}
