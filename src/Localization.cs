/*
 * Sets the game's UI labels in one of two languages. ChangeLanguage reads the saved language index
 * from PlayerPrefs and uses it as the row of the translations table. It writes the chosen strings
 * into the Text component of each referenced GameObject and sets a font size limit for each
 * language. Label groups that a scene may lack are each guarded by a null check on one of their
 * fields. The level, experience and shop labels are written without any check. Spell level labels
 * are built from the SpellsActive components in spellsItem, so they show the levels those
 * components hold when ChangeLanguage runs.
 */
using UnityEngine.UI;
using UnityEngine; 

public class Localization : MonoBehaviour
{
	/// <summary>
	/// levelField and experienceField are written on every call with no null check, so both must be
	/// assigned in every scene that calls ChangeLanguage. Each label field must carry a UI Text
	/// component, because GetComponent&lt;Text&gt;() is used without checking the result.
	/// </summary>
	public GameObject levelField;
	public GameObject experienceField;
	public GameObject storeText;
	public GameObject spellsText;
	public GameObject levelsText;
	public GameObject settingsText;
	public GameObject mainMenuText;
	public GameObject settingsTitle;
	public GameObject settingsMusic;
	public GameObject settingsSound;
	public GameObject settingsNotifications;
	public GameObject settingsLanguage;
	public GameObject settingsON1;
	public GameObject settingsON2;
	public GameObject settingsON3;
	/// <summary>
	/// These three hold SwitchOnOff components whose _isOn state decides whether settingsON1-3 show
	/// the ON or the OFF string.
	/// </summary>
	public GameObject settingsONObj1;
	public GameObject settingsONObj2;
	public GameObject settingsONObj3;
	/// <summary>
	/// The coin and gem shop labels are also written unconditionally, so all eight of these fields
	/// must be assigned.
	/// </summary>
	public GameObject coinsShopTitle;
	public GameObject coinsShopBonus1;
	public GameObject coinsShopBonus2;
	public GameObject coinsShopBonus3;
	public GameObject gemsShopTitle;
	public GameObject gemsShopBonus1;
	public GameObject gemsShopBonus2;
	public GameObject gemsShopBonus3;
	public GameObject spellTitle;
	/// <summary>
	/// Spell fields are numbered by spell 1-10. Each spell's name goes into up to four labels
	/// (Text1-Text4), plus a level, an open and a max label. Spell 5 has no level or Text2 label.
	/// </summary>
	public GameObject spell1Text1;
	public GameObject spell1TextLevel;
	public GameObject spell1Text2;
	public GameObject spell1TextOpen;
	public GameObject spell1Text3;
	public GameObject spell1Text4;
	public GameObject spell1TextMax;
	public GameObject spell2Text1;
	public GameObject spell2TextLevel;
	public GameObject spell2Text2;
	public GameObject spell2TextOpen;
	public GameObject spell2Text3;
	public GameObject spell2Text4;
	public GameObject spell2TextMax;
	public GameObject spell3Text1;
	public GameObject spell3TextLevel;
	public GameObject spell3Text2;
	public GameObject spell3TextOpen;
	public GameObject spell3Text3;
	public GameObject spell3Text4;
	public GameObject spell3TextMax;
	public GameObject spell4Text1;
	public GameObject spell4TextLevel;
	public GameObject spell4Text2;
	public GameObject spell4TextOpen;
	public GameObject spell4Text3;
	public GameObject spell4Text4;
	public GameObject spell4TextMax;
	public GameObject spell5Text1;
	public GameObject spell5TextOpen;
	public GameObject spell5Text3;
	public GameObject spell5Text4;
	public GameObject spell5TextMax;
	public GameObject spell6Text1;
	public GameObject spell6TextLevel;
	public GameObject spell6Text2;
	public GameObject spell6TextOpen;
	public GameObject spell6Text3;
	public GameObject spell6Text4;
	public GameObject spell6TextMax;
	public GameObject spell7Text1;
	public GameObject spell7TextLevel;
	public GameObject spell7Text2;
	public GameObject spell7TextOpen;
	public GameObject spell7Text3;
	public GameObject spell7Text4;
	public GameObject spell7TextMax;
	public GameObject spell8Text1;
	public GameObject spell8TextLevel;
	public GameObject spell8Text2;
	public GameObject spell8TextOpen;
	public GameObject spell8Text3;
	public GameObject spell8Text4;
	public GameObject spell8TextMax;
	public GameObject spell9Text1;
	public GameObject spell9TextLevel;
	public GameObject spell9Text2;
	public GameObject spell9TextOpen;
	public GameObject spell9Text3;
	public GameObject spell9Text4;
	public GameObject spell9TextMax;
	public GameObject spell10Text1;
	public GameObject spell10TextLevel;
	public GameObject spell10Text2;
	public GameObject spell10TextOpen;
	public GameObject spell10Text3;
	public GameObject spell10Text4;
	public GameObject spell10TextMax;
	/// <summary>
	/// Only pauseMain is null-checked, and that check covers pauseResume and pauseRestart too.
	/// </summary>
	public GameObject pauseMain;
	public GameObject pauseResume;
	public GameObject pauseRestart;
	public GameObject winTitle;
	public GameObject winExperience;
	public GameObject loseTitle;
	public GameObject loseExperience;
	public GameObject newWave;
	public GameObject startText;
	/// <summary>
	/// Indexed by spell number minus one, so spell 1 is entry 0. Each entry read here needs a
	/// SpellsActive component, whose level feeds the level labels.
	/// </summary>
	public GameObject[] spellsItem = new GameObject[10];
	private int level;
	private int playerExperience;
	      /// <summary>
	      /// Set only from PlayerPrefs at the start of ChangeLanguage and used as the row index
	      /// into translations.
	      /// </summary>
	      private int language;
	
