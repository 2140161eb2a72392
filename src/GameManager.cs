using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Scene-wide manager for health, fuel, repair score, docking refills and the rewarded-ad refill.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Instance
    public static GameManager instance; //public and static so other scripts can access using GameManager.instance

    //UI dynamic items
    public Text healthText;
    public Text healthRefillText;
    public Text fuelText;
    public Text fuelRefillText;
    public GameObject refillAdvert;
    public GameObject refillAdvertSuccess;

    //UI static items
    public Text repairscoreText;

    //Dropdown menu
    public GameObject[] dockbuttons;
    public Text docktimerText;

    //other variables
    private int healthmax = 100;
    private int fuelmax = 100;
    private int docktimer = 11;
    /// <summary>
    /// Static, so its value is shared by every instance and is not reset when a new manager is
    /// created; Awake displays the carried value.
    /// </summary>
    public static int repairscore = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;    //if var instance is null, set var to this
        }
        else if (instance != this)
        {
            Destroy(gameObject);    //if var instance != this, this object is a seconday instance and should be destroyed
        }

        healthText.text = "HEALTH: " + healthmax + "%";
        repairscoreText.text = "REPAIRS: " + repairscore + "/10"; //REPAIRS 0/10
        healthRefillText.gameObject.SetActive(false); //turning healthRefillText off
        docktimerText.gameObject.SetActive(false); //turning docktimerText off
        fuelRefillText.gameObject.SetActive(false); //turning fuelRefillText off
        refillAdvert.gameObject.SetActive(false); //turning AdWindow off
        refillAdvertSuccess.gameObject.SetActive(false); //turning AdSuccessWindow off
    }
    public void Fuel(int fuel)
    {
        fuelmax = fuelmax - fuel;
        fuelText.text = "FUEL: " + fuelmax + "%";
        if (fuelmax < 50)
            fuelText.color = Color.red;
        // Integer bands that match exactly 50, 25 or 10 fuel; a deduction that steps over a mark
        // (e.g. 52 to 48) never shows the ad prompt for it.
        if ((fuelmax > 49 && fuelmax < 51) || (fuelmax > 24 && fuelmax < 26) || (fuelmax > 9 && fuelmax < 11))
        {
            // Stays paused until AdWindowClose or AdRefill sets the time scale back to 1.
            AdPauseOn();
            refillAdvert.gameObject.SetActive(true);
        }
        // Fuel and health are not clamped, so they can go below zero; any value of 0 or less ends
        // the game.
        if (fuelmax < 1)
        {
            fuelText.text = "NO FUEL";
            GameOver();
        }
    }
    public void PlayerHealth(int health)
    {
        healthmax = healthmax - health;
        healthText.text = "HEALTH: " + healthmax + "%";
        if (healthmax < 50)
            healthText.color = Color.red;
        if (healthmax < 1)
        {
            healthText.text = "NO HEALTH";
            GameOver();
        }
    }
    public void RepairScore(int repair)
    {
        repairscore += repair;
        repairscoreText.text = "REPAIRS: " + repairscore + "/10";
        if (repairscore < 10)
        {
            TextManager.instance.RepairSuccessfulOn(); //calling RepairSuccessful method from TextManager
        }
        // At 10 or more the label is pinned to 10/10, even if the score goes higher.
        if (repairscore > 9)
        {
            repairscoreText.text = "REPAIRS: 10/10";
            repairscoreText.color = Color.green;
            TextManager.instance.AllRepairsCompletedOn(); //calling AllRepairsCompleted method from TextManager
            StartManager.instance.AllRepairsCompleted();
        }
    }

    //Shuttle and Spacestation dropdown menu
    public void Dock()
    {
        //menu changes
        foreach (GameObject dockbutton in dockbuttons)
        {
            dockbutton.gameObject.SetActive(false);
        }

        // Started by name, because StopCoroutine with a string only stops coroutines that were
        // started with a string.
        StartCoroutine("DockTimer"); //wait starts
    }
    public void UnDock()
    {
        //stopping all coroutines
        StopCoroutine("DockTimer");
        StopCoroutine("RefillFuel");
        StopCoroutine("RefillPlayerHealth");

        //menu changes
        foreach (GameObject dockbutton in dockbuttons)
        {
            dockbutton.gameObject.SetActive(true);
        }

        //turning off refill texts
        fuelRefillText.gameObject.SetActive(false);
        // Reset to red so the next refill starts red and only turns green once full.
        fuelRefillText.color = Color.red; // for Advert refill
        healthRefillText.gameObject.SetActive(false);
        healthRefillText.color = Color.red; // for Advert refill
        docktimerText.gameObject.SetActive(false);
    }

    //Coroutines
    IEnumerator DockTimer() //count down 10s to refill and then refill
    {
        // timer
        docktimerText.gameObject.SetActive(true); //turning docktimerText on for countdown
        // Decrements before display, so the label shows 10 down to 0 over 11 one-second waits.
        docktimer = 11;
        while (docktimer > 0)
        {
            docktimer--;
            docktimerText.text = "refuel / rehealth: " + docktimer;
            // WaitForSeconds uses scaled time, so the countdown freezes while the ad pause has the
            // time scale at 0.
            yield return new WaitForSeconds(1);
        }
        StartCoroutine("RefillFuel");
        StartCoroutine("RefillPlayerHealth");
        Debug.Log("Start refilling fuel and health");
        fuelRefillText.gameObject.SetActive(true); //turning fuelRefillText on
        healthRefillText.gameObject.SetActive(true); //turning healthRefillText on
        docktimerText.gameObject.SetActive(false);  //turning docktimerText back off
    }
    IEnumerator RefillFuel()
    {
        while (fuelmax < 100)
        {
            // Refills 1% per second, e.g. 40% fuel takes 60 seconds to reach 100%.
            fuelmax++;
            fuelRefillText.text = "FUEL: " + fuelmax + "%";
            fuelText.text = "FUEL: " + fuelmax + "%";
            // Turns green only above 50, and Fuel turns red only below 50, so a value of exactly
            // 50 keeps its previous color.
            if (fuelmax > 50)
                fuelText.color = Color.green;
            yield return new WaitForSeconds(1);
        }
        fuelRefillText.color = Color.green;
    }
    IEnumerator RefillPlayerHealth()
    {
        while (healthmax < 100)
        {
            healthmax++;
            healthRefillText.text = "HEALTH: " + healthmax + "%";
            healthText.text = "HEALTH: " + healthmax + "%";
            if (healthmax > 50)
                healthText.color = Color.green;
            yield return new WaitForSeconds(1);
        }
        healthRefillText.color = Color.green;
    }

    //GameOver
    void GameOver()
    {
        StartManager.instance.TryAgain(); //calling TryAgain method from StartManager
    }

    //Advertisement
    void AdPauseOn()
    {
        Time.timeScale = 0; //pausing game
    }
    void AdPauseOff()
    {
        Time.timeScale = 1; //continuing game
    }
    public void AdWindowClose()
    {
        refillAdvert.gameObject.SetActive(false); //Discard refill
        AdPauseOff();
    }
    public void ShowRewardedAd() //called at YES button
    {
        // The placement id must match the ad placement; if it isn't ready, nothing happens and the
        // ad window stays open.
        if (Advertisement.IsReady("rewardedVideo")) //matches with id given to the ad
        {
            var options = new ShowOptions { resultCallback = HandleShowResult }; //HandleShowResult indicates how the game should respond to the video
            Advertisement.Show("rewardedVideo", options);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                AdRefill();
                refillAdvertSuccess.gameObject.SetActive(true); //SUCCESS Ad message
                // AdRefill has already restored the time scale to 1, which lets this scaled-time
                // Invoke fire after 2 seconds.
                Invoke("RefillAdvertSuccessOff", 2); //delayed execution for x seconds
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                AdWindowClose();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                AdWindowClose();
                break;
        }
    }
    public void AdRefill()
    {
        //fuel
        fuelmax = 100;
        fuelText.text = "FUEL: " + fuelmax + "%";
        fuelText.color = Color.green;

        //health
        healthmax = 100;
        healthText.text = "HEALTH: " + healthmax + "%";
        healthText.color = Color.green;

        refillAdvert.gameObject.SetActive(false); //turning AdWindow off
        AdPauseOff();
    }
    void RefillAdvertSuccessOff()
    {
        refillAdvertSuccess.gameObject.SetActive(false);
    }
}
