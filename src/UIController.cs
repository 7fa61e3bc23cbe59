/*
 * Drives the game's menus and overlays: it switches between the mode-selection canvas and the
 * gameplay canvas, opens and closes the rules, settings, confirm, update and exit panels, and
 * shows the end-of-game winner panel with counting scores and particles. Each mode button sets the
 * game manager's current mode before calling into the manager, and replay reads that mode back to
 * re-enter the same mode. Panels that pause the game set Time.timeScale to 0, and the matching
 * close or confirm path sets it back to 1. Other scripts reach this component through the static
 * instance.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class UIController : MonoBehaviour
{

    #region Singletone;

    /// <summary>
    /// Set in Awake, so it is only valid after this object has awoken; if several copies exist, the
    /// last one to wake wins.
    /// </summary>
    public static UIController instance;

    void Awake()
    {
        instance = this;
    }

    #endregion

    public Canvas ModeSelectionCanvas, GamePlayCanvas;

    public GameObject RulesPanel, SettingPanel, WinnerPanel, BackToLobbyPanel, ReplaySurePanel, UpdatePanel, ExitSurePanel;
    string PlayStorelink = "https://play.google.com/store/apps/details?id=com.yatzy.game";
    public SoundController SoundControllerRef;

    public Text WinnerScoreOfPlayer1, WinnerScoreOfPlayer2;

    public Button SoundButton, SoundButtonOnGamePlay;
    public ParticleSystem WinPartical;
    public GameObject WinPartical2;

    public Text DisplayGameModeName;
    public Image WinnerEmoji;

    public ComputerController ComputerControllerObject;
    public DiceController DiceControllerRef;

    void Start()
    {

        // The default of 1 is written only when no value is stored, so a player's earlier choice
        // survives restarts.
        if (!PlayerPrefs.HasKey("SoundStatus"))
        {
            PlayerPrefs.SetInt("SoundStatus", 1);
        }

        // Every panel starts hidden and only the mode-selection canvas is visible. The computer
        // opponent stays disabled until the VsBot button turns it on.
        RulesPanel.SetActive(false);
        SettingPanel.SetActive(false);
        WinnerPanel.SetActive(false);
        BackToLobbyPanel.SetActive(false);
        ReplaySurePanel.SetActive(false);
        ExitSurePanel.SetActive(false);
        ComputerControllerObject.gameObject.SetActive(false);
        GamePlayCanvas.gameObject.SetActive(false);
        ModeSelectionCanvas.gameObject.SetActive(true);

    }

    void Update()
    {
        // During gameplay, Escape first closes any open overlay and unpauses; only when none is
        // open does it ask whether to leave for the lobby. The winner panel is not in that check,
        // so Escape while it shows opens the lobby prompt. On the mode-selection screen it opens
        // the exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GamePlayCanvas.gameObject.activeSelf)
            {
                Debug.Log("into GAmePlay");
                if (SettingPanel.activeSelf || RulesPanel.activeSelf || ReplaySurePanel.activeSelf || BackToLobbyPanel.activeSelf)
                {
                    SettingPanel.SetActive(false);
                    RulesPanel.SetActive(false);
                    ReplaySurePanel.SetActive(false);
                    BackToLobbyPanel.SetActive(false);
                    Time.timeScale = 1;

                }
                else
                {
                    OpenLobbySurePanel();
                }
            }
            else if (ModeSelectionCanvas.gameObject.activeSelf)
            {
                Debug.Log("into ModeSelection");
                OpenExitSureMethod();

            }
        }
    }

    public void SoloModeButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // The mode is stored before the manager calls below, and the winner panel and replay later
        // branch on it.
        YahtzeeGameManager.instance.CurrenGameMode = GameMode.Solo;

        DisplayGameModeName.text = GameMode.Solo.ToString();

        YahtzeeGameManager.instance.EnableTitle();

        YahtzeeGameManager.instance.WhenSoloModeIsOpen();

        GamePlayCanvas.gameObject.SetActive(true);

        ModeSelectionCanvas.gameObject.SetActive(false);

        YahtzeeGameManager.instance.WhenSoloModeIsOpen();

        AdmobManager.instance.ShowInterstitial();

    }

    public void MultiPlayerModeButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        YahtzeeGameManager.instance.CurrenGameMode = GameMode.MultiPlayer;

        DisplayGameModeName.text = GameMode.MultiPlayer.ToString();

        YahtzeeGameManager.instance.DesableTitle();           //Disable NiceGame Title From Bottom;

        YahtzeeGameManager.instance.WhenAnotherModeIsOpen();

        YahtzeeGameManager.instance.WhenTurnIsPlayer1();

        GamePlayCanvas.gameObject.SetActive(true);

        ModeSelectionCanvas.gameObject.SetActive(false);

        // The second player's name label is found by position: the second child of the parent of
        // that player's total-score text. Changing that hierarchy breaks this lookup.
        YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Player 2";

        AdmobManager.instance.ShowInterstitial();

    }

    public void VsBotModeButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        YahtzeeGameManager.instance.CurrenGameMode = GameMode.VsBot;

        DisplayGameModeName.text = GameMode.VsBot.ToString();

        YahtzeeGameManager.instance.DesableTitle();           //Disable NiceGame Title From Bottom;

        YahtzeeGameManager.instance.WhenAnotherModeIsOpen();

        YahtzeeGameManager.instance.WhenTurnIsPlayer1();

        GamePlayCanvas.gameObject.SetActive(true);

        ModeSelectionCanvas.gameObject.SetActive(false);

        // Only this mode enables the computer opponent object.
        ComputerControllerObject.gameObject.SetActive(true);

        YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Computer";

        AdmobManager.instance.ShowInterstitial();

    }

    public void OpenRulesPanelMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Works as a toggle. Opening the rules also hides settings and pauses; closing unpauses.
        if (RulesPanel.activeSelf)
        {

            RulesPanel.SetActive(false);
            Time.timeScale = 1;

        }
        else
        {

            RulesPanel.SetActive(true);
            SettingPanel.SetActive(false);
            Time.timeScale = 0;
        }


    }

    public void OpenSettingPanelMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Toggles settings and pauses while it is open. Unlike the rules toggle, it leaves the
        // rules panel as it is.
        if (SettingPanel.activeSelf)
        {

            SettingPanel.SetActive(false);
            Time.timeScale = 1;

        }
        else
        {

            SettingPanel.SetActive(true);
            Time.timeScale = 0;

        }

    }

    //---------------------------------------new LobbyPanel--------------------------------


    public void OpenLobbySurePanel()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Pausing with timeScale 0 also delays Invoke calls such as the delayed winner panel until
        // the game is unpaused.
        Time.timeScale = 0;

        BackToLobbyPanel.SetActive(true);

    }

    public void CloseLobbySurePanel()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        Time.timeScale = 1;

        BackToLobbyPanel.SetActive(false);

    }

    public void LobbyConfirmButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Time is restored before going back to the lobby so the lobby is not left paused.
        Time.timeScale = 1;

        BackToLobbyPanel.SetActive(false);
        BackButtonOnGamePlayMethod();
    }


    public void OpenReplaySurePanel()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        Time.timeScale = 0;

        ReplaySurePanel.SetActive(true);

    }

    public void CloseReplaySurePanel()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        Time.timeScale = 1;

        ReplaySurePanel.SetActive(false);

    }

    public void ReplayConfirmButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Unpauses first; replay also sets timeScale to 1, but the confirm panel must close in
        // either case.
        Time.timeScale = 1;

        ReplaySurePanel.SetActive(false);
        RePlayButtonMethod();
    }

    public void BackButtonOnGamePlayMethod()
    {                             //From Game PLay Back To Lobby ;

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // The game state is reset before the canvases swap, and an interstitial ad is requested on
        // every return to the lobby.
        YahtzeeGameManager.instance.ResetMethod();

        WinnerPanel.SetActive(false);

        GamePlayCanvas.gameObject.SetActive(false);

        ModeSelectionCanvas.gameObject.SetActive(true);

        AdmobManager.instance.ShowInterstitial();
    }

    public void OpenWinnerPanelMethod()
    {                              //After Score is Counting This Method is Called ;

        // Waits 1.5 seconds of scaled time, so a pause during that delay postpones the panel.
        Invoke("DisplayWinnerAfterDiceAnimOver", 1.5f);

    }

    void DisplayWinnerAfterDiceAnimOver()
    {

        WinnerPanel.SetActive(true);

        // Plays the fourth clip of the sound list. Its audio source is stopped when either score
        // counter finishes.
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[3]);//WinnerSounds; 

        WinPartical.Play();
        WinPartical2.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        // Score counting starts before the layout below is set, so it runs for both cards even in
        // Solo, where the second card is hidden.
        StartCoroutine(ScoreCountingMethod());

        Debug.Log("Winner Panel Active");
        if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.Solo)
        {                                   //Check Current GameMode;

            // In Solo, the first player's score card is moved to x = -20, keeping its y and z, and
            // the second card is hidden. The two-player modes use x = -135 and show both cards.
            WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition = new Vector3(-20, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.y, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.z);

            WinnerScoreOfPlayer2.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);       //As the Solo mood is Selected Only PLayer1 is Showing;
        }

        else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.MultiPlayer)
        {

            WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition = new Vector3(-135, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.y, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.z);

            WinnerScoreOfPlayer2.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
            // Both the scoreboard labels and the second winner card's label are rewritten here.
            // The second name is "Player 2" in MultiPlayer and "Computer" in VsBot.
            YahtzeeGameManager.instance._players[0].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Player 1";
            YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Player 2";
            WinnerScoreOfPlayer2.transform.parent.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Player 2";

        }

        else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot)
        {

            WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition = new Vector3(-135, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.y, WinnerScoreOfPlayer1.transform.parent.gameObject.transform.parent.transform.localPosition.z);

            WinnerScoreOfPlayer2.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
            YahtzeeGameManager.instance._players[0].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Player 1";
            YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.transform.parent.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Computer";
            WinnerScoreOfPlayer2.transform.parent.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Computer";
        }
        // The particles are stopped five seconds after the panel opens.
        Invoke("WinnerParticalStopMethod", 5f);
    }

    public void RePlayButtonMethod()
    {

        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);//ButtonClickSound;

        // Each die is put back to unit scale at its local origin, with its outline, button and
        // image turned off, so no die is visible or clickable until the new game shows it again.
        for (int i = 0; i < DiceControllerRef.dices.Count; i++)
        {
            DiceControllerRef.dices[i].transform.localScale = new Vector3(1, 1, 1);
            DiceControllerRef.dices[i].transform.localPosition = new Vector3(0, 0, 0);
            DiceControllerRef.dices[i].GetComponent<Outline>().enabled = false;
            DiceControllerRef.dices[i].GetComponent<Button>().enabled = false;
            DiceControllerRef.dices[i].GetComponent<Image>().enabled = false;
        }

        YahtzeeGameManager.instance.ResetMethod();

        SettingPanel.SetActive(false);

        WinnerPanel.SetActive(false);
        Time.timeScale = 1;

        // The mode is read after ResetMethod and the matching mode button method is called to
        // start again. That path plays the click sound and requests an interstitial a second time.
        if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.Solo)
        {                   //Check Current GameMode;

            SoloModeButtonMethod();

        }

        else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.MultiPlayer)
        {
            MultiPlayerModeButtonMethod();
        }

        else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot)
        {

            VsBotModeButtonMethod();
        }

    }

    public void SoundOnOffButtonMethod()
    {

        // The current state is read from the menu button's sprite name, not from the stored
        // preference. Both sound buttons get the same sprite, loaded from Resources by name, so
        // they stay in step.
        if (SoundButton.GetComponent<Image>().sprite.name == "Sound_Off")
        {

            SoundButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sound_On");
            SoundButtonOnGamePlay.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sound_On");
            // The preference is written before SoundManageMethod is called.
            PlayerPrefs.SetInt("SoundStatus", 1);
            SoundControllerRef.SoundManageMethod();
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sound_Off");
            SoundButtonOnGamePlay.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sound_Off");
            PlayerPrefs.SetInt("SoundStatus", 0);
            SoundControllerRef.SoundManageMethod();
        }

    }

    /// <summary>
    /// Reads both totals from the scoreboard texts; int.Parse throws if either text is not a whole
    /// number.
    /// </summary>
    public IEnumerator ScoreCountingMethod()
    {

        int TotalScoreP1 = int.Parse(YahtzeeGameManager.instance._players[0].TotalOfBothSectionText.text);
        int TotalScoreP2 = int.Parse(YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.text);

        // Counts the shown score from 0 up to the total over four seconds, rounding each step; a
        // step value of 187.6 shows as "188".
        LeanTween.value(0, TotalScoreP1, 4.0f).setOnUpdate((float valueFactor) =>
        {

            WinnerScoreOfPlayer1.text = Mathf.RoundToInt(valueFactor).ToString();
        }).setOnComplete(
            () =>
            {

                // When the count ends, the card pulses 1.2, 1, 1.1, then 1, each step taking 0.2
                // seconds, so 0.8 seconds in all. Each step starts in the completion callback of
                // the one before it.
                LeanTween.scale(WinnerScoreOfPlayer1.transform.parent.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f).setOnComplete(() =>
              {

                  LeanTween.scale(WinnerScoreOfPlayer1.transform.parent.gameObject, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                  {

                      LeanTween.scale(WinnerScoreOfPlayer1.transform.parent.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() =>
                    {

                        LeanTween.scale(WinnerScoreOfPlayer1.transform.parent.gameObject, new Vector3(1, 1, 1), 0.2f);
                    });
                  });
              });

                // Stops the winner sound; whichever counter finishes first cuts it off.
                SoundControllerRef.GetComponent<AudioSource>().Stop();
            }
        );


        // The second counter starts in the same frame as the first, so the two run side by side.
        LeanTween.value(0, TotalScoreP2, 4.0f).setOnUpdate((float valueFactor) =>
        {

            WinnerScoreOfPlayer2.text = Mathf.RoundToInt(valueFactor).ToString();
        }).setOnComplete(
            () =>
            {

                LeanTween.scale(WinnerScoreOfPlayer2.transform.parent.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f).setOnComplete(() =>
              {

                  LeanTween.scale(WinnerScoreOfPlayer2.transform.parent.gameObject, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                  {

                      LeanTween.scale(WinnerScoreOfPlayer2.transform.parent.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() =>
                    {

                        LeanTween.scale(WinnerScoreOfPlayer2.transform.parent.gameObject, new Vector3(1, 1, 1), 0.2f);
                    });
                  });
              });

                SoundControllerRef.GetComponent<AudioSource>().Stop();
            }
        );

        // The tweens run on their own; this coroutine only ends after a short wait.
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Unlike the other panels, the exit prompt neither pauses the game nor plays the click sound.
    /// </summary>
    public void OpenExitSureMethod()
    {

        ExitSurePanel.SetActive(true);
    }

    public void CloseExitSurePanelMethod()
    {

        ExitSurePanel.SetActive(false);
    }

    public void QuitYatzyGame()
    {

        Debug.Log("Quit");
        // Kills the process at once rather than going through Application.Quit, so no quit
        // callbacks run; the preferences are saved first, as a quit would.
        PlayerPrefs.Save();
        Process.GetCurrentProcess().Kill();
    }

    public void UpdateNowMethod()
    {

        Application.OpenURL(PlayStorelink);

    }

    public void UpdateLaterMethod()
    {

        UpdatePanel.SetActive(false);

    }

    /// <summary>
    /// Hides the Later button and centers the Update button at x = 0, so the player cannot dismiss
    /// the panel. The buttons and text are found by name under the first child of the panel's first
    /// child.
    /// </summary>
    public void ForceUpdateMethod(string _updateMessage)
    {

        UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Later Button").gameObject.SetActive(false);
        UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Update Button").transform.localPosition = new Vector3(0, UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Update Button").transform.localPosition.y, UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Update Button").transform.localPosition.z);
        UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Update text").GetComponent<Text>().text = _updateMessage;
        UpdatePanel.SetActive(true);
    }

    /// <summary>
    /// Sets only the message and shows the panel; the Later button's state is left as it already
    /// is.
    /// </summary>
    public void RegulerUpdateMethod(string _updateMessage)
    {

        UpdatePanel.transform.GetChild(0).transform.GetChild(0).Find("Update text").GetComponent<Text>().text = _updateMessage;
        UpdatePanel.SetActive(true);
    }

    public void ShareButtonMethod()               //When Share Button is Pressed This Method if Called;
    {

        Debug.Log("Shared Game ;)");

        string GameName = "Yatzy";

        // Each line of the shared text is separated by a newline: the game name, a tagline, then
        // the store link.
        ShareBunch.GetInstance().ShareText(GameName + "\n" + "Check your Luck With" + " " + GameName + " " + "Dice Game" + "\n" + "Download From : " + PlayStorelink);
    }

    public void RateUsButtonMethod()
    {

        Debug.Log("Rate Us ;)");

        Application.OpenURL(PlayStorelink);
    }

    /// <summary>
    /// Called by the five-second Invoke from the winner panel; it stops the same two particle
    /// systems that were started there.
    /// </summary>
    public void WinnerParticalStopMethod()
    {

        WinPartical.Stop();
        WinPartical2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
    }
}