	/// <summary>
	/// The row is the language index (0 English, 1 Russian) and the column is the string key. Both
	/// rows must keep the same column order, because ChangeLanguage reads by number; for example,
	/// column 9 is "STORE" in row 0 and "МАГАЗИН" in row 1. Inserting a string shifts every later
	/// key. ChangeLanguage does not read columns 0-6, 12-14, 39-43, 54 or 56-74.
	/// </summary>
	public string[,] translations = new string[2,75] {
		{"My king, welcome to the game!",                                               //Language 0
		 "This is your coins!", 
		 "This is your gems!", 
		 "This is your experience!", 
		 "If you have less than 1 life, you lose",
		 "This is your clicks! You have to buy clicks to attack enemies!", 
		 "We believe you can save our kingdom!", 
		 "LEVEL", 
		 "EXP.", 
		 "STORE", 
		 "SPELLS", 
		 "SETTINGS",
		 "Click on the monster to kill him!", 
		 "Collect coins to buy clicks and spells.", 
		 "Oh, your clicks are over, buy more!",
		 "LEVELS",
		 "MUSIC",
		 "SOUND",
		 "NOTIFICATIONS",
		 "LANGUAGE",
		 "COIN SHOP",
		 "GEM SHOP",
		 "% BONUS",
		 "% BONUS",
		 "% BONUS",
		 "ON",
		 "OFF",
		 "CLOUD OF POISON",
		 "CRUSHING BLOW",
		 "POISONOUS FOG",
		 "VORTEX",
		 "SOUL STEALER",
		 "FIRE AND ASH",
		 "DESTROYER",
		 "SAY GOODBYE",
		 "LAST BREATH",
		 "SOULS OF HELL",
		 "LV.",
		 "OPEN",
		 "SPELLS",
		 "NO COINS",
		 "NO GEMS",
		 "THREE SPELLS ARE ALREADY SELECTED",
		 "NO CLICKS",
		 "EXIT",
		 "RESUME",
		 "RESTART",
		 "YOU WON!",
		 "EXPERIENCE",
		 "YOU LOST!",
		 "MAIN\nMENU",
		 "NEW WAVE",
		 "START",
		 "MAX",
		 "LOADING ...",
		 "SPELL SHOP",
		 "My name is Orin, I am your loyal subject.",
		 "Kingdom is shrouded by hordes of monsters!",
		 "Garrisons fell defending our homes!",
		 "No reinforcements yet!",
		 "You have to fight them alone.",
		 "Only your power and magic are at your disposal.",
		 "I was able to collect some gold, it should help you at the beginning.",
		 "I'll tell you how it works here.",
		 "This is a spell shop",
		 "Gaining 1200 gold and passing level 3",
		 "You can unlock your first spell",
		 "And now, rather, into battle!",
		 "Good luck to you, my king!",
		 "The kingdom needs you!",
		 "This is a battlefield.",
		 "If you have less than 1 life, you lose!",
		 "You have to buy clicks to attack enemies!",
		 "Let's see what's new here...",
		 "Clicks can't be spent for collecting coins and crystals"},
		 
		{"Мой король, рад Вас видеть!",                                                    //Language 1
		"Это Ваше золото!", 
		"Это Ваши кристалы!", 
		"Это Ваш опыт!", 
		"Это количество Ваших жизней!",
		"Это количество кликов!", 
		"Мы верим, что Вы сможете спасти наше королевство!", 
		"УРОВЕНЬ", 
		"ОПЫТ", 
		"МАГАЗИН", 
		"ЗАКЛИНАНИЯ", 
		"НАСТРОЙКИ",
		"Кликайте по монстру, чтобы убить его!", 
		"Собирайте монеты, за них Вы сможете покупать клики и заклинания.", 
		"О, у Вас закончились клики, докупите!",
		"УРОВНИ",
		"МУЗЫКА",
		"ЗВУК",
		"УВЕДОМЛЕНИЯ",
		"ЯЗЫК",
		"МАГАЗИН",
		"МАГАЗИН",
		"% БОНУС",
		"% БОНУС",
		"% БОНУС",
		"ВКЛ.",
		"ВЫКЛ.",
		"ОБЛАКО ЯДА",
		"СОКРУШИТЕЛЬНЫЙ УДАР",
		"ЯДОВИТЫЙ ТУМАН",
		"ВИХРЬ",
		"ПОХИТИТЕЛЬ ДУШ",
		"ОГОНЬ И ПЕПЕЛ",
		"РАЗРУШИТЕЛЬ",
		"ПОПРОЩАЙСЯ",
		"ПОСЛЕДНИЙ ВЗДОХ",
		"ДУШИ АДА",
		"УР.",
		"ОТКРЫТЬ",
		"ЗАКЛИНАНИЯ",
		"НЕТ ЗОЛОТА",
		"НЕТ КРИСТАЛОВ",
		"УЖЕ ВЫБРАНО ТРИ ЗАКЛИНАНИЯ",
		"НЕТ КЛИКОВ",
		"ВЫЙТИ",
		"ПРОДОЛЖИТЬ",
		"ЗАНОВО",
		"ПОБЕДА!",
		"ОПЫТ",
		"ПОРАЖЕНИЕ!",
		"ГЛАВНОЕ\nМЕНЮ",
		"НОВАЯ ВОЛНА",
		"СТАРТ",
		"МАКС.",
		"ЗАГРУЗКА ...",
		"ЗАКЛИНАНИЯ",
		"Меня зовут Орин, я Ваш верный подданый",
		"Королевство окутали орды монстров!",
		"Гарнизоны пали защищая наши дома!",
		"Подкрепления пока не стоит ожидать!",
		"Вам прийдется сражатся с ними в одиночку",
		"В Вашем распоряжении только Ваша сила и магия",
		"Я смог собрать немного золота, оно должно помочь Вам вначале",
		"Расскажу Вам как здесь что устроено.",
		"Это магазин заклинаний",
		"Набрав 1200 золотых и пройдя 3 уровень",
		"Вы сможете открыть свое первое заклинание",
		"Вот и все, а теперь скорее в бой!",
		"Удачи Вам, мой король!",
		"Королевство нуждается в Вас!",
		"Это поле сражения.",
		"Если количество Ваших жизней будет меньше одной Вы проиграете!",
		"Вы должны покупать клики для атаки врагов!",
		"Посмотрим, что здесь нового...",
		"Клики не тратяться на сбор монет и кристалов"},
	};
	
