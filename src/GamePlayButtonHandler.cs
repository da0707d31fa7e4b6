/*
 * Runs a level's countdown and handles its buttons. The coroutine updates the Timer label once per
 * second and, at zero, switches UIManager to the GameOver screen and shows an ad. Next, Restart
 * and Home load scenes by build index, and the current level is kept in PlayerPrefs under
 * PlayingLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class GamePlayButtonHandler : MonoBehaviour
{

    public GameObject PauseScreen;
    public Text Timer;
    float currCountdownValue;

    // Use this for initialization
    void Start()
    {

        // Time.timeScale persists across scene loads, so a level loaded from the pause screen
        // would otherwise start frozen.
        Time.timeScale = 1;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
        StartCoroutine(StartCountdown());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator StartCountdown()
    {
        float countdownValue = 500;
        UIManager UI = FindObjectOfType<UIManager>();
        currCountdownValue = countdownValue;
        while (currCountdownValue > 0)
        {
            Debug.Log("Countdown: " + currCountdownValue);
            // This wait uses scaled time, so while PauseClicked holds timeScale at 0 the countdown
            // stops.
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
            Timer.text = currCountdownValue.ToString();
        }

        if (currCountdownValue <= 0)
        {
            
            UI.DisableAllScreens();
            UI.ShowMenu("GameOver");

            //Ad UI
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else if (AdmobInit.Instance.interstitial.IsLoaded())
            {
                AdmobInit.Instance.interstitial.Show();
            }
        }
    }

    public void HomeButtonClicked()
    {
        Application.LoadLevel(0);
    }

    public void NextButtonClicked()
    {
        // Saved for Restart. After the last level, or before a locked one, Next goes to the main menu.
        int next = PlayerPrefs.GetInt("PlayingLevel") + 1;
        // Example: PlayingLevel 1 gives next 2, which loads only if DesertStatus is 1; next 3
        // needs JungleStatus 1; PlayingLevel 3 gives 4, which becomes 0.
        if (next > 3 || PlayerPrefs.GetInt(next == 2 ? "DesertStatus" : "JungleStatus") != 1)
        {
            next = 0;
        }
        PlayerPrefs.SetInt("PlayingLevel", next);
        Application.LoadLevel(next);
    }
    public void RestartButtonClicked()
    {
        Application.LoadLevel(PlayerPrefs.GetInt("PlayingLevel"));
    }

    public void PauseClicked()
    {
        Time.timeScale = 0;
        PauseScreen.SetActive(true);
        if (AdmobInit.Instance.interstitial.IsLoaded())
        {
            AdmobInit.Instance.interstitial.Show();
        }
    }

    public void ResumeClicked()
    {
        Time.timeScale = 1;
        PauseScreen.SetActive(false);
    }
}
