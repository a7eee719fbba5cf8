/*
 * Handles the end of a gem purchase by adding gems to whichever player display is in the current
 * scene. Start turns the camera aspect into a label that names the menu layout, and the purchase
 * handler uses that label to find the menu's Player Fields object outside game scenes.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour {
	public GameObject mainCanvas;
	private int gems;
	private GameObject playerFields;

	void Start() {
		// The aspect is width over height, scaled by 10000 and rounded: 9 by 16 gives 0.5625, that
		// is 5625, which lands in the 5610 to 5640 range and picks "9x16".
		float aspectRatio = Mathf.Round (Camera.main.aspect * 10000f);
		Debug.Log ("aspect - " + aspectRatio);
		if (aspectRatio <= 5640 && aspectRatio >= 5610) {aspectRatio_string = "9x16";}
		if (aspectRatio <= 5040 && aspectRatio >= 4980) {aspectRatio_string = "1x2";}
		if (aspectRatio <= 4770 && aspectRatio >= 4670) {aspectRatio_string = "9x19";}
		if (aspectRatio <= 4900 && aspectRatio >= 4800) {aspectRatio_string = "9x18.5";}
		if (aspectRatio <= 4650 && aspectRatio >= 4600) {aspectRatio_string = "9x19.5";}
		// The ranges do not overlap, and any aspect outside them keeps the default "9x16".
		if (aspectRatio <= 6350 && aspectRatio >= 6200) {aspectRatio_string = "10x16";}
	}

	private Scene m_Scene;
	private string sceneName;
	private string aspectRatio_string = "9x16";
	public void PurchaseManager_OnPurcahseConsumable(PurchaseEventArgs args) {
		m_Scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
		sceneName = m_Scene.name;
		Debug.Log ("sceneName - " + sceneName);
		// A case-sensitive search, so scenes whose name contains "game" add gems through Player
		// and all others through PlayerMenus.
		if (sceneName.IndexOf ("game") != -1) {
			playerFields = GameObject.Find ("Player Fields");
			// Only the four known product ids add gems; any other id adds nothing but is still
			// logged below.
			if (args.purchasedProduct.definition.id == "gems_10") {
				Debug.Log ("gems add + 10");
				playerFields.GetComponent<Player>().UpdateGems(10,true);  
			}
			if (args.purchasedProduct.definition.id == "gems_22") {
				Debug.Log ("gems add + 22");
				playerFields.GetComponent<Player>().UpdateGems(22,true);  
			}
			if (args.purchasedProduct.definition.id == "gems_60") {
				Debug.Log ("gems add + 60");
				playerFields.GetComponent<Player>().UpdateGems(60,true);  
			}
			if (args.purchasedProduct.definition.id == "gems_130") {
				Debug.Log ("gems add + 130");
				playerFields.GetComponent<Player>().UpdateGems(130,true);  
			}
		} else {	
			Debug.Log("Main Canvas/menu" + aspectRatio_string + "/Menus/Player Fields");
			// The path depends on aspectRatio_string, so it assumes Start has already run in this
			// scene.
			playerFields = GameObject.Find ("Main Canvas/menu" +  aspectRatio_string + "/Menus/Player Fields");
			if (args.purchasedProduct.definition.id == "gems_10") {
				Debug.Log ("gems add + 10");
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(10);  
			}
			if (args.purchasedProduct.definition.id == "gems_22") {
				Debug.Log ("gems add + 22");
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(22);  
			}
			if (args.purchasedProduct.definition.id == "gems_60") {
				Debug.Log ("gems add + 60");
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(60);  
			}
			if (args.purchasedProduct.definition.id == "gems_130") {
				Debug.Log ("gems add + 130");
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(130);  
			}
		}
		Debug.Log (string.Format("You purchase: {0} - Consumable", new object[] { args.purchasedProduct.definition.id }));
	}

	private void PurchaseManager_OnPurcahseNonConsumable(PurchaseEventArgs args) {

	}
}
