/*
 * Runs an egg-picking bonus round. Each enable resets the tally, gives every egg unlockedSprite,
 * and assigns numbers half a second later. The player taps up to three numbered eggs. The first
 * pick sets bonusMoney and each later pick multiplies it, and only the increase is added to
 * GLOBAL.totalCredit. After the third pick every egg is revealed, and two seconds later OnBack
 * stores the money, hides the round and shows the total win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EggTouchListener : MonoBehaviour {

    public GameObject[] allEggs;
    public tk2dTextMesh bonusText;
    public tk2dTextMesh Credit_text;
    public GameObject AnimatedText;
    public UnityEngine.Sprite ParticleSprite;
    public UnityEngine.Sprite DisplayedSprite;
    public UnityEngine.Sprite unlockedSprite;

    private int bonusMoney;
    private int totalClickedEgg;
	// Use this for initialization
	void Start () {
            GenerateAllEggNo();
	    
	}
	
    /// <summary>
    /// On first activation OnEnable runs before Start, so Start numbers the eggs at once and the
    /// invoke numbers them again 0.5 s later. On later enables, eggs reset to -1 by Egg.OnEnable
    /// ignore taps until the invoke runs.
    /// </summary>
    void OnEnable()
    {
        totalClickedEgg = 0;
        bonusMoney = 0;
        Invoke("GenerateAllEggNo", 0.5f);
        bonusText.text = string.Empty + bonusMoney;
        Credit_text.text = string.Empty + GLOBAL.totalCredit;
        AnimatedText.SetActive(false);
        AnimatedText.GetComponent<Animator>().enabled = false;

        foreach (GameObject egg in allEggs)
        {
            egg.GetComponent<SpriteRenderer>().sprite = unlockedSprite;
        }
    }

	// Update is called once per frame
	void Update () {

        // Taps stop being read after three picks, while Escape still leaves the round at any time.
        if (totalClickedEgg < 3)
        {
            detechTouch();
        }
        if (Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf)
        {
            OnBack();
        }
	}

    /// <summary>
    /// Uses the main camera and a 3D physics raycast, so each egg needs a 3D collider and the main
    /// camera must exist.
    /// </summary>
    void detechTouch()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // An egg still at -1 has no number yet, so a tap before the numbers are given is
                // ignored.
                if (hit.transform.GetComponent<Egg>() && hit.transform.GetComponent<Egg>().GeneratedNo != -1)
                {
                    SoundManager.instance.PlayNumberOpenSound();
                    // Disabling the collider keeps the same egg from being counted twice.
                    hit.transform.collider.enabled = false;
                    totalClickedEgg++;
                    StartCoroutine(TextAnimation(hit.transform.gameObject));
                    if (totalClickedEgg == 3)
                    {
                        StartCoroutine(DisplayAllEgg());
                    }
                }
            }
        }

    }

    /// <summary>
    /// Example: picks of 3, then 1, then 5 move bonusMoney from 0 to 3 (credits +3), then 3 to 3
    /// (+0), then 3 to 15 (+12), so 15 is credited in total. The floating text reads "3", then "3 *
    /// 1", then "3 * 5".
    /// </summary>
    IEnumerator TextAnimation(GameObject touchedEgg)
    {
        int generatedNo = touchedEgg.GetComponent<Egg>().GeneratedNo;
        int tempBonus = bonusMoney;
        AnimatedText.GetComponent<tk2dTextMesh>().text = bonusMoney == 0 ? generatedNo.ToString() : bonusMoney.ToString();
        bonusMoney = bonusMoney == 0 ? bonusMoney + generatedNo : generatedNo * bonusMoney;
        // Only this pick's rise is credited, so the credits gain the final prize once.
        int addedBonus = bonusMoney - tempBonus;
       

        if (tempBonus == 0)
        {
            yield return new WaitForSeconds(0.25f);
            SpriteRenderer targetRend = touchedEgg.GetComponent<SpriteRenderer>();
            targetRend.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            touchedEgg.GetComponent<SpriteRenderer>().sprite = DisplayedSprite;
            while (targetRend.color.a <= 0.9f)
            {
                targetRend.color = Color.Lerp(targetRend.color, new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.02f);
                yield return 0;
            }

            targetRend.color = Color.white;
            touchedEgg.transform.GetComponent<Egg>().DisplayEggNumber();

            displayAnimatedText();
            StartCoroutine(playTextAnimation());
            GLOBAL.totalCredit += addedBonus;
            Credit_text.text = string.Empty + GLOBAL.totalCredit;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            SpriteRenderer targetRend = touchedEgg.GetComponent<SpriteRenderer>();
            targetRend.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            touchedEgg.GetComponent<SpriteRenderer>().sprite = DisplayedSprite;
            while (targetRend.color.a <= 0.9f)
            {
                targetRend.color = Color.Lerp(targetRend.color, new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.02f);
                yield return 0;
            }
            targetRend.color = Color.white;
            touchedEgg.transform.GetComponent<Egg>().DisplayEggNumber();
            AnimatedText.GetComponent<tk2dTextMesh>().text += " * " + generatedNo;
            displayAnimatedText();
            StartCoroutine(playTextAnimation());
            GLOBAL.totalCredit += addedBonus;
            Credit_text.text = string.Empty + GLOBAL.totalCredit;
        }
        // playTextAnimation has already run up to its first 0.01 s wait, so moving the text onto
        // the egg here comes before the text's first step toward bonusText.
        AnimatedText.transform.position = touchedEgg.transform.position;

        // The total label catches up one second after each reveal.
        yield return new WaitForSeconds(1f);
        bonusText.text = string.Empty + bonusMoney;
        AnimatedText.SetActive(false);
        AnimatedText.GetComponent<Animator>().enabled = false;
    }

    void displayAnimatedText()
    {
        AnimatedText.SetActive(true);
        AnimatedText.GetComponent<tk2dTextMesh>().color = new Color(255.0f, 255.0f, 255.0f, 1.0f);
    }

    /// <summary>
    /// Gives four distinct random eggs the value 1 and every other egg a random number from 2 up
    /// to, but not including, selectedbet/15. A bet of 150 gives 2 to 9, for example. A repeated
    /// index steps i back to draw again, so allEggs must hold at least four eggs.
    /// </summary>
    void GenerateAllEggNo()
    {
        List<int> usedindex = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            int randomOneIndex = UnityEngine.Random.Range(0, allEggs.Length);
            if (usedindex.Contains(randomOneIndex))
            {
                i--;

            }
            else
            {
                usedindex.Add(randomOneIndex);
                allEggs[randomOneIndex].GetComponent<Egg>().GeneratedNo =1;
            }
         }

        foreach (GameObject egg in allEggs)
        {
            if (usedindex.Contains(System.Array.IndexOf(allEggs, egg)))
            {
                continue;
            }
            int randomNo =  UnityEngine.Random.Range(2,GLOBAL.selectedbet/15);
                egg.transform.GetComponent<Egg>().GeneratedNo = randomNo;

        }
    }

    /// <summary>
    /// Reveals every egg one second after the third pick, then leaves two seconds later.
    /// </summary>
    IEnumerator DisplayAllEgg()
    {
        yield return new WaitForSeconds(1f);
        foreach (GameObject egg in allEggs)
        {
            egg.transform.GetComponent<SpriteRenderer>().sprite = DisplayedSprite;
            egg.transform.GetComponent<Egg>().DisplayEggNumber();
            
        }
        yield return new WaitForSeconds(2f);
        OnBack();
    }
    /// <summary>
    /// StopAllCoroutines cancels any fade or text motion still running. The credit shown here and
    /// on SlotMachine is synced before GuiManager stores the money. The object is then deactivated,
    /// and the final bonusMoney is passed to the win popup.
    /// </summary>
    public void OnBack()
    {
        StopAllCoroutines();
        Credit_text.text = string.Empty + GLOBAL.totalCredit;
        SlotMachine.instance.txttotalCredits.text = string.Empty + GLOBAL.totalCredit;
        GuiManager.instance.StoreGameMoney();
        gameObject.SetActive(false);
        GuiManager.instance.DisplayTotalWinPopup(bonusMoney);

    }

    /// <summary>
    /// Each step waits 0.01 s, moves the text 5% of the remaining distance toward bonusText, lowers
    /// alpha by 0.01 and then starts itself again. Text that starts at alpha 1 is clear after 100
    /// steps, while TextAnimation hides it after one second anyway.
    /// </summary>
    IEnumerator playTextAnimation()
    {
        Vector3 toPos = bonusText.transform.position;
        float distance = Vector3.Distance(AnimatedText.transform.position, toPos);
        if (distance > 0.0f)
        {
            yield return new WaitForSeconds(0.01f);
            Vector3 diff = AnimatedText.transform.position- toPos;
            AnimatedText.transform.position = AnimatedText.transform.position- diff * 0.05f;
            Color c = AnimatedText.GetComponent<tk2dTextMesh>().color;
            c.a -= 0.01f;
            AnimatedText.GetComponent<tk2dTextMesh>().color = c;
            StartCoroutine(playTextAnimation());
        }
        else
        {
            Debug.Log("Else");
        }
    }
}
