using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static instances, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoadingTests
{
	[Fact]
	public void OneLoadingScreenSurvivesAndTheTwoScreensNeverShowTogether()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Engine.Reset();
		LoadingScript.instance = null;
		LoadingScript first = MakeLoading();
		LoadingScript second = MakeLoading();
		Engine.Frame();

		Assert.Same(first, LoadingScript.instance);
		Assert.True(first.gameObject.activeInHierarchy);
		Assert.False(second.gameObject.activeInHierarchy);

		first.OpenLoadingScreen();
		Assert.True(first.LoadingPanel.activeSelf);
		Assert.False(first.NoInternetScreen.activeSelf);
		first.OpenNoInternetScreen();
		Assert.True(first.NoInternetScreen.activeSelf);
		Assert.False(first.LoadingPanel.activeSelf);
	}

	static LoadingScript MakeLoading()
	{
		LoadingScript loading = new GameObject("Loading").AddComponent<LoadingScript>();
		loading.LoadingPanel = new GameObject("LoadingPanel");
		loading.NoInternetScreen = new GameObject("NoInternetScreen");
		return loading;
	}
}
