// 替身:LeanTween 補間庫的小型替代品,只有遊戲呼叫的 scale、moveLocalY 與 setOnComplete。
// 補間在引擎替身的時鐘上一格一格地走,最後剛好停在目標上,再呼叫 setOnComplete 給的動作。
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
	public float start, time;
	public Action<float> step;//進度 0~1
	public Action onComplete;

	public LTDescr setOnComplete (Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}
}

public class LeanTween : MonoBehaviour {

	List<LTDescr> tweens = new List<LTDescr> ();

	/// <summary>
	/// Progress here always runs in a straight line from start to target, while LeanTween can shape
	/// it with an ease chosen through setEase, which this LTDescr does not offer.
	/// </summary>
	static float Lerp (float from, float to, float t) {
		return t < 1 ? from + (to - from) * t : to;
	}

	static LTDescr Add (float time, Action<float> step) {
		GameObject runner = GameObject.Find ("LeanTween");
		if (runner == null) {
			runner = new GameObject ("LeanTween");
			runner.AddComponent<LeanTween> ();
		}
		LTDescr tween = new LTDescr { start = Time.time, time = time, step = step };
		runner.GetComponent<LeanTween> ().tweens.Add (tween);
		return tween;
	}

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) {
		Transform t = gameObject.transform;
		Vector3 from = t.localScale;
		return Add (time, p => t.localScale = new Vector3 (Lerp (from.x, to.x, p), Lerp (from.y, to.y, p), Lerp (from.z, to.z, p)));
	}

	public static LTDescr moveLocalY (GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		float from = t.localPosition.y;
		return Add (time, p => t.localPosition = new Vector3 (t.localPosition.x, Lerp (from, to, p), t.localPosition.z));
	}

	void Update () {
		foreach (LTDescr tween in tweens.ToArray ()) {
			float p = Math.Min (1, (Time.time - tween.start) / tween.time);
			tween.step (p);
			if (p < 1)
				continue;
			tweens.Remove (tween);
			if (tween.onComplete != null)
				tween.onComplete ();
		}
	}
}
