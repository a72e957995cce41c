// The start, doing the engine's part: Build() makes the scene, Main sends it typed presses.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static GameObject Build (){
		GameObject root = new GameObject ("HappyZhuanPan");
		// Starting inactive makes the SetActive(true) at the end a real turn to active, so Awake
		// and OnEnable of the root's components run only after all the fields below are set.
		root.SetActive (false);
		HappyZhuanPanController wheel = root.AddComponent<HappyZhuanPanController> ();
		root.AddComponent<ExternalAndroidController> ();
		GameObject bg = Make ("bg", root), zhuanpanList = Make ("zhuanpanList", bg), tipsPage = Make ("TipsPage", root);
		Make ("tips", tipsPage, "text-01", "text-02", "text-03");
		Make ("btns", tipsPage, "yes", "yes-v");
		// Tree skips inactive objects, so the tips page stays off the printed screen until
		// something activates it.
		tipsPage.SetActive (false);
		for (int level = 1; level <= 3; level++) {
			Button button = Make ("Level" + level, root).AddComponent<Button> ();
			// Each lock's private _parentBtn is its own button, and Tree prints a button that is
			// not interactable as, say, Level2[locked](Lock2).
			Set (Make ("Lock" + level, button.gameObject).AddComponent<UnlockLevel> (), "_parentBtn", button);
		}
		// Set by Unity's scene loading, before the root turns active.
		Set (wheel, "_bg", bg.transform);
		Set (wheel, "_zhuanpan", Make ("zhuanpan", zhuanpanList).transform);
		Set (wheel, "_zhuanpanList", zhuanpanList.transform);
		Set (wheel, "_nextTo", Make ("nextTo", bg).transform);
		Set (wheel, "_getBad", Make ("getBad", bg).AddComponent<Image> ().transform);
		Set (wheel, "_getBadSprites", Enumerable.Range (0, 3).Select (i => new Sprite { name = "prize" + i }).ToArray ());
		Set (wheel, "_showAdMassageWindow", Make ("adMessageWindow", root));
		wheel.TipsPage = tipsPage;
		wheel._dcss = Make ("characterSelection", root).AddComponent<DefaultCharacterSelectionScreen> ();
		// Components wake in the order they were added, so the wheel's Awake runs before the
		// bridge's Awake sets ExternalAndroidController.Inter.
		root.SetActive (true);
		return root;
	}

	// With empty children of the given names.
	private static GameObject Make (string name, GameObject parent, params string[] children){
		GameObject made = new GameObject (name);
		made.transform.SetParent (parent.transform);
		foreach (string child in children) {
			Make (child, made);
		}
		return made;
	}

	private static void Set (object target, string field, object value){
		// A field name the type lacks makes GetField return null, and this line then throws.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}

	// Angle, prize and the active objects, locked levels marked.
	public static string Screen (GameObject root){
		Transform bg = root.transform.Find ("bg");
		// The angle is rounded to whole degrees, so 99.6 prints as 100, and a missing sprite reads
		// as none.
		return "angle " + bg.Find ("zhuanpanList").Find ("zhuanpan").eulerAngles.z.ToString ("0") + " | prize " + (bg.Find ("getBad").GetComponent<Image> ().sprite?.name ?? "none") + " | " + Tree (root.transform);
	}

	private static string Tree (Transform node){
		string[] children = node.Cast<Transform> ().Where (child => child.gameObject.activeSelf).Select (Tree).ToArray ();
		return node.gameObject.name + (node.GetComponent<Button> ()?.interactable == false ? "[locked]" : "") + (children.Any () ? "(" + string.Join (" ", children) + ")" : "");
	}

	// "wait N" runs N seconds; any other line, "Method [argument]", is a press.
	public static void Main (){
		GameObject root = Build ();
		// Starting from an empty line prints the first screen before any input, and the null that
		// ReadLine gives at the end of input stops the loop.
		for (string line = ""; line != null; line = Console.ReadLine ()) {
			string[] words = line.Split (' ');
			if (words [0] == "wait") {
				Time.RunFrames (float.Parse (words [1]));
			} else if (line != "") {
				// A second word that parses as an int is passed as an int and any other as a
				// string, as in ShowAdMessage Lock2; the stub picks the method by that argument's
				// type.
				root.SendMessage (words [0], words.Length < 2 ? null : int.TryParse (words [1], out int number) ? number : words [1]);
			}
			// Three more frames after each line let Start, Update and any coroutines that are due
			// act before the screen prints.
			Time.RunFrames (3 * Time.deltaTime);
			Console.WriteLine (Screen (root));
		}
	}
}
