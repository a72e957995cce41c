// A plain stand-in for the character selection screen.
using UnityEngine;

public class DefaultCharacterSelectionScreen : MonoBehaviour {
	public void TrySelectCharacter (int index){
		Debug.Log ("TrySelectCharacter " + index);
	}
}
