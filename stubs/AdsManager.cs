// Stand-in for the ad service, which is not rebuilt: it shows no ad, it logs, and a rewarded video
// counts as watched.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	void Awake()
	{
		instance = this;
	}

	public void ShowInterstitialAd()
	{
		Debug.Log("Ad: interstitial");
	}

	public void ShowRewardedVideo(string rewardName, Action<string> onWatched)
	{
		Debug.Log("Ad: rewarded video " + rewardName);
		onWatched(rewardName);
	}
}
