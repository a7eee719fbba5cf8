/*
 * Runs an in-game guide: a dwarf, a speech panel and localized text are shown, and an arrow is
 * animated toward a part of the screen while the player clicks through steps. HelperExec opens a
 * guide of a given type and stores it in helperType. It either pauses the wave timer or flags a
 * popup on GameRules, and for some types calls ConfigureHelper to place an arrow and set its
 * motion limits. Update then moves the chosen pointer back and forth between those limits. Each
 * click in OnMouseDown advances counter through the multi-step guides or closes the single-step
 * ones, and closing hands control back through an EndHelper call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Helper : MonoBehaviour {

	/// <summary>
	/// The dwarf, message and text objects form the guide panel: every open shows all three and
	/// every close hides all three.
	/// </summary>
	public GameObject dwarf;
	public GameObject message;
	public GameObject text;
	/// <summary>
	/// Receives the translated string, taken from the row of the saved language and a fixed column
	/// per step.
	/// </summary>
	public Text helperText;

	/// <summary>
	/// Used both by the touches guide and by step 4 of helper_game, with different motion limits
	/// each time.
	/// </summary>
	public GameObject arrow_touches;

	/// <summary>
	/// Each of these carries a HelperArrow whose values are copied into the motion fields when its
	/// step of the start guide is reached.
	/// </summary>
	public GameObject arrow_coins;
	public GameObject arrow_gems;
	public GameObject arrow_experience;

	/// <summary>
	/// The lifes, monster and coin arrows get hard-coded offsets and deltas instead of HelperArrow
	/// values.
	/// </summary>
	public GameObject arrow_lifes;
	public GameObject arrow_monster;
	public GameObject arrow_coin;
	/// <summary>
	/// Driven by its HelperArrow values from step 12 to step 15 of the start guide.
	/// </summary>
	public GameObject arrow_spells;

	/// <summary>
	/// Each access to gameRules is guarded by a null check, so the guide still runs without it,
	/// whereas playerFields, localization and waveTimer are used directly.
	/// </summary>
	public GameObject gameRules;
	public GameObject playerFields;
	public GameObject localization;
	public GameObject waveTimer;

	/// <summary>
	/// Step index for the start and helper_game sequences; OnMouseDown reads it and then adds one.
	/// helper_game resets it to 1 through ConfigureHelper, while start uses whatever value it
	/// already holds.
	/// </summary>
	public int counter = 1;
	public GameObject pointer;

	/// <summary>
	/// Minimum seconds between pointer steps. Update runs once per frame, so at most one step
	/// happens per frame, and the arrow moves more slowly when frames last longer than this.
	/// </summary>
	private float pointerStepRate = 0.01f;
	private float nextPointerStep;
	/// <summary>
	/// Turns the Update animation on; ConfigureHelper and the arrow steps set it, and step 6 of
	/// helper_game clears it.
	/// </summary>
	private bool pointerSet;
	/// <summary>
	/// True applies moveX1/moveY1/moveZ1 and false applies moveX2/moveY2/moveZ2; Update flips it at
	/// the limits.
	/// </summary>
	private bool pointerUp = true;
	/// <summary>
	/// World-space y limits of the swing; which one lies above the other depends on stepUp.
	/// </summary>
	private float topValue;
	private float bottomValue;

	/// <summary>
	/// Per-step offsets added to the pointer position. The first set applies while pointerUp is
	/// true and the second while it is false, and they are opposites in every setup here, so the
	/// arrow swings along one line.
	/// </summary>
	private float moveX1;
	private float moveY1;
	private float moveZ1;
	private float moveX2;
	private float moveY2;
	private float moveZ2;
	/// <summary>
	/// False makes topValue the lower limit and bottomValue the upper one, as in every hard-coded
	/// setup here; true reverses that.
	/// </summary>
	private bool stepUp;

	/// <summary>
	/// Row index into Localization.translations, read from PlayerPrefs on each HelperExec, so it is
	/// 0 if the key was never saved.
	/// </summary>
	private int language;

	/// <summary>
	/// Selects the branch in both ConfigureHelper and OnMouseDown, so it must be set before
	/// ConfigureHelper runs.
	/// </summary>
	private string helperType;
	/// <summary>
	/// Target that the monster and coins arrows are placed over; it is kept from an earlier call
	/// when HelperExec gets null.
	/// </summary>
	private GameObject currentObj;

	void Start () 
	{
		
	}

	/// <summary>
	/// An unmatched type still shows the panel and stores helperType, but it changes no text and
	/// sets no arrow.
	/// </summary>
	public void HelperExec(string type, GameObject obj = null)
	{
		// A null obj keeps the previous target, so a monster or coins call without obj places the
		// arrow over whatever was passed last.
		if (obj != null)
		{
			currentObj = obj;
		}

		language = PlayerPrefs.GetInt ("language");

		dwarf.SetActive (true);
		message.SetActive (true);
		text.SetActive (true);

		Debug.Log ("helperExec");

		// Stored before the switch because ConfigureHelper branches on helperType.
		helperType = type;

		switch (type) 
		{
		case "start":
			// The start, helper_game and touches types also clear warClick on the Player; monster
			// and coins leave warClick as it is.
			if(gameRules != null)
			{
				gameRules.GetComponent<GameRules>().popupMenu = true;
				playerFields.GetComponent<Player>().warClick = false;
			}

			// The start guide configures no arrow here; its arrows appear only as OnMouseDown
			// advances counter.
			helperText.text = localization.GetComponent<Localization> ().translations [language, 0];
			break;
		case "helper_game":
			if(gameRules != null)
			{
				gameRules.GetComponent<GameRules>().popupMenu = true;
				playerFields.GetComponent<Player>().warClick = false;
			}

			// For this type ConfigureHelper only resets counter to 1, so the click sequence begins
			// at its first step.
			ConfigureHelper ();
			helperText.text = localization.GetComponent<Localization> ().translations [language, 70];
			break;
		case "monster": 
			if (gameRules != null)
			{
				gameRules.GetComponent<GameRules> ().popupMenu = true;
			}

			// The wave timer stays paused while the guide is open; the matching close paths set
			// isPaused back to false.
			waveTimer.GetComponent<WaveSlider>().isPaused = true;

			helperText.text = localization.GetComponent<Localization> ().translations [language, 12];
			ConfigureHelper ();
			break;
		case "coins":
			if (gameRules != null)
			{
				gameRules.GetComponent<GameRules> ().popupMenu = true;
			}

			waveTimer.GetComponent<WaveSlider>().isPaused = true;

			helperText.text = localization.GetComponent<Localization> ().translations [language, 13];
			ConfigureHelper ();
			break;
		case "touches":
			if(gameRules != null)
			{
				gameRules.GetComponent<GameRules>().popupMenu = true;
				playerFields.GetComponent<Player>().warClick = false;
			}

			waveTimer.GetComponent<WaveSlider>().isPaused = true;
			
			helperText.text = localization.GetComponent<Localization> ().translations [language, 14];
			ConfigureHelper ();
			break;
		}
	}

	/// <summary>
	/// Closes the touches guide, which OnMouseDown has no branch for: it hides its arrow and the
	/// panel, resumes the wave timer and reports to GameRules when present.
	/// </summary>
	public void EndTouches()
	{
		arrow_touches.SetActive (false);
		dwarf.SetActive (false);
		message.SetActive (false);
		text.SetActive (false);

		waveTimer.GetComponent<WaveSlider> ().isPaused = false;

		if (gameRules != null)
		{
			gameRules.GetComponent<GameRules> ().EndHelper ("touches");
		}
	}
		
	/// <summary>
	/// Moves the current pointer by one step per pointerStepRate while pointerSet is true. For the
	/// monster setup with the arrow placed at y0, topValue is y0 - 0.02 and bottomValue is y0 +
	/// 0.06. pointerUp starts true, so moveY1 = -0.002 lowers the arrow ten steps to y0 - 0.02.
	/// Then pointerUp turns false and moveY2 raises it forty steps to y0 + 0.06, and so on.
	/// </summary>
	void Update () 
	{
		if (pointerSet && Time.time > nextPointerStep) 
		{
			nextPointerStep = Time.time + pointerStepRate;

			// With stepUp true, topValue is the upper limit: reaching it switches to the second
			// delta set, and reaching bottomValue switches back.
			if(stepUp)
			{
				if (pointer.transform.position.y >= topValue) 
				{
					pointerUp = false;
				} 
				else if (pointer.transform.position.y <= bottomValue) 
				{
					pointerUp = true;
				}
			}
			else
			{
				// With stepUp false the comparisons are mirrored, so topValue acts as the lower
				// limit.
				if (pointer.transform.position.y <= topValue) 
				{
					pointerUp = false;
				} 
				else if (pointer.transform.position.y >= bottomValue) 
				{
					pointerUp = true;
				}
			}

			// Direction changes only at a limit, so between limits the arrow keeps its last
			// direction; the <= and >= tests also catch a step that overshoots a limit.
			if (pointerUp)
			{
				pointer.transform.position = new Vector3(pointer.transform.position.x + moveX1, pointer.transform.position.y + moveY1, pointer.transform.position.z + moveZ1);
			}
			else
			{
				pointer.transform.position = new Vector3(pointer.transform.position.x + moveX2, pointer.transform.position.y + moveY2, pointer.transform.position.z + moveZ2);
			}
		}
	}

	/// <summary>
	/// Sets up the arrow for the monster, coins and touches types, and only resets counter for
	/// helper_game. The monster and coins arrows are positioned relative to currentObj, which must
	/// be non-null then, while the touches arrow keeps its scene position.
	/// </summary>
	void ConfigureHelper()
	{
		if (helperType == "helper_game") 
		{
			counter = 1;
		} 
		else if (helperType == "monster") 
		{
			arrow_monster.SetActive (true);
			// A monster at (1, 0, 2) puts the arrow at (1.096, 1.11, 2.68964), and the limits
			// below become 1.09 and 1.17 in y.
			arrow_monster.transform.position = new Vector3 (currentObj.transform.position.x + 0.096f, currentObj.transform.position.y + 1.11f, currentObj.transform.position.z + 0.68964f);

			pointer = arrow_monster;
			stepUp = false;
			// Limits come from the arrow's just-set position, so it swings between 0.02 below and
			// 0.06 above where it was placed.
			topValue = arrow_monster.transform.position.y - 0.02f;
			bottomValue = arrow_monster.transform.position.y + 0.06f;
			moveX1 = 0;
			// The y and z deltas keep a fixed ratio, so each step moves along one slanted line and
			// the second set retraces it.
			moveY1 = -0.002f;
			moveZ1 = -0.002991f;
			moveX2 = 0;
			moveY2 = 0.002f;
			moveZ2 = 0.002991f;

			pointerSet = true;
		}
		else if (helperType == "coins") 
		{
			arrow_coin.SetActive (true);
			Debug.Log ("currentObj", currentObj);
			arrow_coin.transform.position = new Vector3 (currentObj.transform.position.x + 0.021f, currentObj.transform.position.y + 0.618f, currentObj.transform.position.z + 0.52094f);

			pointer = arrow_coin;
			stepUp = false;
			topValue = arrow_coin.transform.position.y - 0.02f;
			bottomValue = arrow_coin.transform.position.y + 0.06f;
			moveX1 = 0;
			moveY1 = -0.002f;
			moveZ1 = -0.002991f;
			moveX2 = 0;
			moveY2 = 0.002f;
			moveZ2 = 0.002991f;

			pointerSet = true;
		} 
		else if (helperType == "touches") 
		{
			arrow_touches.SetActive (true);

			pointer = arrow_touches;

			stepUp = false;
			// The touches arrow is not repositioned, so its limits are relative to wherever it
			// currently stands in the scene.
			topValue = arrow_touches.transform.position.y - 0.01f;
			bottomValue = arrow_touches.transform.position.y + 0.04f;

			moveX1 = -0.001797495f;
			moveY1 = -0.00245f;
			moveZ1 = -0.00745f;
			moveX2 = 0.001797495f;
			moveY2 = 0.00245f;
			moveZ2 = 0.00745f;

			pointerSet = true;
		}
	}

	/// <summary>
	/// Unity calls this when the player clicks this object's collider. It advances the multi-step
	/// guides or closes the single-step ones; the touches type is not handled here.
	/// </summary>
	void OnMouseDown() 
	{
		Debug.Log ("counter - " + counter);
		if (helperType == "start") 
		{
			
			// Each click shows the entry for the current counter, then counter rises by one. Step
			// 7 also calls UpdateCoins(500) on PlayerMenus, and step 18 closes the guide.
			switch (counter) {
			case 1:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 56];
				break;
			case 2:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 57];
				break;
			case 3:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 58];
				break;
			case 4:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 59];
				break;
			case 5:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 60];
				break;
			case 6:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 61];
				break;
			case 7:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 62];
				playerFields.GetComponent<PlayerMenus> ().UpdateCoins (500);
				break;
			case 8:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 63];
				break;
			case 9:
				// Steps 9 to 12 copy the arrow's HelperArrow settings. Its topValue and
				// bottomValue are offsets added to the arrow's current y, which turns them into
				// absolute limits, and its own pointerSet decides whether the arrow animates.
				arrow_coins.SetActive (true);
				pointer = arrow_coins;

				stepUp = arrow_coins.GetComponent<HelperArrow>().stepUp;
				topValue = arrow_coins.transform.position.y + arrow_coins.GetComponent<HelperArrow> ().topValue;
				bottomValue = arrow_coins.transform.position.y + arrow_coins.GetComponent<HelperArrow> ().bottomValue;

				moveX1 = arrow_coins.GetComponent<HelperArrow> ().moveX1;
				moveY1 = arrow_coins.GetComponent<HelperArrow> ().moveY1;
				moveZ1 = arrow_coins.GetComponent<HelperArrow> ().moveZ1;
				moveX2 = arrow_coins.GetComponent<HelperArrow> ().moveX2;
				moveY2 = arrow_coins.GetComponent<HelperArrow> ().moveY2;
				moveZ2 = arrow_coins.GetComponent<HelperArrow> ().moveZ2;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 1];
				pointerSet = arrow_coins.GetComponent<HelperArrow> ().pointerSet;
				Debug.Log ("pointerSet - " + pointerSet);
				break;
			case 10:
				// Each step hides the previous arrow before showing the next, so only one of these
				// arrows is visible at a time.
				arrow_coins.SetActive (false);
				arrow_gems.SetActive (true);
				pointer = arrow_gems;

				stepUp = arrow_gems.GetComponent<HelperArrow>().stepUp;
				topValue = arrow_gems.transform.position.y + arrow_gems.GetComponent<HelperArrow> ().topValue;
				bottomValue = arrow_gems.transform.position.y + arrow_gems.GetComponent<HelperArrow> ().bottomValue;

				moveX1 = arrow_gems.GetComponent<HelperArrow> ().moveX1;
				moveY1 = arrow_gems.GetComponent<HelperArrow> ().moveY1;
				moveZ1 = arrow_gems.GetComponent<HelperArrow> ().moveZ1;
				moveX2 = arrow_gems.GetComponent<HelperArrow> ().moveX2;
				moveY2 = arrow_gems.GetComponent<HelperArrow> ().moveY2;
				moveZ2 = arrow_gems.GetComponent<HelperArrow> ().moveZ2;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 2];
				pointerSet = arrow_gems.GetComponent<HelperArrow>().pointerSet;
				break;
			case 11: 
				arrow_gems.SetActive (false);
				arrow_experience.SetActive (true);
				pointer = arrow_experience;

				stepUp = arrow_experience.GetComponent<HelperArrow>().stepUp;
				topValue = arrow_experience.transform.position.y + arrow_experience.GetComponent<HelperArrow> ().topValue;
				bottomValue = arrow_experience.transform.position.y + arrow_experience.GetComponent<HelperArrow> ().bottomValue;

				moveX1 = arrow_experience.GetComponent<HelperArrow> ().moveX1;
				moveY1 = arrow_experience.GetComponent<HelperArrow> ().moveY1;
				moveZ1 = arrow_experience.GetComponent<HelperArrow> ().moveZ1;
				moveX2 = arrow_experience.GetComponent<HelperArrow> ().moveX2;
				moveY2 = arrow_experience.GetComponent<HelperArrow> ().moveY2;
				moveZ2 = arrow_experience.GetComponent<HelperArrow> ().moveZ2;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 3];
				pointerSet = arrow_experience.GetComponent<HelperArrow>().pointerSet;
				break;
			case 12: 
				arrow_experience.SetActive (false);
				arrow_spells.SetActive (true);
				pointer = arrow_spells;

				stepUp = arrow_spells.GetComponent<HelperArrow>().stepUp;

				topValue = arrow_spells.transform.position.y + arrow_spells.GetComponent<HelperArrow> ().topValue;
				bottomValue = arrow_spells.transform.position.y + arrow_spells.GetComponent<HelperArrow> ().bottomValue;

				moveX1 = arrow_spells.GetComponent<HelperArrow> ().moveX1;
				moveY1 = arrow_spells.GetComponent<HelperArrow> ().moveY1;
				moveZ1 = arrow_spells.GetComponent<HelperArrow> ().moveZ1;
				moveX2 = arrow_spells.GetComponent<HelperArrow> ().moveX2;
				moveY2 = arrow_spells.GetComponent<HelperArrow> ().moveY2;
				moveZ2 = arrow_spells.GetComponent<HelperArrow> ().moveZ2;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 64];
				pointerSet = arrow_spells.GetComponent<HelperArrow>().pointerSet;
				break;
			case 13: 
				helperText.text = localization.GetComponent<Localization> ().translations [language, 65];
				break;
			case 14:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 66];
				break;
			case 15:
				arrow_spells.SetActive (false);
				helperText.text = localization.GetComponent<Localization> ().translations [language, 67];
				break;
			case 16:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 68];
				break;
			case 17:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 69];
				break;
			case 18:
				dwarf.SetActive (false);
				message.SetActive (false);
				text.SetActive (false);
				// The start guide reports its close to PlayerMenus rather than GameRules.
				playerFields.GetComponent<PlayerMenus> ().EndHelper ("start");
				break;
			}
			// Incremented after every click, even past the last case; later clicks match no step
			// and change nothing else.
			counter++;
		} 
		else if (helperType == "helper_game") 
		{
			switch (counter) {
			case 1:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 73];
				break;
			case 2:
				// The lifes arrow swings from 0.01 below to 0.05 above its current y, moving
				// 0.0027 in y per step.
				arrow_lifes.SetActive (true);

				pointer = arrow_lifes;
				stepUp = false;
				topValue = arrow_lifes.transform.position.y - 0.01f;
				bottomValue = arrow_lifes.transform.position.y + 0.05f;
				moveX1 = 0.00217f;
				moveY1 = -0.0027f;
				moveZ1 = -0.00405f;
				moveX2 = -0.00217f;
				moveY2 = 0.0027f;
				moveZ2 = 0.00405f;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 4];
				pointerSet = true;
				break;
			case 3:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 71];
				break;
			case 4:
				arrow_lifes.SetActive (false);
				// Reuses arrow_touches with a smaller range than the touches guide, from 0.01
				// below to 0.02 above its y.
				arrow_touches.SetActive (true);

				pointer = arrow_touches;
				stepUp = false;
				topValue = arrow_touches.transform.position.y - 0.01f;
				bottomValue = arrow_touches.transform.position.y + 0.02f;

				moveX1 = -0.0008f;
				moveY1 = -0.00122f;
				moveZ1 = -0.00372f;
				moveX2 = 0.0008f;
				moveY2 = 0.00122f;
				moveZ2 = 0.00372f;

				helperText.text = localization.GetComponent<Localization> ().translations [language, 5];
				pointerSet = true;
				break;
			case 5:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 74];
				break;
			case 6:
				arrow_touches.SetActive (false);
				helperText.text = localization.GetComponent<Localization> ().translations [language, 72];
				// Stops Update from moving any arrow for the remaining steps.
				pointerSet = false;
				break;
			case 7:
				helperText.text = localization.GetComponent<Localization> ().translations [language, 6];
				break;
			case 8:
				dwarf.SetActive (false);
				message.SetActive (false);
				text.SetActive (false);

				// Sets isPaused to false on close, whatever value it held before.
				waveTimer.GetComponent<WaveSlider> ().isPaused = false;

				if (gameRules != null)
				{
					gameRules.GetComponent<GameRules> ().EndHelper ("helper_game");
				}
				break;
			}
			counter++;
		} 
		else if (helperType == "monster") 
		{
			// The monster and coins guides close on the first click.
			arrow_monster.SetActive (false);
			dwarf.SetActive (false);
			message.SetActive (false);
			text.SetActive (false);

			waveTimer.GetComponent<WaveSlider> ().isPaused = false;

			if (gameRules != null)
			{
				gameRules.GetComponent<GameRules> ().EndHelper ("monster");
			}
		}
		else if (helperType == "coins") 
		{
			arrow_coin.SetActive (false);
			dwarf.SetActive (false);
			message.SetActive (false);
			text.SetActive (false);

			waveTimer.GetComponent<WaveSlider> ().isPaused = false;

			if (gameRules != null)
			{
				gameRules.GetComponent<GameRules> ().EndHelper ("coins");
			}
		}
	}
}
