/*
 * Keeps a level button disabled and this overlay visible until PlayerPrefs holds "unlock" under
 * this object's name, or until unlockCallBack names it. UnlockThis then enables the button, hides
 * the overlay and saves the unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour {
	[SerializeField]
	private Button _parentBtn;

	private void Start(){
		if (PlayerPrefs.GetString (gameObject.name, "lock") == "unlock") {
			UnlockThis (gameObject.name);
		} else {
			_parentBtn.interactable = false;
		}
		HappyZhuanPanController.unlockCallBack += UnlockThis;
	}

	private void OnDestroy(){
		HappyZhuanPanController.unlockCallBack -= UnlockThis;
	}

	public void UnlockThis(string name){
		if (name == gameObject.name) {
			_parentBtn.interactable = true;
			gameObject.SetActive(false);
			PlayerPrefs.SetString (gameObject.name, "unlock");
		}
	}
}
