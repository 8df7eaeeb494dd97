// Stands in for the iTween asset: Hash, and ValueTo as a linear tween that sends "onupdate" to the target each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float from, to, time, elapsed;
	string onupdate;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo (GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onupdate = (string)args["onupdate"];
	}

	void Update () {
		elapsed += Time.deltaTime;
		// This stub is linear; iTween eases with easeOutExpo by default.
		gameObject.SendMessage(onupdate, Mathf.Lerp(from, to, elapsed / time));
		if (elapsed >= time) enabled = false;
	}
}
