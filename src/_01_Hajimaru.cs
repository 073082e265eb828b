/*
 * Hides the black cover one second after the scene starts. When Hajime is called, it starts the
 * title animation, plays voice 2, and shows the HP bar 1.2 seconds later through the Appear
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class _01_Hajimaru : MonoBehaviour {

	public GameObject Interface_Obj;//標題動畫處理
	public GameObject Logo_Obj;//Logo動畫處理
	public GameObject Black_Obj;//淡出處理
	public GameObject HPBar_Obj;//HP處理
	public SoundPlayer Music;//音樂處理

	void Start () {
		Invoke ("BlackClose",1.0f);//1秒後關閉
	}

	void BlackClose(){
		Black_Obj.gameObject.SetActive (false);//關閉
	}

	//動畫效果
	public void Hajime(){
		Interface_Obj.GetComponent<Animator> ().enabled = true;//動畫
		Music.PlayVoice(2);

		// The coroutine is started by its name, so renaming Appear requires changing this string
		// too.
		StartCoroutine ("Appear");//HP
	}
	IEnumerator Appear(){
		yield return new WaitForSeconds (1.2f);//過1.2秒後

		HPBar_Obj.gameObject.SetActive (true);//亮出
	}


}
