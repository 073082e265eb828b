/*
 * Hands this petal back to the pool object named "SakuraPool" once recoveryTime seconds have
 * passed since it was enabled.
 */
using UnityEngine;

public class SakuraPetal : MonoBehaviour {

	private float _timer;
	public float recoveryTime = 1.2f;//多久後回收

	void OnEnable () {
		_timer = Time.time;
	}

	void Update () {
		if (Time.time > _timer + recoveryTime) {
			GameObject.Find ("SakuraPool").GetComponent<_01_ClickSakura> ().Recovery (gameObject);
		}
	}
}
