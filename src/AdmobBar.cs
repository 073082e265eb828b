using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// A single banner holder that lives across scenes. Only the first instance survives, and later
/// copies destroy themselves in Awake.
/// </summary>
public class AdmobBar : MonoBehaviour
{
	public static AdmobBar ThisObj;
	public string adUnitId;
	BannerView bannerView;
	public AdPosition position;

	void Awake ()
	{
		// The duplicate check keeps a second banner from loading when a scene that also contains
		// this object is reopened.
		if (ThisObj == null) {
			ThisObj = this;
			DontDestroyOnLoad (gameObject);//轉場景不會消失
		} else {
			Destroy (gameObject);
		}
	}
		
	// Use this for initialization
	void Start ()
	{
		// The banner is requested in Start, after Awake has settled which instance is kept, so a
		// duplicate never asks for an ad.
		RequestBanner ();
	}	

	//AD進入點
	void RequestBanner ()
	{

		//檢查,如果ADMOB秘鑰不為空值
		if (!String.IsNullOrEmpty (adUnitId)) {
			//建置廣告(秘鑰位置,廣告大小,廣告位置)
			bannerView = new BannerView (adUnitId, AdSize.Banner, position);
			//加載廣告
			// When the unit id is empty, no BannerView is created at all, so bannerView stays
			// null.
			bannerView.LoadAd (new AdRequest.Builder ().Build ());
		}
	}


}
