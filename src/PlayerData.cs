/*
 * Holds the player's theme unlock state and animates the XP bar. Start publishes the component as
 * the static PlayerData.data, builds one theme entry for each unlock level, and marks themes as
 * unlocked from Preferences.unlockedTheme. UpdateUI computes a single XP fill ratio and passes it
 * to two coroutines, one for the text and one for the image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class ThemesData
{
    public int unlockOnLevel;
    public bool isUnlocked;
}

public class PlayerData : MonoBehaviour
{
	public static PlayerData data;

    public Image xpFillImage;
    public Text xpText;
    public Text levelText;
    long targetXP;

    /// <summary>
    /// Set by CheckThemes to one more than the saved unlocked-theme count.
    /// </summary>
    int nextLockedTheme = 1;

    int[] unlockLevelForThemes = new int[] { 0, 10, 15, 20 };

    [HideInInspector]
    public List<ThemesData> themesData;

    public List<long> unlocked_Bets = new List<long>();

    public GameObject LevelUpPanel;
    public Text levelUpText;
    public Text freeCoinsText;
    public Text maxBetText;

    // Use this for initialization
    void Start ()
    {
		data = this;
        SetupThemes();
        CheckThemes();
    }

    void SetupThemes()
    {
        // Clearing first lets the list be rebuilt without duplicates; it ends up with four
        // entries, for levels 0, 10, 15 and 20.
        themesData.Clear();
        for (int i = 0; i < unlockLevelForThemes.Length; i++)
        {
            ThemesData tempThemeData = new ThemesData();
            tempThemeData.unlockOnLevel = unlockLevelForThemes[i];
            themesData.Add(tempThemeData);
        }
    }

    void CheckThemes()
    {
        nextLockedTheme = Preferences.unlockedTheme + 1;
        for (int i = 0; i < unlockLevelForThemes.Length; i++)
        {
            // Themes with an index below the saved count are unlocked. With a count of 2, themes 0
            // and 1 are unlocked, themes 2 and 3 are locked, and nextLockedTheme is 3.
            if (i < Preferences.unlockedTheme)
            { themesData[i].isUnlocked = true; }
            else
            { themesData[i].isUnlocked = false; }
        }


        // The menu refresh is only requested when the loaded scene index is 0.
        if (Application.loadedLevel == 0)
        {
            MenuManager.instance.CheckUnlockedLevels();
        }
    }

    /// <summary>
    /// Returns currentValue / MaxValue, e.g. 50 of 200 gives 0.25; a zero or negative MaxValue
    /// gives 0.
    /// </summary>
    float GetFillAmmountValue(long MaxValue,long currentValue)
    {
        if(MaxValue > 0)
        {
            return (currentValue*MaxValue) / (10 * MaxValue * (MaxValue/10f));
        }
        return 0f;
    }

    public void AddXP(long tempXPToAdd)
    {
        Preferences.playerxp += (int)tempXPToAdd;
    }

    void UpdateUI()
    {
        levelText.text = Preferences.playerlevel.ToString();

        // The text receives the ratio as a percentage, so 0.25 is shown counting up to 25.
        StartCoroutine(AnimateXPText(GetFillAmmountValue(targetXP, Preferences.playerxp) * 100));
        StartCoroutine(AnimateFillAmount((GetFillAmmountValue(targetXP, Preferences.playerxp))));
    }

    IEnumerator AnimateXPText(float targetVal)
    {
        // The current label must hold a number for float.Parse to succeed; the count rises at 200
        // per second.
        float currentVal = float.Parse(xpText.text);
        while (currentVal < targetVal)
        {
            currentVal += Time.deltaTime * 200;
            xpText.text = currentVal.ToString("##0");
            yield return null;
        }
        xpText.text = targetVal.ToString("##0.##");
        yield return null;
    }
    IEnumerator AnimateFillAmount(float targetVal)
    {
        float currentVal = xpFillImage.fillAmount;
        // Fill grows by one unit per second and only increases; if the target is lower, the loop
        // is skipped and the fill is set directly.
        while (currentVal < targetVal)
        {
            xpFillImage.fillAmount += Time.deltaTime;
            currentVal = xpFillImage.fillAmount;
            yield return null;
        }
        xpFillImage.fillAmount = targetVal;
        yield return null;
    }



}
