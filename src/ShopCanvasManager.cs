/*
 * Opens the shop canvas after refreshing store setup and disabling the buy buttons for guns
 * already bought. Closing the shop resumes time and destroys the shop cube that opened it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ShopCanvasManager : MonoBehaviour {
	GameObject shopCubeObj;
	Purchaser purchaser;

	void Start () {
		purchaser = GetComponentInChildren<Purchaser> ();
	}

	public void CloseShop(){
		Time.timeScale = 1;
		GetComponent<Canvas> ().enabled = false;
		if (shopCubeObj != null) {
			Destroy (shopCubeObj);
		}
	}


	public void OpenShop(GameObject shopCube){
		shopCubeObj = shopCube;
		purchaser.Initialize();
		purchaser.DisableButtonsForBoughtGuns ();
		GetComponent<Canvas> ().enabled = true;
	}
}
