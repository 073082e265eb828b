/*
 * Each test gets a fresh constructor run, which resets the engine, wipes the saved prefs, sends
 * console output into Log, and builds and runs the example scene for 0.1 seconds. Tests then drive
 * it with Scene.Tap and Engine.Click and check either printed lines, counted by Said, or state
 * read through GameObject.Find. Every helper tap is followed by 0.1 seconds of frames so the game
 * has reacted before the next step. Find sees only active objects, so Shown doubles as a
 * visibility check.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Xunit;

//替身的狀態是靜態的,測試一個一個跑
[assembly: CollectionBehavior (DisableTestParallelization = true)]

//每個測試從空場景、清空的 PlayerPrefs 開始,用 example 的場景
public class JobTests {

	StringWriter Log = new StringWriter ();

	public JobTests () {
		// Console.SetOut comes before Build, so the banner line printed on the first frame lands
		// in Log, as the banner tests expect.
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Console.SetOut (Log);
		Scene.Build ();
		Engine.Run (0.1f);
	}

	//標題 → 體力條;給 lv 時當作已經玩過
	void Open (int lv = 0, int hp = 100) {
		if (lv > 0) {
			PlayerPrefs.SetInt ("Start", 1);
			PlayerPrefs.SetInt ("Lv", lv);
			PlayerPrefs.SetInt ("HP", hp);
			PlayerPrefs.SetInt ("Second", 15);
		}
		Tap ("Start");
		// With the 0.2 seconds inside Tap, this waits about 1.4 seconds, past the point where the
		// first test sees HPBar appear.
		Engine.Run (1.2f);
	}

	void Tap (params string[] names) {
		foreach (string name in names) {
			Scene.Tap (name);
			Engine.Run (0.1f);
		}
	}

	//選意思是 meaning 的選項
	void Answer (params string[] meanings) {
		foreach (string meaning in meanings)
			Tap ("Option" + Enumerable.Range (1, 4).First (i => Text ("OptionText" + i) == meaning));
	}

	static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	static Button Button (string name) {
		return GameObject.Find (name).GetComponent<Button> ();
	}

	int Said (string what) {
		// Split gives one more piece than there are matches, so two occurrences of the text give
		// three pieces and a count of 2.
		return Log.ToString ().Split (what).Length - 1;
	}

	void Forget () {
		Log.GetStringBuilder ().Clear ();
	}

	static int Petals () {
		return Engine.scene.Count (g => g.activeInHierarchy && g.GetComponent<SakuraPetal> () != null);
	}

	[Fact]
	public void TitleHidesTheCoverAndShowsTheHPBarAfterStart () {
		Assert.True (Shown ("Cover"));
		Engine.Run (1);
		Assert.False (Shown ("Cover"));
		Tap ("Start");
		Assert.True (GameObject.Find ("Title").GetComponent<Animator> ().enabled);
		Assert.Equal (1, Said ("[sound] 2"));
		Engine.Run (0.9f);
		Assert.False (Shown ("HPBar"));
		// Counting the 0.2 seconds of the Tap helper, HPBar is still hidden about 1.1 seconds
		// after the press and shown by about 1.3.
		Engine.Run (0.2f);
		Assert.True (Shown ("HPBar"));
	}

	[Fact]
	public void StaminaStartsFullStopsThereRefillsOnePerFifteenSecondsAndIsKept () {
		Open ();
		Assert.Equal ("體力 100", Text ("HPText"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Lv"));
		Engine.Run (3);
		Assert.Equal ("還有 15 秒", Text ("HPTime"));
		// Lowering HP to 98 shows the refill: 15 seconds later it is 99, the timer has started
		// over at 15, and the fill is 99 / 100 = 0.99.
		PlayerPrefs.SetInt ("HP", 98);
		Engine.Run (15);
		Assert.Equal ("體力 99", Text ("HPText"));
		Assert.Equal ("還有 15 秒", Text ("HPTime"));
		Assert.Equal (0.99f, GameObject.Find ("HPFill").GetComponent<Image> ().fillAmount);
		// Reset and Build without DeleteAll keep the prefs file, so the stamina survives a
		// restart.
		Engine.Reset ();
		Scene.Build ();
		Open ();
		Assert.Equal ("體力 99", Text ("HPText"));
	}

	[Fact]
	public void LevelSelectPagesAndLanternStates () {
		// With Lv 6, page 2 (levels 5 to 8) has its first two lanterns unlocked; the locked two
		// are also dimmed to 0.6.
		Open (6);
		Tap ("Levels");
		Assert.Equal ("1/8", Text ("Page"));
		Assert.False (Button ("Prev").interactable);
		Forget ();
		Tap ("Next");
		Assert.Equal (1, Said ("[sound] 0"));
		Assert.Equal ("2/8", Text ("Page"));
		Assert.Equal (new[] { "5", "6", "7", "8" }, Enumerable.Range (1, 4).Select (i => Text ("Number" + i)));
		Assert.Equal (new[] { true, true, false, false }, Enumerable.Range (1, 4).Select (i => Button ("Lantern" + i).interactable));
		Assert.Equal (new[] { 1, 0.6f, 0.6f, 0.6f }, Enumerable.Range (1, 4).Select (i => GameObject.Find ("Lantern" + i).GetComponent<Image> ().color.r));
		Tap ("Next", "Next", "Next", "Next", "Next", "Next");
		Assert.Equal ("8/8", Text ("Page"));
		Assert.False (Button ("Next").interactable);
	}

	[Fact]
	public void EnteringALevelCostsTwentyAndOpensItsQuestions () {
		Open (6);
		Tap ("Levels", "Next");
		Forget ();
		Tap ("Lantern2");
		Assert.Equal (1, Said ("[sound] 1"));
		Assert.Equal (80, PlayerPrefs.GetInt ("HP"));
		Assert.Equal ("第 6 關", Text ("LvText"));
		Assert.False (Shown ("LevelPanel"));
		Assert.Equal ("くつ", Text ("Hiragana"));
		Assert.Equal (new[] { "靴子", "木屐", "鞋子", "藍白拖" }, Enumerable.Range (1, 4).Select (i => Text ("OptionText" + i)));
	}

	[Fact]
	public void WithoutStaminaNothingIsSpentAndNoHPShows () {
		Open (1, 19);
		Tap ("Levels");
		Forget ();
		Tap ("Lantern1");
		Assert.Equal (1, Said ("[sound] 7"));
		Assert.Equal (19, PlayerPrefs.GetInt ("HP"));
		Assert.False (Shown ("BattlePanel"));
		Assert.Equal ("Not", GameObject.Find ("NoHP").GetComponent<Animator> ().state);
		Tap ("CloseLevels");
		Assert.False (Shown ("NoHP"));
	}

	[Fact]
	public void ClearingLevelOneOpensLanternTwo () {
		Open ();
		Tap ("Levels", "Lantern1");
		Forget ();
		// All five right gives five correct sounds and one pass sound, Lv rises from 1 to 2, and
		// only the 20 for entering was spent.
		Answer ("蛋", "一起", "小偷", "星期六", "蘋果");
		Assert.Equal (5, Said ("[sound] 3"));
		Assert.Equal (1, Said ("[sound] 5"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Lv"));
		Assert.Equal (80, PlayerPrefs.GetInt ("HP"));
		Assert.False (Shown ("BattlePanel"));
		Assert.True (Button ("Lantern2").interactable);
	}

	[Fact]
	public void FailingOrReplayingNeverLowersTheLevel () {
		Open (3);
		Tap ("Levels", "Lantern2");
		// Two right and three wrong fails level 2, leaving Lv at 3.
		Answer ("豬", "手套", "素食者", "鈔票", "筆記型電腦");
		Assert.Equal (2, Said ("[sound] 3"));
		Assert.Equal (3, Said ("[sound] 4"));
		Assert.Equal (1, Said ("[sound] 6"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Lv"));
		Tap ("Lantern1");
		// Three right passes level 1, but Lv + 1 = 2 is below the saved 3, so Lv stays and lantern
		// 4 stays locked.
		Answer ("蛋", "一起", "小偷", "星期二", "西瓜");
		Assert.Equal (1, Said ("[sound] 5"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Lv"));
		Assert.False (Button ("Lantern4").interactable);
	}

	[Fact]
	public void OverlaysOpenAndClose () {
		Open ();
		Forget ();
		Tap ("Menu");
		Assert.True (Shown ("MenuPanel"));
		Tap ("CloseMenu", "Levels");
		Assert.False (Shown ("MenuPanel"));
		Assert.True (Shown ("LevelPanel"));
		Tap ("CloseLevels", "Shop");
		Assert.False (Shown ("LevelPanel"));
		PlayerPrefs.SetInt ("HP", 50);
		Tap ("CloseShop");
		Assert.False (Shown ("ShopPanel"));
		Assert.Equal ("體力 50", Text ("HPText"));
		Assert.Equal (6, Said ("[sound] 0"));
	}

	[Fact]
	public void LinksOpenAndExitQuits () {
		Open ();
		Tap ("Menu", "Facebook", "GooglePlay");
		Assert.Equal (1, Said ("[open] https://www.facebook.com/examplestudio/"));
		Assert.Equal (1, Said ("[open] https://goo.gl/ExampleLink"));
		Tap ("Exit");
		Assert.True (Engine.quit);
		Assert.Equal (4, Said ("[sound] 0"));
	}

	[Fact]
	public void RewardedVideoRefillsStamina () {
		Open (1, 30);
		Tap ("Shop");
		Assert.Equal (1, Said ("[video] loaded"));
		Tap ("Video");
		Assert.Equal (100, PlayerPrefs.GetInt ("HP"));
		Tap ("Video");
		Assert.Equal (1, Said ("[video] shown"));
		Assert.Equal (2, Said ("[video] loaded"));
		//離開場景再進來:共用的送獎影片只留新商店的處理
		Engine.Reset ();
		Scene.Build ();
		Open ();
		Tap ("Shop");
		// OnAdRewarded is private in the stub, so it is read by reflection; a single handler means
		// the destroyed shop's handler is no longer attached.
		Delegate rewarded = (Delegate)typeof (RewardBasedVideoAd).GetField ("OnAdRewarded", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (RewardBasedVideoAd.Instance);
		Assert.Single (rewarded.GetInvocationList ());
	}

	[Fact]
	public void OnlyTheFirstBannerHolderRequestsABanner () {
		Assert.Equal (1, Said ("[banner] banner-unit-id Bottom"));
		new GameObject ("Banner2").AddComponent<AdmobBar> ().adUnitId = "second";
		Engine.Run (0.1f);
		Assert.False (Shown ("Banner2"));
		Assert.True (Shown ("Banner"));
		Assert.Equal (1, Said ("[banner]"));
	}

	[Fact]
	public void AnEmptyBannerUnitIdRequestsNothing () {
		Engine.Reset ();
		new GameObject ("Banner").AddComponent<AdmobBar> ().adUnitId = "";
		Forget ();
		Engine.Run (0.1f);
		Assert.Equal (0, Said ("[banner]"));
	}

	[Fact]
	public void ATapPutsAPetalThereForAWhile () {
		Engine.Click (424, 704);
		GameObject petal = Engine.scene.First (g => g.activeInHierarchy && g.GetComponent<SakuraPetal> () != null);
		// Screen (424, 704) maps through the stub camera to x = (424 - 360) / 128 = 0.5 and y =
		// (704 - 640) / 128 = 0.5.
		Assert.Equal (new Vector3 (0.5f, 0.5f, -7), petal.transform.position);
		Assert.Equal (3, Engine.scene.Count (g => g.GetComponent<SakuraPetal> () != null));
		// A petal stays visible between 1.1 and 1.3 seconds after the click.
		Engine.Run (1.1f);
		Assert.Equal (1, Petals ());
		Engine.Run (0.2f);
		Assert.Equal (0, Petals ());
	}

	[Fact]
	public void ThePetalPoolGrowsWhenEmpty () {
		// Four clicks one frame apart show four petals at once, more than the three petal objects
		// that exist after a single click, and all four objects remain once they have hidden.
		for (int i = 0; i < 4; i++)
			Engine.Click (i, i);
		Assert.Equal (4, Petals ());
		Engine.Run (1.3f);
		Assert.Equal (0, Petals ());
		Assert.Equal (4, Engine.scene.Count (g => g.GetComponent<SakuraPetal> () != null));
	}

	[Fact]
	public void AButtonShrinksWhilePressedAndTheStartButtonBobs () {
		float[] y = Enumerable.Range (0, 64).Select (i => {
			Engine.Run (Engine.Frame);
			return GameObject.Find ("Start").transform.localPosition.y;
		}).ToArray ();
		Assert.Equal (10, y.Max ());
		Assert.Equal (0, y.Min ());
		Open ();
		_03_ButtonMove menu = GameObject.Find ("Menu").GetComponent<_03_ButtonMove> ();
		menu.OnPointerDown (null);
		Engine.Run (0.1f);
		// Held for 0.1 seconds, the button has shrunk to 0.85; released, it is back to 1.
		Assert.Equal (0.85f, menu.transform.localScale.x);
		menu.OnPointerUp (null);
		Engine.Run (0.1f);
		Assert.Equal (1, menu.transform.localScale.x);
	}

	[Fact]
	public void ALockedButtonNeitherShrinksNorActs () {
		Open ();
		Tap ("Levels");
		Forget ();
		_03_ButtonMove prev = GameObject.Find ("Prev").GetComponent<_03_ButtonMove> ();
		prev.OnPointerDown (null);
		Engine.Run (0.1f);
		// Prev is locked on page 1, so pressing leaves its scale at 1, and tapping it or the
		// locked Lantern2 changes nothing and plays no sound.
		Assert.Equal (1, prev.transform.localScale.x);
		Tap ("Prev", "Lantern2");
		Assert.Equal ("1/8", Text ("Page"));
		Assert.Equal (0, Said ("[sound]"));
	}
}
