// 替身:行動廣告服務的簡單替身,不連任何伺服器。
// 橫幅:LoadAd 就算顯示(印出單元 id 與位置,Shown 是顯示中的橫幅)。
// 送獎影片:LoadAd 就算載入完成;Show 依序發出開始、播放、送獎、關閉,然後卸下影片。
using System;

namespace GoogleMobileAds.Api {

	public enum AdPosition {
		Top,
		Bottom
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class Reward : EventArgs {
	}

	public class BannerView {
		public static BannerView Shown;//顯示中的橫幅
		public string adUnitId;
		public AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) {
			Shown = this;
			Console.WriteLine ("[banner] " + adUnitId + " " + position);
		}
	}

#pragma warning disable CS0067 // 替身不會讀取失敗,也不會離開遊戲
	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public bool IsLoaded () {
			return loaded;
		}

		/// <summary>
		/// OnAdLoaded is raised inside this call, before LoadAd returns; the real SDK loads over
		/// the network and raises it later.
		/// </summary>
		public void LoadAd (AdRequest request, string adUnitId) {
			loaded = true;
			Console.WriteLine ("[video] loaded " + adUnitId);
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show () {
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine ("[video] shown");
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			OnAdRewarded?.Invoke (this, new Reward ());
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
