using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static instances, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs on the example's scene, at 16:9, with the log kept.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "menu-tests-PlayerPrefs.txt");
		File.Delete(PlayerPrefs.path);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Engine.log = log;
		Restart(16f / 9);
	}

	protected static MenuManager menu { get { return MenuManager.instance; } }

	/// <summary>
	/// A new run of the game over the same PlayerPrefs.
	/// </summary>
	protected static void Restart(float aspect, string url = null)
	{
		Scene.Build(url ?? Scene.connectionUrl, aspect);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}
}
