/*
 * Builds the menu scene the way Unity loads one: every root object is made inactive, child objects
 * and component fields are wired while nothing is awake, and then the roots are activated in order
 * so each behaviour's Awake already finds its fields set. Build first resets the engine's shared
 * state and the static instances, so it can run again for a fresh start over the same PlayerPrefs
 * file. Make and Add create every object here, and roots collects what Build activates at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BE;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene as Unity loads it: every object inactive, its fields set, then activated,
/// so that Awake sees its fields. The example and the tests share it.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The small JSON file in stubs/ that stands in for the host answering the connection check.
	/// </summary>
	public static readonly string connectionUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "connection.json")).AbsoluteUri;

	/// <summary>
	/// Parentless objects in creation order; the final loop activates them in this order, so
	/// Loading wakes before Menu and so on down to Ads.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Starts the game afresh over the saved PlayerPrefs, as a new run would, and runs its first half
	/// second: the knobs settle and the connection check ends.
	/// </summary>
	public static void Build(string url, float aspect)
	{
		// Clears the object list, pending coroutines, clock and quit flag, and drops the cached
		// PlayerPrefs so they and the gold are read from the file again.
		Engine.Reset();
		// Static instances left by an earlier Build are cleared so they do not carry into this
		// one.
		LoadingScript.instance = null;
		MystryBoxScript.instance = null;
		roots.Clear();

		// Camera's constructor sets Camera.main, so Camera.main holds this aspect, e.g. 16/9 ≈
		// 1.78 or 4/3 ≈ 1.33.
		Add<Camera>("Main Camera").aspect = aspect;

		LoadingScript loading = Add<LoadingScript>("Loading");
		loading.LoadingPanel = Make("LoadingPanel", loading.transform, false);
		loading.NoInternetScreen = Make("NoInternetScreen", loading.transform, false);

		MenuManager menu = Add<MenuManager>("Menu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.buttonAudioClip = new AudioClip { name = "button" };
		menu.androidRateURL = "market://details?id=com.example.menu";
		menu.iosRateURL = "https://apps.example.com/menu";
		Transform levels = Make("Levels", menu.transform).transform;
		menu.listOfLevels = new List<Button>();
		// Four level buttons, each disabled, with an active Lock as its only child, so GetChild(0)
		// on a level is its lock.
		for (int i = 0; i < 4; i++)
		{
			Button level = Add<Button>("Level " + i, levels);
			level.interactable = false;
			Make("Lock", level.transform);
			menu.listOfLevels.Add(level);
		}
		menu.spinRemainingText = Add<Text>("SpinRemaining", menu.transform);
		menu.creditsText = Add<Text>("Credits", menu.transform);
		menu.layer2Image = Add<Image>("Layer2", menu.transform);
		menu.particle = Make("Particle", menu.transform).transform;
		menu.SettingsPanel = Make("SettingsPanel", menu.transform, false);
		// The settings panel's scale for each aspect; the tests expect 0.9 at 16:9 and 0.75 at 4:3
		// after a build.
		menu.panelScales.Add(new PanelPositions
		{
			panelTransform = menu.SettingsPanel.GetComponent<RectTransform>(),
			ratio4_3 = new Vector3(0.75f, 0.75f, 1),
			ratio16_9 = new Vector3(0.9f, 0.9f, 1)
		});
		menu.soundButton = Add<Button>("Sound", menu.SettingsPanel.transform);
		// The GameObject constructor already gave the object a RectTransform, so Add returns that
		// one as the knob rather than adding a second.
		menu.soundToggle = Add<RectTransform>("Knob", menu.soundButton.transform);
		menu.musicButton = Add<Button>("Music", menu.SettingsPanel.transform);
		menu.musicToggle = Add<RectTransform>("Knob", menu.musicButton.transform);
		menu.pushButton = Add<Button>("Push", menu.SettingsPanel.transform);
		menu.pushToggle = Add<RectTransform>("Knob", menu.pushButton.transform);
		menu.ExitPanel = Make("ExitPanel", menu.transform, false);
		menu.promoBox = Make("PromoBox", menu.transform);
		menu._promoInputValue = Add<InputField>("PromoInput", menu.promoBox.transform);
		menu._promoPanelWarningText = Add<Text>("PromoWarning", menu.promoBox.transform);
		menu.promoWinParticle = Make("PromoWinParticle", menu.transform, false);
		menu._promoData.Add(new PromoData { promoCode = "WELCOME", promoValue = 5000 });
		menu._promoData.Add(new PromoData { promoCode = "SPIN100", promoValue = 1000 });

		MystryBoxScript box = Add<MystryBoxScript>("MysteryBox");
		// The address the connection check fetches; by default a JSON file beside the program.
		box.url = url;
		box.normalSprite = new Sprite { name = "box" };
		box.openedSprite = new Sprite { name = "open box" };
		box.normalColor = new Color(1, 1, 1, 1);
		box.openedColor = new Color(0.5f, 0.5f, 0.5f, 1);
		// Panels starts inactive, so both panels under it stay out of the hierarchy even though
		// each is active itself.
		Transform panels = Make("Panels", box.transform, false).transform;
		box.mysterBoxPanel = Make("MysteryBoxPanel", panels);
		box.OutOfCoinsPanel = Make("OutOfCoinsPanel", panels);
		Transform boxPanel = box.mysterBoxPanel.transform;
		box.boxParent = Make("Boxes", boxPanel).transform;
		box.openButtonParent = Make("OpenButtons", boxPanel).transform;
		// Three boxes, each with a shown remaining marker and a hidden taken marker, plus one Open
		// button per box.
		for (int i = 0; i < 3; i++)
		{
			Image image = Add<Image>("Box " + i, box.boxParent);
			Make("remaining", image.transform);
			Make("taken", image.transform, false);
			Add<Button>("Open " + i, box.openButtonParent);
		}
		box.progressBar = Add<Image>("Progress", boxPanel);
		// Image defaults to a full fill, so the bar is emptied here.
		box.progressBar.fillAmount = 0;
		box.progressText = Add<Text>("ProgressText", boxPanel);
		box.wonPanel = Make("WonPanel", boxPanel, false);
		box.wonAmountText = Add<Text>("WonAmount", box.wonPanel.transform);
		box.mysteryBoxImage = Make("MysteryBoxImage", boxPanel);
		box.mysteryBoxImage.AddComponent<Animation>();
		box.mysteryAnimationObject = Make("MysteryAnimation", boxPanel, false);
		Make("Closed", box.mysteryAnimationObject.transform);
		Transform prize = Make("Prize", Add<Image>("Opened", box.mysteryAnimationObject.transform).transform).transform;
		Make("Glow", prize);
		Add<Text>("PrizeText", prize);

		PlayerData player = Add<PlayerData>("PlayerData");
		player.themesData = new List<ThemesData>();
		player.xpText = Add<Text>("XP", player.transform);
		player.xpText.text = "0";
		player.xpFillImage = Add<Image>("XPFill", player.transform);
		player.levelText = Add<Text>("Level", player.transform);

		ResolutionManager resolution = Add<ResolutionManager>("Resolution");
		// Only the level row is resized (0.8 for the iPad layout, 1 otherwise), and only the
		// credits text is moved (y 340 or 300).
		resolution.listOfObjectsToResize = new List<ObjectsToResize>
		{
			new ObjectsToResize { theObject = levels.gameObject, scaleForIPad = 0.8f, scaleForOthers = 1 }
		};
		resolution.listOfObjectsToReposition = new List<ObjectsToReposition>
		{
			new ObjectsToReposition { theObject = menu.creditsText.gameObject, PosForIPad = new Vector2(0, 340), PosForOthers = new Vector2(0, 300) }
		};

		Add<SlotGame>("SlotGame");
		ShopManager shop = Add<ShopManager>("Shop");
		shop.shopPanel = Make("ShopPanel", shop.transform, false);
		Add<AdsManager>("Ads");

		// Nothing woke while building because every root was inactive; each root's SetActive now
		// wakes its behaviours and active children at once.
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
		// Half a second is 16 frames of 1/32 s; the first of them also runs every Start.
		Engine.Run(0.5f);
	}

	/// <summary>
	/// A root stays inactive until the scene is built; a child is active as given.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		// A new object starts active, so this keeps a parentless object out of the hierarchy until
		// Build activates it.
		gameObject.SetActive(false);
		if (parent == null)
		{
			roots.Add(gameObject);
		}
		else
		{
			// Parented before SetActive, so while the root is still inactive, SetActive(true)
			// wakes nothing.
			gameObject.transform.parent = parent;
			gameObject.SetActive(active);
		}
		return gameObject;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject gameObject = Make(name, parent);
		// Reuses a component of that type already on the object, as with the RectTransform every
		// GameObject gets.
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}
}
