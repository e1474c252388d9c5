/*
 * Grants a level-based credit bonus once at least four hours have passed since a first-launch
 * timestamp kept in PlayerPrefs, and shows a popup that announces it. On the first run Start saves
 * the current time under "sysString" and sets "IsBonusGiven" to 0. On later runs, while that flag
 * is still 0 and enough time has passed, Start adds the bonus to the stored money, copies the
 * total into GLOBAL.totalCredit and sets the flag to 1. BonusWins pays the same amount whenever it
 * is called. Money is written to PlayerPrefs and GLOBAL.totalCredit together so the two agree.
 */
using System;
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start. The object persists across scene loads, so this stays set after scene
    /// changes.
    /// </summary>
    public static BonusManager instance = null;
    DateTime currentDate;
    DateTime oldDate;
    public GameObject popupObject;
    public tk2dTextMesh bonusText;
    public bool showLable;

    void Start()
    {
        instance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
        currentDate = System.DateTime.Now;

        // A missing or empty "sysString" means first launch. Otherwise it holds a
        // DateTime.ToBinary value written as a decimal string, and Convert.ToInt64 throws if that
        // text is not numeric.
        if (PlayerPrefs.GetString("sysString").Length > 0)
        {
            
            long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
            DateTime oldDate = DateTime.FromBinary(temp);
            TimeSpan difference = currentDate.Subtract (oldDate);
            // The timestamp is written only on the first run, so this measures from first launch.
            // For example, a stamp of 08:00 and a launch at 12:30 give 4.5 hours and pass; a
            // launch at 11:59 does not.
            if (difference.TotalHours >= 4)
            {
                if (PlayerPrefs.GetInt("IsBonusGiven", 0) == 0)
                {
                  
                    getBonusChipsAccordingToLevel();
                    // 100000 is the fallback when the money key is absent.
                    int money = PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING, 100000);
                    money = money + getBonusChipsAccordingToLevel();
                    PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, money);
                    GLOBAL.totalCredit = money;
                    // The amount is computed again from the level. The level has not changed since
                    // the addition, so the text shows the same number that was added.
                    bonusText.text = "Congratulations... " + "\n  You Got " + getBonusChipsAccordingToLevel()+ " Bonus Credits";
                    popupObject.SetActive(true);
                    // Start never pays while this flag is 1. Only the first-run branch writes it
                    // back to 0.
                    PlayerPrefs.SetInt("IsBonusGiven", 1);
                }
            }
        }
        else
        {
            
            PlayerPrefs.SetInt("IsBonusGiven", 0);
            PlayerPrefs.SetString("sysString",System.DateTime.Now.ToBinary().ToString());
            // Set only on the first-run branch.
            showLable = true;
        }
    }
    /// <summary>
    /// Picks a bonus tier from the level: 0–14 gives 5000, 15–29 gives 10000, 30–44 gives 20000,
    /// 45–59 gives 30000, 60–74 gives 40000, and 75 or more gives 50000. Level 32, for example,
    /// gives 20000. A negative level matches no branch and gives 0.
    /// </summary>
    int getBonusChipsAccordingToLevel()
    {
        int count = GLOBAL.getLevelNumber();
        int bonusChips = 0;

        if (count >= 0 && count < 15)
        {
            bonusChips = 5000;
        }
        else if (count >= 15 && count < 30)
        {
            bonusChips = 10000;
        }
        else if (count >= 30 && count < 45)
        {
            bonusChips = 20000;

        }
        else if (count >= 45 && count < 60)
        {
            bonusChips = 30000;

        }
        else if (count >= 60 && count < 75)
        {
            bonusChips =40000;

        }
        else if (count >= 75)
        {
            bonusChips = 50000;
        }

        return bonusChips;
    }

    /// <summary>
    /// Pays the tier bonus at once, with no four-hour check and without reading or setting
    /// IsBonusGiven. It updates PlayerPrefs, GLOBAL.totalCredit, the text and the popup in the same
    /// order Start does.
    /// </summary>
    public void BonusWins()
    {
        Debug.Log("Burada çalıştı");
        getBonusChipsAccordingToLevel();
        int money = PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING, 100000);
        money = money + getBonusChipsAccordingToLevel();
        PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, money);
        GLOBAL.totalCredit = money;
        bonusText.text = "Congratulations... " + "\n  You Got " + getBonusChipsAccordingToLevel() + " Bonus Credits";
        popupObject.SetActive(true);
    }

    public void hidePopup()
    {
        popupObject.SetActive(false);
    }
}
