/*
 * Represents one selectable level on the level map. At start it reads PlayerPrefs to show whether
 * the level is unlocked and how many stars were earned. A click on an unlocked level saves it as
 * the chosen level and moves the pointer and highlight onto it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	/// <summary>
	/// One-based level number: it is compared with currentLevel and, minus one, used as an index
	/// into LevelsControl.levels.
	/// </summary>
	public int level;

	public Material activeShader;
	public GameObject pointer;
	public GameObject allotment;
	public GameObject starOne;
	public GameObject starTwo;
	public GameObject starThree;
	public Material DarkMaterial;
	public Material GoldMaterial;

	Renderer rend;
	Shader shader;
	GameObject levelsControl;
	/// <summary>
	/// True only when the level is unlocked; clicks are ignored while it is false.
	/// </summary>
	bool status;

	GameObject playerFields;
	GameObject mainCanvas;

	void Start ()
	{
		mainCanvas = GameObject.Find ("Main Canvas");
		levelsControl = GameObject.Find("Levels Control");

		// Если в PlayerPrefs есть данный уровень, то кубик становится активным, иначе, продолжает оставаться неактивным
		if(PlayerPrefs.GetInt ("currentLevel") >= level)
		{
			rend = GetComponent<Renderer> ();
			rend.material = activeShader;

			status = true;
		}

		// The key is built from the level number, such as level3_stars. Values 1 to 3 turn that
		// many stars gold, and any other value leaves them unchanged.
		if (PlayerPrefs.GetInt ("level" + level + "_stars") > 0) 
		{
			switch (PlayerPrefs.GetInt ("level" + level + "_stars")) {
			case 1:
				starOne.GetComponent<Renderer> ().material = GoldMaterial;
				break;
			case 2:
				starOne.GetComponent<Renderer> ().material = GoldMaterial;
				starTwo.GetComponent<Renderer> ().material = GoldMaterial;
				break;
			case 3:
				starOne.GetComponent<Renderer> ().material = GoldMaterial;
				starTwo.GetComponent<Renderer> ().material = GoldMaterial;
				starThree.GetComponent<Renderer> ().material = GoldMaterial;
				break;
			}
		}
	}

	public void OnMouseDown() 
	{
		Debug.Log ("Main Canvas/menu" + mainCanvas.GetComponent<GameData>().aspectRatio + "/Menus/Player Fields");
		// The path depends on GameData.aspectRatio, so Player Fields is looked up again on each
		// click.
		playerFields = GameObject.Find ("Main Canvas/menu" + mainCanvas.GetComponent<GameData>().aspectRatio + "/Menus/Player Fields");

		if (playerFields.GetComponent<PlayerMenus>().popupMenu == false && status == true) 
		{
			levelsControl.GetComponent<AudioSource> ().Play ();
			PlayerPrefs.SetInt ("level", level);
			PlayerPrefs.SetInt("pointerLevel", level);
			playerFields.GetComponent<PlayerMenus> ().levelField.GetComponent<Text> ().text = level.ToString ();

			pointer.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.6695f, transform.position.z);
			allotment.transform.position = transform.position;

			// pointerLevel was just set to level, so this reads levels[level - 1]; level 3 takes
			// the y rotation of the third entry.
			allotment.transform.rotation = Quaternion.Euler (0, levelsControl.GetComponent<LevelsControl> ().levels [PlayerPrefs.GetInt ("pointerLevel") - 1].transform.eulerAngles.y, 0);
		}
	}
}
