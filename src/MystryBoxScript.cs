/*
 * Runs a three-step mystery box reward screen. Each step is a box opened by watching a rewarded
 * video, and opening all three pays a random bonus prize. Awake keeps one persistent instance,
 * pairs the box and button children, and starts a connection check. The panel openers refuse to
 * show the boxes while thereIsConnection is false. Preferences.lastMysteryBoxOpened counts opened
 * boxes and is shared by every step. OpenBoxButtonPress leads to OpenBoxCallBack, then
 * collectingReward, then CheckMysteryBoxData, which redraws the boxes and starts the bonus once
 * the count reaches 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MystryBoxScript : MonoBehaviour {
    public static MystryBoxScript instance;
    /// <summary>
    /// Payout per box index, read as priceList[itemNum], so box 0 pays 500, box 1 pays 1000 and box
    /// 2 pays 3000.
    /// </summary>
    int[] priceList = new int[] { 500, 1000, 3000 };
    /// <summary>
    /// Candidate prizes for the bonus; one is picked at random each time the bonus runs.
    /// </summary>
    int[] mysteryPrices = new int[] { 2000, 3000, 5000, 7000 };
    public GameObject mysterBoxPanel;
    public GameObject OutOfCoinsPanel;
    public Transform boxParent;
    public Transform openButtonParent;
    public Sprite normalSprite;
    public Sprite openedSprite;
    public GameObject wonPanel;
    public UnityEngine.UI.Text wonAmountText;
    public GameObject mysteryAnimationObject;
    public GameObject mysteryBoxImage;

    public UnityEngine.UI.Image progressBar;
    public UnityEngine.UI.Text progressText;

    public string url = "http://www.google.com";
    public bool thereIsConnection;

    List<GameObject> boxesList = new List<GameObject>();
    List<GameObject> openButtonList = new List<GameObject>();

    int selectedBoxNum;

    public Color normalColor;
    public Color openedColor;

    void CheckConnection()
    {
        StartCoroutine(checkingConnection());
    }
    IEnumerator checkingConnection()
    {
        // The flag is cleared before the request, so it stays false while the request is in
        // flight.
        thereIsConnection = false;
        yield return null;
        WWW www = new WWW(url);

        // wait until the download is done
        yield return www;

        SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(www.text);
        // The flag becomes true only when the response text parses to a non-null JSON node; any
        // reply that doesn't parse leaves it false.
        if (node == null)
        {
            thereIsConnection = false;
        }
        else
        {
            thereIsConnection = true;    // we got a valid response from the server
        }
    }

    void Awake()
    {
        // check if this gameobject is null will destroy the new instance
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject); //make the instance dont destroy

            SetupUI();
            CheckConnection();
        }
        else
        {
            // A second copy, for example from reloading the scene, removes itself, so the static
            // instance keeps its UI lists and connection flag.
            Destroy(this.gameObject); //destro the new instance
        }
    }
    void OnDisable()
    {

    }

    /// <summary>
    /// Pairs box child i with button child i by position, so openButtonParent needs at least as
    /// many children as boxParent, in the same order.
    /// </summary>
    void SetupUI()
    {
        boxesList.Clear();
        openButtonList.Clear();
        for (int i = 0; i < boxParent.childCount; i++)
        {
            boxesList.Add(boxParent.GetChild(i).gameObject);
            openButtonList.Add(openButtonParent.GetChild(i).gameObject);
        }
    }

    void ChangeButtonStatus(bool status)
    {
        foreach (GameObject temp in openButtonList)
        {
            temp.GetComponent<UnityEngine.UI.Button>().interactable = status;
        }
    }

    public void OpenMysteryBoxPanel()
    {
        // With no connection the no-internet screen is shown and all three containers are hidden,
        // including the first child of this object.
        if (!thereIsConnection)
        {
            LoadingScript.instance.OpenNoInternetScreen();
            mysterBoxPanel.SetActive(false);
            OutOfCoinsPanel.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            ChangeButtonStatus(true);
            transform.GetChild(0).gameObject.SetActive(true);
            mysterBoxPanel.SetActive(true);
            OutOfCoinsPanel.SetActive(false);
            // Redraws the boxes from the saved count each time the panel opens.
            CheckMysteryBoxData();
        }
    }

    public void OpenOutOfCoinsPanel()
    {
        Debug.LogError("CAALLED");
        transform.GetChild(0).gameObject.SetActive(true);
        OutOfCoinsPanel.SetActive(true);
        mysterBoxPanel.SetActive(false);
    }

    public void OpenShopPanel()
    {
        ShopManager.instance.OpenShopPanel();
        CloseButtonPress();
    }

    public void CloseButtonPress()
    {
        mysteryAnimationObject.SetActive(false);
        mysterBoxPanel.SetActive(false);
        OutOfCoinsPanel.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OpenBoxButtonPress(int boxNum)
    {
        // The index is stored here because the ad callback only receives a reward name, and
        // CollectReward reads this field later.
        selectedBoxNum = boxNum;

        if (thereIsConnection)
        {
            // Buttons are disabled so a second tap can't queue another video; the delayed callback
            // turns them back on after 2 seconds even if no reward arrives.
            ChangeButtonStatus(false);
            LoadingScript.instance.OpenLoadingScreen();
            StartCoroutine(Helper.InvokeInSeconds(2,() =>
            {
                ChangeButtonStatus(true);
            }));
            AdsManager.instance.ShowRewardedVideo("MystryBox", OpenBoxCallBack);
        }
        else
        {
            LoadingScript.instance.OpenNoInternetScreen();
        }
    }

    void OpenBoxCallBack(string rewardName)
    {
        // Callbacks whose reward name is not "MystryBox" are ignored, so no credits are paid for
        // them.
        if (rewardName.Equals("MystryBox"))
        {
            ChangeButtonStatus(true);
            // The count is raised before the reward coroutine runs. The later CheckMysteryBoxData
            // then sees the new value and moves on to the next box.
            Preferences.lastMysteryBoxOpened++;
            CollectReward(selectedBoxNum);
            LoadingScript.instance.LoadingPanel.SetActive(false);
        }
    }

    void CollectReward(int itemNum)
    {
        StartCoroutine(collectingReward(itemNum));
    }

    IEnumerator collectingReward(int itemNum)
    {
        // Hiding this box's button at once stops it from being tapped again during the 1.2 s wait.
        openButtonList[itemNum].SetActive(false);
        yield return new WaitForSeconds(1.2f);

        // The prize comes from the box index, not from the count. For box 1, 1000 is added and the
        // panel shows "$1000".
        Preferences.Credits += priceList[itemNum];
        wonPanel.SetActive(true);
        wonAmountText.text = "$" + priceList[itemNum].ToString();
        BE.BESetting.Gold.ChangeTo(Preferences.Credits);
        MenuManager.instance.UpdateUI();

        boxesList[itemNum].transform.GetChild(0).gameObject.SetActive(false);
        boxesList[itemNum].transform.GetChild(1).gameObject.SetActive(true);
        boxesList[itemNum].GetComponent<UnityEngine.UI.Image>().sprite = openedSprite;

        // The won panel stays up for 4.2 s. The redraw afterwards starts the bonus when this was
        // the third box.
        yield return new WaitForSeconds(4.2f);
        wonPanel.SetActive(false);
        wonAmountText.text = priceList[itemNum].ToString();
        CheckMysteryBoxData();
    }
     void OpenMysteryBoxReward()
    {
        StartCoroutine(OpeningMysteryBoxReward());
    }
    IEnumerator OpeningMysteryBoxReward()
    {
        mysteryAnimationObject.SetActive(true);
        mysteryBoxImage.SetActive(false);
        mysteryAnimationObject.transform.GetChild(0).gameObject.SetActive(true);
        mysteryAnimationObject.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        mysteryAnimationObject.transform.GetChild(0).gameObject.SetActive(true);
        mysteryAnimationObject.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        // The integer overload of Random.Range excludes its upper bound, so the index runs from 0
        // to 3 and each of the four prizes can come up.
        int mysteryPrize = mysteryPrices[UnityEngine.Random.Range(0, mysteryPrices.Length)];
        mysteryAnimationObject.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = mysteryPrize.ToString();
        mysteryAnimationObject.transform.GetChild(1).gameObject.SetActive(true);
        mysteryAnimationObject.transform.GetChild(0).gameObject.SetActive(false);
        mysteryAnimationObject.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = normalSprite;
        wonPanel.SetActive(true);
        wonAmountText.text = "$" + mysteryPrize.ToString();
        yield return new WaitForSeconds(0.3f);
        // The prize text is written again after the sprite swap, with the same value.
        mysteryAnimationObject.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = openedSprite;
        mysteryAnimationObject.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = mysteryPrize.ToString();

        Preferences.Credits += mysteryPrize;
        BE.BESetting.Gold.ChangeTo(Preferences.Credits);
        MenuManager.instance.UpdateUI();
        // Resetting to 0 starts a new cycle of three boxes the next time the boxes are redrawn.
        Preferences.lastMysteryBoxOpened = 0;
        yield return new WaitForSeconds(4.2f);
        wonPanel.SetActive(false);
        wonAmountText.text = "$" + mysteryPrize.ToString();
    }
    public void CloseMysterBoxPanel()
    {
        mysterBoxPanel.SetActive(false);
        mysteryAnimationObject.SetActive(false);
        mysteryBoxImage.SetActive(true);

    }

    void UpdateProgressBar()
    {
        StartCoroutine(UpdateProgressBar(Helper.GetFillAmmountValue(3,Preferences.lastMysteryBoxOpened)));
        
    }

    /// <summary>
    /// Raises the fill by half a unit per second and never lowers it; when the target is below the
    /// current fill, the loop is skipped and the bar jumps to the target.
    /// </summary>
    IEnumerator UpdateProgressBar(float targetFillAmount)
    {
        float currentFillAmount = progressBar.fillAmount;
        while (currentFillAmount < targetFillAmount)
        {
            currentFillAmount += Time.deltaTime/2;
            progressBar.fillAmount = currentFillAmount;
            yield return null;
        }
        progressBar.fillAmount = targetFillAmount;
        // The label shows the saved count, for example "2/3".
        progressText.text = Preferences.lastMysteryBoxOpened.ToString() + "/3";
        yield return null;
    }

    /// <summary>
    /// Replays the box animation, updates the progress bar, then styles each box by comparing its
    /// index with the opened count.
    /// </summary>
    void CheckMysteryBoxData()
    {
        mysteryBoxImage.GetComponent<Animation>().Play();
        UpdateProgressBar();
        // When all three boxes are done, the bonus starts and every box is shown as taken, with
        // its button hidden.
        if(Preferences.lastMysteryBoxOpened == 3)
        {
            OpenMysteryBoxReward();
            for (int i = 0; i < boxesList.Count; i++)
            {
                boxesList[i].transform.FindChild("taken").gameObject.SetActive(true);
                boxesList[i].transform.FindChild("remaining").gameObject.SetActive(false);
                boxesList[i].GetComponent<UnityEngine.UI.Image>().color = openedColor;
                openButtonList[i].SetActive(false);
                boxesList[i].GetComponent<UnityEngine.UI.Image>().sprite = openedSprite;
            }
        }
        else {
            for (int i = 0; i < boxesList.Count; i++)
            {
                // Example with a count of 1: box 0 is taken, box 1 gets the normal colour and an
                // active button, and box 2 shows "remaining" but keeps the opened colour and no
                // button, so it can't be opened yet.
                if(i< Preferences.lastMysteryBoxOpened)
                {
                    boxesList[i].transform.FindChild("taken").gameObject.SetActive(true);
                    boxesList[i].transform.FindChild("remaining").gameObject.SetActive(false);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().color = openedColor;
                    openButtonList[i].SetActive(false);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().sprite = openedSprite;
                }
                else if(i == Preferences.lastMysteryBoxOpened)
                {
                    boxesList[i].transform.FindChild("remaining").gameObject.SetActive(true);
                    boxesList[i].transform.FindChild("taken").gameObject.SetActive(false);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().color = normalColor;
                    openButtonList[i].SetActive(true);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().sprite = normalSprite;
                }
                else if(i > Preferences.lastMysteryBoxOpened)
                {
                    boxesList[i].transform.FindChild("remaining").gameObject.SetActive(true);
                    boxesList[i].transform.FindChild("taken").gameObject.SetActive(false);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().color = openedColor;
                    openButtonList[i].SetActive(false);
                    boxesList[i].GetComponent<UnityEngine.UI.Image>().sprite = normalSprite;
                }
            }
        }
        
    }
}
