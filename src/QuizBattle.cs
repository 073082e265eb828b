/*
 * Runs the quiz of one level: Examination fills the prompt and the four option labels at index
 * Question from data components on the same object. Choose scores a pick, moves Question on, and
 * either asks again or, after the fifth answer, ends the level. Three or more right out of five
 * passes; either way the battle screen is hidden, the level panel shown again and its topics
 * refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuizBattle : MonoBehaviour {

	public int Question;//第幾題
	public int InTotal;//這關答了幾題
	public int AllOO;//答對幾題
	public Text HiraganaText;//題目
	public Text[] OptionText;//四個選項
	public HpPanel Panel;
	public SoundPlayer Music;

	//答案:1~4 是 ChineseOptionsOne~Four 哪一個
	public int[] Answer = new int[]{2,3,2,4,4,1,4,3,3,2,2,4,2,1,1,3,1,4,3,2,3,3,1,2,4,3,2,1,2,3,3,4,2,1,1,2,4,2,2,3,4,4,1,2,3,1,2,1,4,1,2,4,1,3,3,2,4,2,2,1,1,3,4,2,4,4,3,3,1,1,2,1,4,3,3,1,1,4,2,4,3,2,4,2,3,4,1,2,1,1,3,3,2,4,2,2,3,1,4,4,1,2,1,1,3,3,3,4,2,3,3,1,4,2,1,2,4,4,1,3,4,1,3,2,2,3,4,1,1,1,2,1,2,4,1,3,4,4,2,1,1,4,3,3,2,4,2,4,3,1,1,4,3,1,4,2,1,1,4,3};

	//出題
	public void Examination () {
		HiraganaText.text = GetComponent<_01_Hiragana> ().Hiragana [Question];
		OptionText [0].text = GetComponent<ChineseOptionsOne> ().Option [Question];
		OptionText [1].text = GetComponent<ChineseOptionsTwo> ().Option [Question];
		OptionText [2].text = GetComponent<ChineseOptionsThree> ().Option [Question];
		OptionText [3].text = GetComponent<ChineseOptionsFour> ().Option [Question];
	}

	//選項按鈕 1~4
	public void Choose (int Option) {
		if (Option == Answer [Question]) {
			AllOO++;
			Music.PlayVoice (3);//答對
		} else {
			Music.PlayVoice (4);//答錯
		}
		InTotal++;
		Question++;
		if (InTotal < 5) {
			Examination ();
			return;
		}
		//五題答完,對三題以上過關
		if (AllOO >= 3) {
			Music.PlayVoice (5);
			// Saving only when higher keeps replays from lowering progress: with Lv 3 saved,
			// passing level 1 gives 2 and nothing is written.
			if (Panel.Lv + 1 > PlayerPrefs.GetInt ("Lv")) {
				PlayerPrefs.SetInt ("Lv", Panel.Lv + 1);//開下一關
			}
		} else {
			Music.PlayVoice (6);
		}
		gameObject.SetActive (false);
		Panel.Black2_Obj.SetActive (true);
		Panel.RefreshTopics ();
	}
}
