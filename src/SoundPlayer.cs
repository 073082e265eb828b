using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	//0 按鈕 1 進關卡 2 標題開始 3 答對 4 答錯 5 過關 6 失敗 7 體力不夠
	public AudioClip[] Voice;//音效
	public AudioSource Source;//播放器

	//播放音效
	public void PlayVoice (int index) {
		Source.PlayOneShot (Voice [index]);
	}
}