	/// <summary>
	/// Reapplies every string from the saved setting each time it runs. Calling it again also
	/// refreshes the spell level numbers from SpellsActive.
	/// </summary>
	public void ChangeLanguage() 
	{
		// GetInt returns 0 when the key was never saved, so a fresh install shows row 0. Any saved
		// value other than 0 or 1 lies outside the table's first dimension, and the indexing below
		// throws.
		language = PlayerPrefs.GetInt("language");
		
		levelField.GetComponent<Text>().text = translations[language,7];
		// Appends a colon, giving "EXP.:" in language 0 or "ОПЫТ:" in language 1.
		experienceField.GetComponent<Text>().text = translations[language,8]+":";
		
		// Each menu button label is optional per scene. Language 1 caps the Best Fit size at 41
		// instead of 50, since its labels are longer; "ЗАКЛИНАНИЯ" has 10 letters against 6 in
		// "SPELLS".
		if (storeText != null) {
			storeText.GetComponent<Text>().text = translations[language,9];
			if (language == 1) {
				storeText.GetComponent<Text>().resizeTextMaxSize = 41;
			} else {
				storeText.GetComponent<Text>().resizeTextMaxSize = 50;
			}
		}
		if (spellsText != null) {
			spellsText.GetComponent<Text>().text = translations[language,10];
			if (language == 1) {
				spellsText.GetComponent<Text>().resizeTextMaxSize = 41;
			} else {
				spellsText.GetComponent<Text>().resizeTextMaxSize = 50;
			}
		}
		if (levelsText != null) {
			levelsText.GetComponent<Text>().text = translations[language,15];
			if (language == 1) {
				levelsText.GetComponent<Text>().resizeTextMaxSize = 41;
			} else {
				levelsText.GetComponent<Text>().resizeTextMaxSize = 50;
			}
		}
		if (settingsText != null) {
			settingsText.GetComponent<Text>().text = translations[language,11];
			if (language == 1) {
				settingsText.GetComponent<Text>().resizeTextMaxSize = 41;
			} else {
				settingsText.GetComponent<Text>().resizeTextMaxSize = 50;
			}
		}
		if (mainMenuText != null) {
			// Column 50 contains a line break, so the main menu label spans two lines in both
			// languages.
			mainMenuText.GetComponent<Text>().text = translations[language,50];
			if (language == 1) {
				mainMenuText.GetComponent<Text>().resizeTextMaxSize = 41;
			} else {
				mainMenuText.GetComponent<Text>().resizeTextMaxSize = 50;
			}
		}
		// settingsMusic alone guards the whole settings group. settingsTitle, settingsSound,
		// settingsNotifications and settingsLanguage must therefore be assigned whenever
		// settingsMusic is.
		if (settingsMusic != null) {
			settingsTitle.GetComponent<Text>().text = translations[language,11];
			settingsMusic.GetComponent<Text>().text = translations[language,16];
			settingsSound.GetComponent<Text>().text = translations[language,17];
			settingsNotifications.GetComponent<Text>().text = translations[language,18];
			settingsLanguage.GetComponent<Text>().text = translations[language,19];
		}
		
		// settingsONObj1 guards all three switches and all three ON/OFF labels, so all six must be
		// assigned together.
		if (settingsONObj1 != null) {
			// Column 25 is ON and 26 is OFF. The label reflects the switch state at call time, so
			// a later toggle is not shown by this method until it runs again.
			if (settingsONObj1.GetComponent<SwitchOnOff>()._isOn) {
				settingsON1.GetComponent<Text>().text = translations[language,25];
			} else {
				settingsON1.GetComponent<Text>().text = translations[language,26];
			}
			// These labels set fontSize directly, 33 for language 1 and 48 otherwise, unlike the
			// buttons above, which only change the Best Fit cap.
			if (language == 1) {
				settingsON1.GetComponent<Text>().fontSize = 33;
			} else {
				settingsON1.GetComponent<Text>().fontSize = 48;
			}
			if (settingsONObj2.GetComponent<SwitchOnOff>()._isOn) {
				settingsON2.GetComponent<Text>().text = translations[language,25];
			} else {
				settingsON2.GetComponent<Text>().text = translations[language,26];
			}
			if (language == 1) {
				settingsON2.GetComponent<Text>().fontSize = 33;
			} else {
				settingsON2.GetComponent<Text>().fontSize = 48;
			}
			if (settingsONObj3.GetComponent<SwitchOnOff>()._isOn) {
				settingsON3.GetComponent<Text>().text = translations[language,25];
			} else {
				settingsON3.GetComponent<Text>().text = translations[language,26];
			}
			if (language == 1) {
				settingsON3.GetComponent<Text>().fontSize = 33;
			} else {
				settingsON3.GetComponent<Text>().fontSize = 48;
			}
		}
		
		// Columns 22-24 hold identical text in both rows, yet each bonus label keeps its own
		// column and can diverge later. Both shop titles read "МАГАЗИН" in language 1.
		coinsShopTitle.GetComponent<Text>().text = translations[language,20];
		coinsShopBonus1.GetComponent<Text>().text = translations[language,22];
		coinsShopBonus2.GetComponent<Text>().text = translations[language,23];
		coinsShopBonus3.GetComponent<Text>().text = translations[language,24];
		gemsShopTitle.GetComponent<Text>().text = translations[language,21];
		gemsShopBonus1.GetComponent<Text>().text = translations[language,22];
		gemsShopBonus2.GetComponent<Text>().text = translations[language,23];
		gemsShopBonus3.GetComponent<Text>().text = translations[language,24];

		// spell1Text1 guards every spell label, spellTitle and the spellsItem lookups, so all of
		// them must be set together. Column 27 plus the spell number minus one gives each spell's
		// name, up to column 36 for spell 10.
		if (spell1Text1 != null) {
			spellTitle.GetComponent<Text>().text = translations[language,55];
			spell1Text1.GetComponent<Text>().text = translations[language,27];
			spell1Text2.GetComponent<Text>().text = translations[language,27];
			spell1Text3.GetComponent<Text>().text = translations[language,27];
			spell1Text4.GetComponent<Text>().text = translations[language,27];
			// The level label is "LV." or "УР." plus a space and the current level; for example,
			// level 3 in language 0 gives "LV. 3".
			spell1TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[0].GetComponent<SpellsActive>().level;
			spell1TextOpen.GetComponent<Text>().text = translations[language,38];
			spell1TextMax.GetComponent<Text>().text = translations[language,53];
			spell2Text1.GetComponent<Text>().text = translations[language,28];
			spell2Text2.GetComponent<Text>().text = translations[language,28];
			spell2Text3.GetComponent<Text>().text = translations[language,28];
			spell2Text4.GetComponent<Text>().text = translations[language,28];
			spell2TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[1].GetComponent<SpellsActive>().level;
			spell2TextOpen.GetComponent<Text>().text = translations[language,38];
			spell2TextMax.GetComponent<Text>().text = translations[language,53];
			spell3Text1.GetComponent<Text>().text = translations[language,29];
			spell3Text2.GetComponent<Text>().text = translations[language,29];
			spell3Text3.GetComponent<Text>().text = translations[language,29];
			spell3Text4.GetComponent<Text>().text = translations[language,29];
			spell3TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[2].GetComponent<SpellsActive>().level;
			spell3TextOpen.GetComponent<Text>().text = translations[language,38];
			spell3TextMax.GetComponent<Text>().text = translations[language,53];
			spell4Text1.GetComponent<Text>().text = translations[language,30];
			spell4Text2.GetComponent<Text>().text = translations[language,30];
			spell4Text3.GetComponent<Text>().text = translations[language,30];
			spell4Text4.GetComponent<Text>().text = translations[language,30];
			spell4TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[3].GetComponent<SpellsActive>().level;
			spell4TextOpen.GetComponent<Text>().text = translations[language,38];
			spell4TextMax.GetComponent<Text>().text = translations[language,53];
			// Spell 5 has only three name labels and no level label, so spellsItem[4] is never
			// read.
			spell5Text1.GetComponent<Text>().text = translations[language,31];
			spell5Text3.GetComponent<Text>().text = translations[language,31];
			spell5Text4.GetComponent<Text>().text = translations[language,31];
			spell5TextOpen.GetComponent<Text>().text = translations[language,38];
			spell5TextMax.GetComponent<Text>().text = translations[language,53];
			spell6Text1.GetComponent<Text>().text = translations[language,32];
			spell6Text2.GetComponent<Text>().text = translations[language,32];
			spell6Text3.GetComponent<Text>().text = translations[language,32];
			spell6Text4.GetComponent<Text>().text = translations[language,32];
			spell6TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[5].GetComponent<SpellsActive>().level;
			spell6TextOpen.GetComponent<Text>().text = translations[language,38];
			spell6TextMax.GetComponent<Text>().text = translations[language,53];
			spell7Text1.GetComponent<Text>().text = translations[language,33];
			spell7Text2.GetComponent<Text>().text = translations[language,33];
			spell7Text3.GetComponent<Text>().text = translations[language,33];
			spell7Text4.GetComponent<Text>().text = translations[language,33];
			spell7TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[6].GetComponent<SpellsActive>().level;
			spell7TextOpen.GetComponent<Text>().text = translations[language,38];
			spell7TextMax.GetComponent<Text>().text = translations[language,53];
			spell8Text1.GetComponent<Text>().text = translations[language,34];
			spell8Text2.GetComponent<Text>().text = translations[language,34];
			spell8Text3.GetComponent<Text>().text = translations[language,34];
			spell8Text4.GetComponent<Text>().text = translations[language,34];
			spell8TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[7].GetComponent<SpellsActive>().level;
			spell8TextOpen.GetComponent<Text>().text = translations[language,38];
			spell8TextMax.GetComponent<Text>().text = translations[language,53];
			spell9Text1.GetComponent<Text>().text = translations[language,35];
			spell9Text2.GetComponent<Text>().text = translations[language,35];
			spell9Text3.GetComponent<Text>().text = translations[language,35];
			spell9Text4.GetComponent<Text>().text = translations[language,35];
			spell9TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[8].GetComponent<SpellsActive>().level;
			spell9TextOpen.GetComponent<Text>().text = translations[language,38];
			spell9TextMax.GetComponent<Text>().text = translations[language,53];
			spell10Text1.GetComponent<Text>().text = translations[language,36];
			spell10Text2.GetComponent<Text>().text = translations[language,36];
			spell10Text3.GetComponent<Text>().text = translations[language,36];
			spell10Text4.GetComponent<Text>().text = translations[language,36];
			spell10TextLevel.GetComponent<Text>().text = translations[language,37]+" "+spellsItem[9].GetComponent<SpellsActive>().level;
			spell10TextOpen.GetComponent<Text>().text = translations[language,38];
			spell10TextMax.GetComponent<Text>().text = translations[language,53];
			
		}
		
		// The exit button uses column 44 ("EXIT"), not the two-line main menu string in column 50.
		if (pauseMain != null) {
			pauseMain.GetComponent<Text>().text = translations[language,44];
			pauseResume.GetComponent<Text>().text = translations[language,45];
			pauseRestart.GetComponent<Text>().text = translations[language,46];
		}
		
		// winTitle guards all four result labels. Both experience labels share column 48.
		if (winTitle != null) {
			winTitle.GetComponent<Text>().text = translations[language,47];
			winExperience.GetComponent<Text>().text = translations[language,48];
			loseTitle.GetComponent<Text>().text = translations[language,49];
			loseExperience.GetComponent<Text>().text = translations[language,48];
		}
		// The wave and start labels are checked separately, so either may be absent on its own.
		if (newWave != null) {
			newWave.GetComponent<Text>().text = translations[language,51];
		}
		if (startText != null) {
			startText.GetComponent<Text>().text = translations[language,52];
		}
    }
}
