/*
 * Hooks this component to the shared rewarded-video ad instance, requests an ad as soon as it
 * starts, and plays it when ShowButton is pressed. If no ad is loaded yet, pressing show starts
 * another load instead, so the player has to press again once it has arrived. The only handler
 * with any effect is the reward one, which writes the saved HP value that HpPanel reads back. The
 * handlers are removed again in OnDestroy.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobGet : MonoBehaviour
{
	RewardBasedVideoAd rewardBasedVideoAd;

	public void Start ()
	{
		//建立送獎影片
		this.rewardBasedVideoAd = RewardBasedVideoAd.Instance;
		//送獎影片觀看完成
		this.rewardBasedVideoAd.OnAdClosed += this.HandleOnAdClosed;
		//送獎影片讀取失敗
		this.rewardBasedVideoAd.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
		//送獎影片要離開遊戲到瀏覽器前
		this.rewardBasedVideoAd.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;
		//送獎影片讀取完成
		this.rewardBasedVideoAd.OnAdLoaded += this.HandleOnAdLoaded;
		//送獎影片開始播放
		this.rewardBasedVideoAd.OnAdOpening += this.HandleOnAdOpening;
		//送獎影片送獎
		this.rewardBasedVideoAd.OnAdRewarded += this.HandleOnAdRewarded;
		//送獎影片開始播動畫
		this.rewardBasedVideoAd.OnAdStarted += this.HandleOnAdStarted;


		RequestButton ();
	}
	//離開場景時拿掉處理,共用的送獎影片不再通知已銷毀的元件
	void OnDestroy ()
	{
		this.rewardBasedVideoAd.OnAdClosed -= this.HandleOnAdClosed;
		this.rewardBasedVideoAd.OnAdFailedToLoad -= this.HandleOnAdFailedToLoad;
		this.rewardBasedVideoAd.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;
		this.rewardBasedVideoAd.OnAdLoaded -= this.HandleOnAdLoaded;
		this.rewardBasedVideoAd.OnAdOpening -= this.HandleOnAdOpening;
		this.rewardBasedVideoAd.OnAdRewarded -= this.HandleOnAdRewarded;
		this.rewardBasedVideoAd.OnAdStarted -= this.HandleOnAdStarted;
	}
	//廣告讀取開始
	public void RequestButton ()
	{
		LoadRewardBasedAd ();
	}
	//觀看影片開始
	public void ShowButton ()
	{
		ShowRewardBasedAd ();
	}




	//觀看影片
	private void ShowRewardBasedAd ()
	{
		// Show is only called on a loaded ad; otherwise a new load is requested and nothing plays
		// on this press.
		if (this.rewardBasedVideoAd.IsLoaded ()) {
			this.rewardBasedVideoAd.Show ();

		} else {
			RequestButton ();
			 
		}
	}
	//讀取廣告
	private void LoadRewardBasedAd ()
	{
		this.rewardBasedVideoAd.LoadAd (new AdRequest.Builder ().Build (), "YOUR_REWARDED_AD_UNIT_ID");
	}
		




	//讀取廣告完成
	public void HandleOnAdLoaded (object sender, EventArgs args)
	{

	}

	public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{

	}
	//開始播放
	public void HandleOnAdOpening (object sender, EventArgs args)
	{

	}

	public void HandleOnAdStarted (object sender, EventArgs args)
	{
		

	}

	public void HandleOnAdClosed (object sender, EventArgs args)
	{
		
	}
	//送獎
	public void HandleOnAdRewarded (object sender, Reward args)
	{
		// The reward sets HP to exactly 100 rather than adding to it. HpPanel re-reads "HP" each
		// second in HPsecond, so its bar updates within about a second.
		PlayerPrefs.SetInt ("HP", 100);



	}
	//暫離遊戲
	public void HandleOnAdLeavingApplication (object sender, EventArgs args)
	{
	}



}
