/*
 * Runs the main menu: a stamina (HP) counter that refills over time, an eight-page level picker
 * with four lantern buttons per page, and the panels for levels, the shop and the exit. All
 * progress lives in PlayerPrefs under "Lv", "HP", "Second" and "Start", so it survives restarts.
 * Start seeds these keys on first run, draws the HP bar, and starts a one-second timer that
 * refills HP. Each level button spends 20 HP, sets up the QuizBattle on BattelLevel with that
 * level's question offset, and calls Examination.
 */
using UnityEngine;
using UnityEngine.UI;


public class HpPanel : MonoBehaviour {

	public int HPValue;//HP數值
	public Text HPText;//體力文字
	public Image HPImage;//數值
	public Text HPTime;//再來幾秒
	public GameObject NoHP;//怎麼體力不夠呢


	public GameObject Black_Obj;
	public SoundPlayer Music;


	//設定
	private int Page;
	//連結
	public Animator[] LAnim;//Lantern(燈籠)的動畫
	public Animator TopicAnimator;//Lantern(燈籠)上方的背景
	public Button[] PageButtons;//換頁系統
	public GameObject Black2_Obj;//開啟關卡
	public GameObject Black3_Obj;//商店
	public Text[] TopicText;//題目關卡
	public Button[] TopicLantern;//關卡按鈕
	public Text TopicPage;//頁數
	public GameObject BattelLevel;//關卡畫面
	public Text LvText;//關卡數字
	/// <summary>
	/// Holds the level most recently started by one of the GoToTheLevel methods, from 1 to 32.
	/// </summary>
	public int Lv;

	// Use this for initialization
	void Start () {
		//開始-讀取
		if (PlayerPrefs.GetInt ("Start") == 0) {
			// GetInt returns 0 for a missing key, so this block runs only on the first launch and
			// then sets "Start" to 1 so it won't run again.
			PlayerPrefs.SetInt ("Lv", 1);//關卡
			PlayerPrefs.SetInt ("HP", 100);//HP數
			PlayerPrefs.SetInt ("Second", 15);//補充HP
			PlayerPrefs.SetInt ("Start", 1);//已初始化
		}
		HPCalculation ();
		Page = 1;
		RefreshTopics ();
		// The first call comes after 1 second, then once per second for as long as this component
		// is active.
		InvokeRepeating ("HPsecond", 1, 1);//HP呼叫
	}



	//*******************************讀取體力系統*******************************
	public void HPCalculation(){
HPText.text="體力 "+PlayerPrefs.GetInt ("HP");
HPTime.text="還有 "+PlayerPrefs.GetInt ("Second")+" 秒";
// The float cast prevents integer division. For example, HP 55 gives a fill of 0.55, where plain
// integer division would give 0.
HPImage.fillAmount = PlayerPrefs.GetInt ("HP") /(float)100;
	}

	//*******************************恢復體力系統*******************************
	void HPsecond(){
		// At full HP the countdown stops without being reset, so it carries on from where it
		// stopped once HP drops below 100.
		if (PlayerPrefs.GetInt ("HP") >= 100) {
			//如果體力超過100
		} else {
			// The countdown is stored in PlayerPrefs, so it is kept between sessions but only
			// advances while this menu is running. Example: HP 99 and Second 1 becomes Second 0,
			// then HP 100 and Second 15. Refilling from 0 to 100 takes 100 × 15 = 1500 seconds.
			PlayerPrefs.SetInt ("Second",PlayerPrefs.GetInt ("Second") - 1);//恢復倒數
			if (PlayerPrefs.GetInt ("Second") < 1) {
				//如果體力還沒滿
				if (PlayerPrefs.GetInt ("HP") >= 100) {
					PlayerPrefs.SetInt ("Second",15);//重設倒數
				} else {
					PlayerPrefs.SetInt ("HP",PlayerPrefs.GetInt ("HP")+1);//體力+1
					PlayerPrefs.SetInt ("Second",15);//重設倒數
				}
			}
		}

		HPCalculation ();
	}



	public void OpenBlack(){
		Black_Obj.gameObject.SetActive (true);
		Music.PlayVoice(0);
	}

	public void OpenClose(){
		Black_Obj.gameObject.SetActive (false);

		Music.PlayVoice(0);
	}
		
