/*
 * Checks that a LoadingScript added later leaves the first as instance and ends inactive, and that
 * the two screens never show together.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest
{
	[Fact]
	public void OneLoadingScreenSurvivesAndTheTwoScreensNeverShowTogether()
	{
		LoadingScript first = LoadingScript.instance;
		LoadingScript second = new GameObject("Loading").AddComponent<LoadingScript>();
		// The second one woke as it was added; this frame also runs its Start.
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
}
