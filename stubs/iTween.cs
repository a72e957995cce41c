// A small working replacement for the iTween asset: RotateTo about z, eased out elastic.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic }

	private Hashtable _args;
	private float _from, _change, _elapsed;

	public static Hashtable Hash (params object[] args){
		Hashtable hash = new ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	// To "z" the shorter way round over "time", then sends "oncomplete".
	public static void RotateTo (GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween> ();
		tween._args = args;
		tween._from = target.transform.eulerAngles.z;
		tween._change = (((float)args ["z"] - tween._from) % 360 + 540) % 360 - 180;
	}

	private void Update (){
		if (_args != null) {
			float t = Math.Min ((_elapsed += Time.deltaTime) / (float)_args ["time"], 1);
			// easeOutElastic, ending on "z" itself.
			transform.eulerAngles = new Vector3 { z = t < 1 ? _from + _change * (float)(1 - Math.Pow (2, -10 * t) * Math.Cos (t * 2 * Math.PI / 0.3)) : (float)_args ["z"] };
			if (t == 1) {
				((GameObject)_args ["oncompletetarget"]).SendMessage ((string)_args ["oncomplete"]);
				_args = null;
			}
		}
	}
}
