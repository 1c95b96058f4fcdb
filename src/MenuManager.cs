/*
 * Drives the main menu. Awake slides the sound, music and push toggles to their saved states,
 * loads which promo codes are used and scales panels for the screen shape, and Start refreshes the
 * spin count, credits and level buttons. Button handlers flip saved preference flags, open panels,
 * load scenes and redeem codes against _promoData. Each toggle handler disables its button, and
 * moveToggleThisSide turns it back on when the slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using BE;

/// <summary>
/// Per-panel local scales chosen by AdjustPanelSizes: ratio4_3 for the 4:3 bucket, and ratio16_9
/// for every wider screen.
/// </summary>
[System.Serializable]
public class PanelPositions
{
	public RectTransform panelTransform;
	public Vector3 ratio4_3;
	public Vector3 ratio16_9;
}

public class MenuManager : MonoBehaviour 
{
    public static MenuManager instance;
	
	public List<Button> listOfLevels;
	public Text spinRemainingText;
	public List<PanelPositions> panelScales=new List<PanelPositions>();

	public string androidRateURL;
	public  string iosRateURL;
	public AudioClip buttonAudioClip;
	private AudioSource audio;

	public Image playerXPFillImage;
	public Text playerXPValueText;
	public Text playerLevelValueText;
	public Text creditsText;
	public Text offerTimerText;
	public Text dailyBonusTimerText;
	public Text wheelCounterText;

	[Space(20)]public GameObject SettingsPanel;
	public GameObject ExitPanel;
	private int exitAdCounter=0;
	public GameObject spinWheelPanel;
	public Image layer2Image;
	public Transform particle;

	public RectTransform soundToggle;
	public RectTransform musicToggle;
	public RectTransform pushToggle;
	public Button soundButton;
	public Button musicButton;
	public Button pushButton;
	public InputField _promoInputValue;
	public Text _promoPanelWarningText;
	public GameObject promoWinParticle;
	public GameObject promoBox;
	
	public  List<PromoData> _promoData=new List<PromoData>();
	private bool wantsToExit=false;

	private void Awake()
    {
		instance = this;
		audio = GetComponent<AudioSource>();
		CheckSoundAndMusic();
		CheckPushNotificationStatus();
		UpdatePromoCodes();
		AdjustPanelSizes();
	}

	void Start()
    {
		UpdateUI();
	}

    /// <summary>
    /// Buckets Camera.main.aspect (width over height): 16:9 is 1.78 and returns 0, 3:2 is exactly
    /// 1.5 and returns 1, and 4:3 is 1.33 and falls to 2, as does any aspect below 1.5.
    /// </summary>
    private int GetAspectRatio()
    {
        if (Camera.main.aspect >= 1.7f)
        {
            return 0; //ratio is (according to iphone6 ratio)
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            return 1; //ratio is 3:2
        }
        else
        {
            return 2; //ratio is 4:3
        }
    }

	public void PlayThisSound()
    {
		audio.PlayOneShot (buttonAudioClip);
	}

	public void AdjustPanelSizes()
    {
		// Only bucket 2 (4:3) uses ratio4_3. Buckets 0 and 1 both take ratio16_9.
		if (GetAspectRatio () == 2)
        {
			for (int i = 0; i < panelScales.Count; i++)
            {
				panelScales [i].panelTransform.localScale = panelScales [i].ratio4_3;
			}
		} else{
			for (int i = 0; i < panelScales.Count; i++) 
			{
				panelScales [i].panelTransform.localScale = panelScales [i].ratio16_9;
			}
		}

	}

	public void RateUsButtonPress()
    {
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL (androidRateURL);
		} else {
			Application.OpenURL (iosRateURL);
		}
	}

	/// <summary>
	/// Enables the first Preferences.unlockedTheme buttons and hides each one's first child.
	/// unlockedTheme must not exceed listOfLevels.Count, or indexing throws.
	/// </summary>
	public void CheckUnlockedLevels()
    {
		for(int a=0;a<Preferences.unlockedTheme;a++)
		{
			listOfLevels [a].interactable=true;
			if (listOfLevels [a].transform.childCount > 0) 
			{
				listOfLevels [a].transform.GetChild (0).gameObject.SetActive (false);
			}
		}
	}

	public void UpdateUI()
    {
		UpdateWheelCounter ();
		UpdateDailyBonusTimer ();
		UpdateOfferTimer ();
		UpdateCredits ();
		CheckUnlockedLevels ();
	}

	void UpdateWheelCounter()
    {
		spinRemainingText.text = "x"+Preferences.spinWheel.ToString();
	}

	void UpdateDailyBonusTimer()
    {
	}

	void UpdateOfferTimer()
    {
	}

	public void UpdateCredits()	
    {
		 BESetting.Gold.AddUIText(creditsText);
		 BESetting.Save();
	}

	/// <summary>
	/// The formula reduces to currentValue / MaxValue: MaxValue 200 and currentValue 50 give 10000
	/// / 40000 = 0.25. A MaxValue of zero or below returns 0 instead of dividing by zero, and the
	/// result is not clamped.
	/// </summary>
	float GetFillAmmountValue(int MaxValue,int currentValue)
    {
		if (MaxValue > 0) 
		{
			return ((float)currentValue * MaxValue) / (10 * MaxValue * (MaxValue/10f));
		}
		return 0;
	}

	private void Update()
    {
		// Escape is ignored while the exit panel is open. The counter is never reset in this
		// class, so after one ad every later Escape press quits.
		if (Input.GetKeyDown (KeyCode.Escape) && !ExitPanel.activeInHierarchy) 
		{
			if (exitAdCounter==1) 
			{
				Application.Quit ();
				return;
			} 
			else 
			{
				exitAdCounter++;
				AdsManager.instance.ShowInterstitialAd();
			}
		}
	}

	public void OpenExitPanel()
    {
		ExitPanel.SetActive (true);
	}

	public void ExitPanelNoButtonPress()
    {
		ExitPanel.SetActive (false);
	}
	
	public void OpenThisScene(string sceneName)
    {
		Application.LoadLevel(sceneName);
		PlayThisSound ();
	}

	/// <summary>
	/// Parallax for the scrolling menu: a content x of 0.5 moves the background to anchored x -225
	/// and the particle to world x -5 at z 90, and keeps the background's y.
	/// </summary>
	public void OnScrollingMenuItems(Vector2 contentPos)
    {
		layer2Image.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-(contentPos.x * 450f), layer2Image.GetComponent<RectTransform> ().anchoredPosition.y);
		particle.position=new Vector3((-(contentPos.x * 10f )),0,90);
	}

	private void CheckPushNotificationStatus()
    {
		if (Preferences.pushStatus == 0) 
        {
			StartCoroutine(moveToggleThisSide(false,pushToggle,pushButton));
		} 
        else 
        {
			StartCoroutine(moveToggleThisSide(true,pushToggle,pushButton));
		}
	}

	/// <summary>
	/// Flips the saved flag between 0 and 1, and any nonzero value counts as on. The button stays
	/// disabled until the slide coroutine turns it back on, so taps made during the slide cannot
	/// start a competing slide.
	/// </summary>
	public void PushOnOffButton()
    {
		if (Preferences.pushStatus == 0) 
        {
			pushButton.interactable = false;
			StartCoroutine(moveToggleThisSide(true,pushToggle,pushButton));
			Preferences.pushStatus = 1;
		} 
        else 
        {
			pushButton.interactable = false;
			StartCoroutine(moveToggleThisSide(false,pushToggle,pushButton));
			Preferences.pushStatus = 0;
		}
	}

	private void CheckSoundAndMusic()
    {
		if (Preferences.soundStatus == 0) 
        {
			StartCoroutine(moveToggleThisSide(false,soundToggle,soundButton));
		} 
        else 
        {
			StartCoroutine(moveToggleThisSide(true,soundToggle,soundButton));
		}
		
		if (Preferences.musicStatus == 0) 
        {
			StartCoroutine(moveToggleThisSide(false,musicToggle,musicButton));
		} 
        else 
        {
			StartCoroutine(moveToggleThisSide(true,musicToggle,musicButton));
		}
		
	}

	public void SoundOnOffButton()
    {
		if (Preferences.soundStatus == 0)
        {
			soundButton.interactable = false;
			StartCoroutine(moveToggleThisSide(true,soundToggle,soundButton));
			Preferences.soundStatus = 1;
			Debug.LogError(" 0 hai sound"+Preferences.soundStatus);
		} 
        else 
        {
			soundButton.interactable = false;
			StartCoroutine(moveToggleThisSide(false,soundToggle,soundButton));
			Preferences.soundStatus = 0;
			Debug.LogError(" 1 hai sound");
		}
	}

	public void MusicOnOffButton()
    {
		if (Preferences.musicStatus == 0) 
        {
			musicButton.interactable = false;
			StartCoroutine(moveToggleThisSide(true,musicToggle,musicButton));
			Preferences.musicStatus = 1;
		} 
        else 
        {
			musicButton.interactable = false;
			StartCoroutine(moveToggleThisSide(false,musicToggle,musicButton));
			Preferences.musicStatus = 0;
		}
	}

	/// <summary>
	/// Slides a knob to 36.8 (on) or -37.5 (off). MoveTowards moves at most 30 units per frame,
	/// whatever the frame time, so the 74.3-unit trip takes three frames. The loop still waits out
	/// 0.3 s, then snaps to the target and re-enables the button.
	/// </summary>
	IEnumerator moveToggleThisSide(bool toRightSide,RectTransform tempRect,Button tempButton)
    {
		float timer = 0;
		float targetPos = 0;
		if (toRightSide) 
        {
			targetPos = 36.8f;
		} 
        else 
        {
			targetPos = -37.5f;
		}
		while (timer < 0.3f) 
		{
			timer += Time.deltaTime;
			tempRect.anchoredPosition = Vector2.MoveTowards (tempRect.anchoredPosition, new Vector2 (targetPos, tempRect.anchoredPosition.y), 30);
			yield return null;
		}
		tempButton.interactable = true;
		tempRect.anchoredPosition = new Vector2 (targetPos, tempRect.anchoredPosition.y);
		yield return null;
	}

	/// <summary>
	/// On the first run (firstTimePromo 0) it stores 0 for every code and clears isUsed. Later runs
	/// mark a code used when its stored value is 1, and any other code keeps its inspector value.
	/// </summary>
	void UpdatePromoCodes()
    {
		if (Preferences.firstTimePromo == 0)
        {
			Preferences.firstTimePromo = 1;
			for (int i = 0; i < _promoData.Count; i++) 
			{
				PlayerPrefs.SetInt (_promoData [i].promoCode, 0);
				_promoData [i].isUsed = false;
			}
		} 
        else 
        {
			for (int i = 0; i < _promoData.Count; i++) 
			{
				int isUsed=PlayerPrefs.GetInt(_promoData[i].promoCode);
				if(isUsed==1)
				{
					_promoData[i].isUsed=true;
				}
			}
		}
	}

	/// <summary>
	/// Matching is exact and case-sensitive, and the first unused entry that matches wins. A match
	/// adds promoValue to Preferences.Credits, copies the total to BESetting.Gold and stores the
	/// code as used. It then clears the message after 2 s, closes the box after 3 s and hides the
	/// particle after 4 s.
	/// </summary>
	public void PromoSubmitButtonPress()
    {
		if (!_promoInputValue.text.Equals (string.Empty)) 
		{
			for (int i = 0; i < _promoData.Count; i++) 
			{
				if(_promoInputValue.text.Equals(_promoData[i].promoCode) && _promoData[i].isUsed==false)
				{
					Preferences.Credits+=_promoData[i].promoValue;
					BESetting.Gold.ChangeTo(Preferences.Credits);
					UpdateUI();
					_promoData[i].isUsed=true;
					PlayerPrefs.SetInt(_promoData[i].promoCode,1);
					_promoPanelWarningText.text=Helper.FormatCurrency(_promoData[i].promoValue)+" Coins Added!";
					StartCoroutine (Helper.InvokeInSeconds (2, delegate {
						_promoPanelWarningText.text = string.Empty;
					}));
					promoWinParticle.SetActive(true);
					StartCoroutine (Helper.InvokeInSeconds (4, delegate {
						promoWinParticle.SetActive(false);
					}));
					// Invoke looks ClosePromoBox up by name, so renaming that method stops this
					// call from closing the box.
					Invoke("ClosePromoBox",3);
					return;
				}
				else
				{
					// "Invalid Entry" appears only after the last entry has been checked without a
					// match, which includes an already used code. With an empty _promoData list, a
					// non-empty entry gets no message.
					if(i==_promoData.Count-1)
					{
						_promoPanelWarningText.text="Invalid Entry";
						StartCoroutine (Helper.InvokeInSeconds (2, delegate {
							_promoPanelWarningText.text = string.Empty;
						}));
						ClearInputField();
					}
				}
			}
		}
		else
		{
			_promoPanelWarningText.text="Invalid Entry";
			StartCoroutine (Helper.InvokeInSeconds (2, delegate {
				_promoPanelWarningText.text = string.Empty;
			}));
			ClearInputField();
		}
	}

	public void ClosePromoBox()
    {
		_promoPanelWarningText.text=string.Empty;
		ClearInputField();
		promoBox.SetActive(false);
	}

	void ClearInputField()
    {
		_promoInputValue.text = string.Empty;
		// Refocuses the field so the player can type again straight away.
		_promoInputValue.ActivateInputField ();
	}

	public void OnMenuButtonClick()
    {
		SettingsPanel.SetActive (true);
	}

	public void OpenShopPanelButton()	
    {
		ShopManager.instance.OpenShopPanel ();
    }

	public void OpenOutOfCoinsPanel()
    {
		MystryBoxScript.instance.OpenOutOfCoinsPanel();
	}

	public void MoreGamesButton()
    {
		 
	}

	/// <summary>
	/// With gameExitCounter at 2 and a connection, the method returns without quitting. Otherwise
	/// it quits, and it counts the exit only when MystryBoxScript reports a connection.
	/// </summary>
	public void YesExitGame()
    {
		wantsToExit = true;
		if (Preferences.gameExitCounter == 2 && MystryBoxScript.instance.thereIsConnection) 
		{
		} 
		else
       {
			if (MystryBoxScript.instance.thereIsConnection) 
			{
				Preferences.gameExitCounter++;
			}
			Application.Quit ();
		}
	}

	public void HideFor10MinsCallBack()
    {
		// Calls ShowBottomBannerAd by name after 600 seconds, which is ten minutes.
		Invoke ("ShowBottomBannerAd", 600);
	}

	void CloseHideAdsPanel()
    {	
	}

	public void LoadExitBannerAd()
    {
	}

	public void ShowBottomBannerAd()	
    {
	}

	public void ShowExitBannerAd()
    {	
	}

	public void HideBottomBannerAd()
    {	
	}

	public void HideExitBannerAd()	
    {
	}
}