	//*******************************關卡換頁&開啟*******************************
	//往下一頁
	public void TopicAdd(){
		Page++;
		RefreshTopics ();
		Music.PlayVoice(0);
	}
	//往上一頁
	public void TopicNoAdd(){
		Page--;
		RefreshTopics ();
		Music.PlayVoice(0);
	}
	public void RefreshTopics(){


		// Page is kept within 1 to 8 only by these buttons: index 0 (next page) turns off at page
		// 8 and index 1 (previous page) turns off at page 1.
		if (Page >= 8) {
			PageButtons [0].interactable = false;
		} else {
			PageButtons [0].interactable = true;
		}
		if (Page <= 1) {
			PageButtons [1].interactable = false;
		} else {
			PageButtons [1].interactable = true;
		}


		TopicPage.text = Page+"/8";


		// Restarts the background animation from time 0 on every refresh.
		TopicAnimator.Play("T",0,0);


		for (int slot = 0; slot < 4; slot++) {
			// The level number is (Page-1)*4 + slot + 1. For example, page 3, slot 1 (the second) is
			// level 10.
			TopicText [slot].text = ""+((Page - 1) * 4 + (slot + 1));
			LAnim [slot].Play ("AnimLantern", 0,0);//光亮
			// The saved "Lv" is compared with each slot's level. Lower levels are bright and
			// clickable, the equal level is grey but clickable, and higher ones are grey and
			// locked. For example, with Lv 6 on page 2 (levels 5 to 8): 5 is bright, 6 is grey and
			// open, and 7 and 8 are locked.
			if (PlayerPrefs.GetInt ("Lv") > (Page - 1) * 4 + (slot + 1)) {//已開啟的
				TopicLantern [slot].interactable = true;
				TopicLantern [slot].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			} else if (PlayerPrefs.GetInt ("Lv") == (Page - 1) * 4 + (slot + 1)) {//可開啟的
				TopicLantern [slot].interactable = true;
				TopicLantern [slot].GetComponent<Image> ().color = new Color (0.6f, 0.6f, 0.6f, 1);
			} else {//未開啟的
				TopicLantern [slot].interactable = false;//無法點擊
				TopicLantern [slot].GetComponent<Image> ().color = new Color (0.6f, 0.6f, 0.6f, 1);
			}
		}
	}
	//*******************************關卡與商店選擇系統*******************************
	public void OpenBlack2(){
		Black2_Obj.gameObject.SetActive (true);

		Music.PlayVoice(0);
	}



	public void OpenClose2(){
		// Closing the level panel also hides the not-enough-HP message that a failed level start
		// may have left visible.
		NoHP.gameObject.SetActive (false);
		Black2_Obj.gameObject.SetActive (false);
		Music.PlayVoice(0);
	}
	//*******************************商店*******************************
	public void OpenBlack3(){
		Black3_Obj.gameObject.SetActive (true);

		Music.PlayVoice(0);
	}

	public void OpenClose3(){
		Black3_Obj.gameObject.SetActive (false);
		// Redraws the HP display from the saved value when the shop closes.
		HPCalculation ();
		Music.PlayVoice(0);
	}


	//FB 網站點擊
	public void FB(){
		Music.PlayVoice(0);
		Application.OpenURL("https://www.facebook.com/examplestudio/");

	}


	//GOOGLE PLAY 網站點擊
	public void GJOn(){
		
		Music.PlayVoice(0);
		Application.OpenURL("https://goo.gl/ExampleLink");

	}


	public void Exit(){
		Music.PlayVoice(0);
		// Application.Quit has no effect in the Unity editor, only in a built player.
		Application.Quit();
	}



	//*******************************關卡開始*******************************

