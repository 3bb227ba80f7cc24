// Stands in for the AdMob ad service: there is no ad network here, so ads are always loaded
// and a shown ad counts as watched to the end (the callback gets forceClosed = false).
using UnityEngine;
using System.Collections;

public class AdmobManager : MonoBehaviour
{
	public static AdmobManager instance = null;

	// forceClosed : true 이면 광고를 끝까지 보지 않고 닫음 (보상 없음)
	public delegate void AfterAdsAction(bool forceClosed);

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	// 광고 보상 레벨 : 지역(9 스테이지)마다 1 씩 올라감
	public void InitAdsLevelData()
	{
		GlobalGameData.instance.AdsLevel = GlobalGameData.instance.Stage / 9 + 1;
	}

	// 광고 미리 불러오기 : 광고는 항상 준비되어 있음
	public void RequestAds()
	{
	}

	public bool CheckRewardLoaded()
	{
		return true;
	}

	// 보상형 광고
	public void ShowAds(AfterAdsAction afterAds)
	{
		Debug.Log("AdmobManager] rewarded ad watched");
		afterAds(false);
	}

	// 0 : 스테이지 클리어 보상, 1 : 부활 (부르는 StageClearManager.ShowRewardAds / ShowResurrectionAds 를 부르는 곳이 없음)
	public void ShowAds(int type)
	{
	}

	// 전면 광고 : 광고 제거 구매시 건너뜀
	public void ShowInterstitialAds(AfterAdsAction afterAds)
	{
		if (!GlobalGameData.instance.NoInterstitialAds)
		{
			Debug.Log("AdmobManager] interstitial ad shown");
		}
		afterAds(false);
	}
}
