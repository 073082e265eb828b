/*
 * Keeps a queue of inactive petals and, on each left mouse click, places one at the clicked world
 * point. Petals put back through Recovery are deactivated and queued again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class _01_ClickSakura : MonoBehaviour {

	public GameObject Sakura;//櫻花物件
	public int initailsize = 3;//初始數量
	private Queue<GameObject> _pool = new Queue<GameObject> ();//物件池

	void Awake () {
		for (int count = 0; count < initailsize; count++) {
			GameObject petal = Instantiate<GameObject> (Sakura);
			_pool.Enqueue (petal);
			petal.SetActive (false);
		}
	}

	//從物件池取出
	public void ReUse (Vector3 position, Quaternion rotation) {
		if (_pool.Count > 0) {
			GameObject reused = _pool.Dequeue ();
			reused.transform.position = position;
			reused.transform.rotation = rotation;
			reused.SetActive (true);
		} else {
			// When the queue is empty, a new petal is created active but not queued. It joins the
			// pool only when its own timer later passes it to Recovery, so the pool can grow.
			GameObject petal = Instantiate<GameObject> (Sakura);
			petal.transform.position = position;
			petal.transform.rotation = rotation;
		}
	}

	//放回物件池
	public void Recovery (GameObject recovery) {
		_pool.Enqueue (recovery);
		recovery.SetActive (false);
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// The depth is fixed at -7, whatever depth ScreenToWorldPoint returns.
			Vector2 clickPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			ReUse (new Vector3 (clickPoint.x, clickPoint.y, -7f), transform.rotation);
		}
	}
}