	//關卡01
	public void GoToTheLevel01(){
		// Exactly 20 HP is enough. At 19 or less the HP-warning sound (voice 7) plays and the NoHP
		// panel animates instead.
		if (PlayerPrefs.GetInt ("HP") >= 20) {
			Music.PlayVoice(1);
			PlayerPrefs.SetInt ("HP",PlayerPrefs.GetInt ("HP") - 20);
		
			HPCalculation ();
			LvText.text = "第 " + ((Page - 1) * 4 + 1) + " 關";
			Lv = (Page - 1) * 4 + 1;
			Black2_Obj.gameObject.SetActive (false);
			BattelLevel.gameObject.SetActive (true);
			// Question offsets are 5 apart per slot and 20 apart per page. Page 1 slot 1 gives 0,
			// and level 10 (page 3, slot 2) gives 40 + 5 = 45. Question and both counters must be
			// set before Examination is called.
			BattelLevel.GetComponent<QuizBattle> ().Question = (Page - 1) * 20;
			BattelLevel.GetComponent<QuizBattle> ().InTotal = 0;
			BattelLevel.GetComponent<QuizBattle> ().AllOO = 0;
			BattelLevel.GetComponent<QuizBattle> ().Examination ();
		} else {
			Music.PlayVoice(7);
			NoHP.gameObject.SetActive (true);
			NoHP.GetComponent<Animator> ().Play ("Not", 0,0);
		}
	}

	//關卡02
	public void GoToTheLevel02(){
		// Same flow as GoToTheLevel01, for the second slot, with a question offset of +5.
		if (PlayerPrefs.GetInt ("HP") >= 20) {
			Music.PlayVoice(1);
			PlayerPrefs.SetInt ("HP",PlayerPrefs.GetInt ("HP") - 20);

			HPCalculation ();
			LvText.text = "第 " + ((Page - 1) * 4 + 2) + " 關";
			Lv = (Page - 1) * 4 + 2;
			Black2_Obj.gameObject.SetActive (false);
			BattelLevel.gameObject.SetActive (true);
			BattelLevel.GetComponent<QuizBattle> ().Question = (Page - 1) * 20 + 5;
			BattelLevel.GetComponent<QuizBattle> ().InTotal = 0;
			BattelLevel.GetComponent<QuizBattle> ().AllOO = 0;
			BattelLevel.GetComponent<QuizBattle> ().Examination ();
		} else {
			Music.PlayVoice(7);
			NoHP.gameObject.SetActive (true);
			NoHP.GetComponent<Animator> ().Play ("Not", 0,0);
		}
	}


	//關卡03
	public void GoToTheLevel03(){
		// Same flow for the third slot, with a question offset of +10.
		if (PlayerPrefs.GetInt ("HP") >= 20) {
			Music.PlayVoice(1);
			PlayerPrefs.SetInt ("HP",PlayerPrefs.GetInt ("HP") - 20);

			HPCalculation ();
			LvText.text = "第 " + ((Page - 1) * 4 + 3) + " 關";
			Lv = (Page - 1) * 4 + 3;
			Black2_Obj.gameObject.SetActive (false);
			BattelLevel.gameObject.SetActive (true);
			BattelLevel.GetComponent<QuizBattle> ().Question = (Page - 1) * 20 + 10;
			BattelLevel.GetComponent<QuizBattle> ().InTotal = 0;
			BattelLevel.GetComponent<QuizBattle> ().AllOO = 0;
			BattelLevel.GetComponent<QuizBattle> ().Examination ();
		} else {
			Music.PlayVoice(7);
			NoHP.gameObject.SetActive (true);
			NoHP.GetComponent<Animator> ().Play ("Not", 0,0);
		}
	}


	//關卡04
	public void GoToTheLevel04(){
		// Same flow for the fourth slot, with a question offset of +15.
		if (PlayerPrefs.GetInt ("HP") >= 20) {
			Music.PlayVoice(1);
			PlayerPrefs.SetInt ("HP",PlayerPrefs.GetInt ("HP") - 20);

			HPCalculation ();
			LvText.text = "第 " + ((Page - 1) * 4 + 4) + " 關";
			Lv = (Page - 1) * 4 + 4;
			Black2_Obj.gameObject.SetActive (false);
			BattelLevel.gameObject.SetActive (true);
			BattelLevel.GetComponent<QuizBattle> ().Question = (Page - 1) * 20 + 15;
			BattelLevel.GetComponent<QuizBattle> ().InTotal = 0;
			BattelLevel.GetComponent<QuizBattle> ().AllOO = 0;
			BattelLevel.GetComponent<QuizBattle> ().Examination ();
		} else {
			Music.PlayVoice(7);
			NoHP.gameObject.SetActive (true);
			NoHP.GetComponent<Animator> ().Play ("Not", 0,0);
		}
		
	}

}
