// 遊戲的起點:替 Unity 引擎做事。照場景建出物件、跑每一格、讀玩家的指令、印出畫面。
// 遊戲規則都在 src/,這裡沒有。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene.Build creates the game's objects as a parent tree and wires their public fields to one
/// another, recording every screen in Screens. Tap then drives a named button the way a pointer
/// would, and Show prints what is active. Program.Main builds once and runs 0.1 seconds so each
/// component gets Awake, OnEnable and Start. It then handles one console command at a time, always
/// running another 0.1 seconds before printing. GameObject.Find and Show see only active objects,
/// so what Tap can reach depends on which screens the game has turned on.
/// </summary>
public static class Scene {

	/// <summary>
	/// Show treats exactly these objects as screens; Build clears the list first, so building again
	/// after Engine.Reset drops the destroyed ones.
	/// </summary>
	public static List<GameObject> Screens = new List<GameObject> ();//各個畫面

	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	static GameObject Screen (string name, bool active, GameObject parent = null) {
		GameObject g = Make (name, parent, active);
		Screens.Add (g);
		return g;
	}

	static Text Label (string name, GameObject parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	//每個按鈕都有 _03_ButtonMove
	static Button Tapper (string name, GameObject parent, Action onClick) {
		GameObject g = Make (name, parent);
		g.AddComponent<Image> ();
		g.AddComponent<_03_ButtonMove> ();
		Button b = g.AddComponent<Button> ();
		b.onClick = onClick;
		return b;
	}

	//建出場景裡的物件,像場景載入時一樣接好欄位
	public static void Build () {
		Screens.Clear ();
		SoundPlayer music = Make ("Music", null).AddComponent<SoundPlayer> ();
		music.Source = music.gameObject.AddComponent<AudioSource> ();
		// The stub AudioSource prints a clip's name, so naming the clips 0 to 7 makes a played
		// clip show up as its index.
		music.Voice = Enumerable.Range (0, 8).Select (i => new AudioClip { name = "" + i }).ToArray ();//空白的音效

		//標題
		GameObject title = Screen ("Title", true);
		title.AddComponent<Animator> ().enabled = false;
		_01_Hajimaru hajimaru = title.AddComponent<_01_Hajimaru> ();
		hajimaru.Music = music;
		hajimaru.Interface_Obj = title;
		hajimaru.Logo_Obj = Make ("Logo", title);
		hajimaru.Black_Obj = Screen ("Cover", true);
		// Sent before any frame has run, so every MonoBehaviour on the Start button gets MoveUp
		// ahead of its own Awake and Start.
		Tapper ("Start", title, hajimaru.Hajime).gameObject.SendMessage ("MoveUp");//標題動畫的事件

		//體力條
		GameObject bar = hajimaru.HPBar_Obj = Screen ("HPBar", false, title);
		HpPanel panel = bar.AddComponent<HpPanel> ();
		panel.Music = music;
		panel.HPText = Label ("HPText", bar);
		panel.HPTime = Label ("HPTime", bar);
		panel.HPImage = Make ("HPFill", bar).AddComponent<Image> ();
		Tapper ("Menu", bar, panel.OpenBlack);
		Tapper ("Levels", bar, panel.OpenBlack2);
		Tapper ("Shop", bar, panel.OpenBlack3);

		//選單
		GameObject menu = panel.Black_Obj = Screen ("MenuPanel", false);
		Tapper ("Facebook", menu, panel.FB);
		Tapper ("GooglePlay", menu, panel.GJOn);
		Tapper ("Exit", menu, panel.Exit);
		Tapper ("CloseMenu", menu, panel.OpenClose);

		//選關
		GameObject levels = panel.Black2_Obj = Screen ("LevelPanel", false);
		panel.TopicPage = Label ("Page", levels);
		panel.TopicAnimator = levels.AddComponent<Animator> ();
		panel.PageButtons = new Button[] { Tapper ("Next", levels, panel.TopicAdd), Tapper ("Prev", levels, panel.TopicNoAdd) };
		Action[] enter = { panel.GoToTheLevel01, panel.GoToTheLevel02, panel.GoToTheLevel03, panel.GoToTheLevel04 };
		panel.TopicLantern = new Button[4];
		panel.LAnim = new Animator[4];
		panel.TopicText = new Text[4];
		for (int i = 0; i < 4; i++) {
			panel.TopicLantern [i] = Tapper ("Lantern" + (i + 1), levels, enter [i]);
			panel.LAnim [i] = panel.TopicLantern [i].gameObject.AddComponent<Animator> ();
			panel.TopicText [i] = Label ("Number" + (i + 1), panel.TopicLantern [i].gameObject);
		}
		Tapper ("CloseLevels", levels, panel.OpenClose2);
		// Nested in the level panel, so closing that panel also hides NoHP.
		panel.NoHP = Screen ("NoHP", false, levels);
		panel.NoHP.AddComponent<Animator> ();

		//商店
		GameObject shop = panel.Black3_Obj = Screen ("ShopPanel", false);
		Tapper ("Video", shop, shop.AddComponent<AdmobGet> ().ShowButton);
		Tapper ("CloseShop", shop, panel.OpenClose3);

		//關卡畫面
		GameObject battle = panel.BattelLevel = Screen ("BattlePanel", false);
		QuizBattle quiz = battle.AddComponent<QuizBattle> ();
		quiz.Panel = panel;
		quiz.Music = music;
		// QuizBattle reads the prompt and option lists with its own GetComponent, so these must
		// sit on the same object.
		battle.AddComponent<_01_Hiragana> ();
		battle.AddComponent<ChineseOptionsOne> ();
		battle.AddComponent<ChineseOptionsTwo> ();
		battle.AddComponent<ChineseOptionsThree> ();
		battle.AddComponent<ChineseOptionsFour> ();
		panel.LvText = Label ("LvText", battle);
		quiz.HiraganaText = Label ("Hiragana", battle);
		quiz.OptionText = new Text[4];
		for (int i = 0; i < 4; i++) {
			// A fresh copy per pass: a lambda capturing i itself would see 4 after the loop and
			// call Choose (5) for every option.
			int option = i + 1;
			quiz.OptionText [i] = Label ("OptionText" + option, Tapper ("Option" + option, battle, () => quiz.Choose (option)).gameObject);
		}

		//點擊的櫻花,prefab 不在場景裡
		GameObject petal = Engine.Prefab (new GameObject ("Sakura"));
		petal.AddComponent<SakuraPetal> ();
		Make ("SakuraPool", null).AddComponent<_01_ClickSakura> ().Sakura = petal;

		//橫幅廣告
		AdmobBar banner = Make ("Banner", null).AddComponent<AdmobBar> ();
		banner.adUnitId = "banner-unit-id";
		banner.position = AdPosition.Bottom;
	}

	//點按鈕:跟 Unity 的事件系統一樣先按下再放開,可以點才執行動作
	public static void Tap (string name) {
		// Find sees only active objects, so a button on a hidden screen is reported as not shown
		// and nothing is pressed.
		GameObject g = GameObject.Find (name);
		Button button = g == null ? null : g.GetComponent<Button> ();
		if (button == null) {
			Console.WriteLine ("no button shown: " + name);
			return;
		}
		_03_ButtonMove move = g.GetComponent<_03_ButtonMove> ();
		move.OnPointerDown (null);
		// The 0.1 seconds between press and release let the press tween run before the button is
		// let go.
		Engine.Run (0.1f);
		move.OnPointerUp (null);
		// Checked after the release, so a locked button still gets both pointer calls and only its
		// action is skipped.
		if (button.interactable)
			button.onClick ();
	}

	static void Line (string label, Func<GameObject, string> item) {
		string[] items = Engine.scene.Where (g => g.activeInHierarchy).Select (item).Where (s => s != null).ToArray ();
		if (items.Length > 0)
			Console.WriteLine (label + string.Join (" | ", items));
	}

	//印出畫面上看得到的東西
	public static void Show () {
		Line ("screens: ", g => Screens.Contains (g) ? g.name : null);
		Line ("texts:   ", g => g.GetComponent<Text> () is Text t ? t.text : null);
		Line ("fill:    ", g => g.GetComponent<Image> () is Image i && g.GetComponent<Button> () == null ? g.name + " " + i.fillAmount : null);
		// A red channel below 1 counts as dimmed, as with locked lanterns at 0.6.
		Line ("dim:     ", g => g.GetComponent<Image> () is Image i && i.color.r < 1 ? g.name : null);
		Line ("locked:  ", g => g.GetComponent<Button> () is Button b && !b.interactable ? g.name : null);
		Line ("anims:   ", g => g.GetComponent<Animator> () is Animator a ? g.name + " " + (a.enabled ? a.state ?? "on" : "off") : null);
		Line ("petals:  ", g => g.GetComponent<SakuraPetal> () != null ? "" + g.transform.position : null);
	}
}

public static class Program {

	public static void Main () {
		Scene.Build ();
		Engine.Run (0.1f);
		Scene.Show ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// Accepted commands are wait seconds, click x y in screen pixels, quit, or any other
			// word taken as a button name.
			string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			if (word [0] == "quit")
				break;
			if (word [0] == "wait")
				Engine.Run (float.Parse (word [1], CultureInfo.InvariantCulture));
			else if (word [0] == "click")
				Engine.Click (float.Parse (word [1], CultureInfo.InvariantCulture), float.Parse (word [2], CultureInfo.InvariantCulture));
			else
				Scene.Tap (word [0]);
			// Every command ends with 0.1 seconds more, so effects it started have run before the
			// screen is printed.
			Engine.Run (0.1f);
			Scene.Show ();
		}
	}
}
