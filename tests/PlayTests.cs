/*
 * Each test starts from a fresh launch, types the taps a user would, and checks the printed screen
 * or the controllers behind it. The screen lists items with two-space indents, sprites in
 * brackets, quoted text, "outlined", and "(tap)" or "(no tap)". To look between frames, a test
 * taps with Program.Tap and steps Engine.Frame itself. It then calls Program.RunUntilIdle before
 * it reads the settled screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing a user does in the game, typed into the start as a user would.</summary>
public class PlayTests : Game
{
    /// <summary>
    /// The store page link that the update, share and rate actions are each expected to print.
    /// </summary>
    const string StoreLink = "https://play.google.com/store/apps/details?id=com.yatzy.game";

    [Fact]
    public void OpeningShowsTheModeScreenWithPanelsClosedAndSoundOn()
    {
        string screen = Program.Screen();
        // The mode screen lists its buttons in this order, and no line naming a panel appears
        // until one is opened.
        Assert.Contains("Solo (tap)\n  MultiPlayer (tap)\n  VsBot (tap)\n  Sound [Sound_On] (tap)", screen);
        Assert.DoesNotContain("Panel", screen);
        Assert.False(UI.GamePlayCanvas.gameObject.activeSelf);
        // Sound starts on: a fresh launch reads the preference back as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
    }

    [Fact]
    public void SoloFillsOneSheetInThirteenTurnsThenShowsTheResult()
    {
        Type("Solo");
        // Solo hides the second player's sheet and header, so only the first player's thirteen
        // boxes are played.
        Assert.False(Find("P2 Sheet").activeInHierarchy);
        Assert.False(Find("P2 Header").activeInHierarchy);
        Assert.Equal(13, PlayToResult());
        // With no opponent, the test expects tie art only when the total is 0; any positive total
        // shows the win art and the You_Win emoji.
        bool tie = Total(0) == 0;
        Assert.Equal(tie ? "Tie" : "Win", SpriteOf(UI.WinnerScoreOfPlayer1.transform.parent));
        Assert.Equal(tie ? "Tie_Emoji" : "You_Win", SpriteOf(UI.WinnerEmoji));
        // The panel holding the second score is hidden in solo.
        Assert.False(UI.WinnerScoreOfPlayer2.transform.parent.parent.gameObject.activeSelf);
    }

    [Fact]
    public void MultiPlayerAlternatesTurnsOverTwoSheetsAndNamesTheWinner()
    {
        Type("MultiPlayer");
        for (int turn = 0; turn < 26; turn++)
        {
            // Turns alternate by parity: player 0 on even turns, player 1 on odd ones. Meanwhile
            // the waiting sheet must have no active box that takes a tap.
            Assert.Equal(turn % 2, GM.CurrentPlayerID);
            Assert.DoesNotContain(Sheet(1 - turn % 2).SelectionGameObjects, box => box.activeSelf && box.GetComponent<UnityEngine.UI.Button>().interactable);
            PlayTurn();
        }
        Assert.True(UI.WinnerPanel.activeSelf);
        int difference = Total(0) - Total(1);
        // The emoji follows the sign of the difference between the test's own totals: 180 against
        // 175 gives Player_1_Win, and equal totals give Tie_Emoji.
        Assert.Equal(difference > 0 ? "Player_1_Win" : difference < 0 ? "Player_2_Win" : "Tie_Emoji", SpriteOf(UI.WinnerEmoji));
    }

    [Fact]
    public void VsBotTheComputerFillsItsSheetOnItsTurnsAndTheResultSaysWhoWon()
    {
        Type("VsBot");
        // Only the human's turns are typed, so there are thirteen. The computer takes its own
        // turns between them, and every one of its records ends with Key 1.
        Assert.Equal(13, PlayToResult());
        Assert.All(Sheet(1).FinalRecordStoreList, record => Assert.Equal(1, record.Key));
        // The computer's total is read from its sheet, because the test's running totals cover
        // only typed turns.
        int computer = int.Parse(Sheet(1).TotalOfBothSectionText.text);
        Assert.Equal(Total(0) > computer ? "You_Win" : Total(0) < computer ? "You_Lose" : "Tie_Emoji", SpriteOf(UI.WinnerEmoji));
        Assert.Equal("Computer", Find("P2 Caption").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void RollingAnimatesThenShowsFacesAndHintsThreeTimesOnly()
    {
        Type("Solo");
        // Tapping without running to idle means that after 0.1 s of frames the first die still
        // shows a sprite starting with "Rolling".
        Program.Tap("Roll");
        Frames(0.1f);
        Assert.StartsWith("Rolling", SpriteOf(Dice.dices[0].transform));
        Program.RunUntilIdle();
        for (int roll = 1; roll <= 3; roll++)
        {
            if (roll > 1)
            {
                Type("Roll");
            }
            // Rolls left counts down 2, 1, 0 over the three rolls, and each die's sprite is "Face
            // " plus its value.
            Assert.Equal((3 - roll).ToString(), Dice.rollingDiceCuntText.text);
            Assert.All(Dice.dices, die => Assert.Equal("Face " + die.GetComponent<DiceOwnBehaviour>().MyDiceValue, SpriteOf(die.transform)));
            AssertHints(0);
        }
        // The first tap holds die 1 and the second releases it.
        Type("Dice 1");
        Type("Dice 1");
        // Releasing a held die after the third roll leaves the roll button locked.
        Assert.Contains("A tap on \"Roll\" would not fire now.", Type("Roll"));
        Assert.Equal("0", Dice.rollingDiceCuntText.text);
    }

    [Fact]
    public void AHeldDieIsOutlinedAndKeepsItsFaceUntilReleased()
    {
        Type("Solo");
        Type("Roll");
        // Tapping a die after a roll outlines it, and its line shows the face it holds.
        Assert.Contains("Dice 2 [Face " + Dice.CurrentDiceIndex[1] + "] outlined (tap)", Type("Dice 2"));
        for (int roll = 0; roll < 2; roll++)
        {
            // The held face is read again on each pass, and two more rolls use up the three a turn
            // allows.
            int held = Dice.CurrentDiceIndex[1];
            Type("Roll");
            Assert.Equal(held, Dice.CurrentDiceIndex[1]);
        }
        // Releasing drops the outline and empties selectedDiceList, the list that holds the dice
        // being kept.
        Assert.DoesNotContain("outlined", Type("Dice 2"));
        Assert.Empty(Dice.selectedDiceList);
    }

    [Fact]
    public void OnlyOnePickIsPendingTappingItAgainDropsItAndAnEmptyBoxDoesNothing()
    {
        Type("Solo");
        Type("Roll");
        Assert.Contains("P1 Chance [Select_Button] outlined (tap)", Type("P1 Chance"));
        // Picking another box moves the pending pick: Ones becomes outlined, Chance turns plain,
        // and Play takes taps.
        string screen = Type("P1 Ones");
        Assert.Contains("P1 Ones [Select_Button] outlined (tap)", screen);
        Assert.Contains("P1 Chance [Select_Button] (tap)", screen);
        Assert.Contains("Play (tap)", screen);
        // Tapping the pending box again clears the pick and disables Play.
        screen = Type("P1 Ones");
        Assert.DoesNotContain("outlined", screen);
        Assert.Contains("Play (no tap)", screen);

        Type("P1 Chance");
        Type("Play");
        // Chance is placed and no roll has followed, so Ones has no hint. Tapping it prints
        // "String is NULL" and picks nothing.
        screen = Type("P1 Ones");
        Assert.Contains("String is NULL", screen);
        Assert.DoesNotContain("outlined", screen);
        Assert.Contains("Play (no tap)", screen);
    }

    [Fact]
    public void PlacingKeepsTheScoreFliesTheDiceToTheBoxAndPassesTheTurn()
    {
        Type("Solo");
        Type("Roll");
        // The expected Fours score comes from the test's own scorer; for example, faces 4,4,1,2,4
        // give 12.
        int fours = Score(Dice.CurrentDiceIndex.ToArray(), 3);
        Type("P1 Fours");
        Program.Tap("Play");
        Vector3 box = Find("P1 Fours").transform.position;
        bool[] arrived = new bool[5];
        // Over 60 frames, each die must sit exactly on the box on at least one frame. The dice end
        // back at their local origin, so the check cannot be made only at the end.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame();
            for (int i = 0; i < 5; i++)
            {
                arrived[i] |= Dice.dices[i].transform.position.Equals(box);
            }
        }
        Assert.All(arrived, Assert.True);
        Program.RunUntilIdle();
        string screen = Program.Screen();
        // The placed box switches to Deselect_Button, no longer takes taps, and shows its score
        // beneath.
        Assert.Contains("P1 Fours [Deselect_Button] (no tap)\n      3 \"" + fours + "\"", screen);
        Assert.Contains("P1 Upper \"" + fours + "/63\"", screen);
        Assert.Contains("P1 Total \"" + fours + "\"", screen);
        // In solo the turn comes back to the same player with three rolls and Play disabled.
        Assert.Contains("Rolls Left \"3\"\n  Roll (tap)\n  Play (no tap)", screen);
        Assert.Equal(new Vector3(0, 0, 0), Dice.dices[4].transform.localPosition);

        // After the next roll, a placed box keeps its score instead of showing a new hint.
        Type("Roll");
        Assert.Equal(fours.ToString(), Sheet(0).AllTextListofButton[3].text);
    }

    [Fact]
    public void TheResultCountsTheScoresUpToTheTotalsWithArtAndParticles()
    {
        Type("MultiPlayer");
        // Jumping the counter to 24 makes the next two turns the 25th and 26th, which end the
        // game.
        Dice.TurnCounter = 24;
        PlayTurn();
        string shown = PlayTurn();
        Assert.True(UI.WinnerPanel.activeSelf);
        Assert.Contains("sound: Winner", shown);
        Assert.Contains("particles: WinPartical", shown);
        // The particles were printed as started, but they are no longer playing once the typed
        // line returns.
        Assert.False(UI.WinPartical.isPlaying);
        Assert.Equal(Total(0).ToString(), UI.WinnerScoreOfPlayer1.text);
        Assert.Equal(Total(1).ToString(), UI.WinnerScoreOfPlayer2.text);
        // The art pair follows the comparison of totals; equal totals show Tie on both sides.
        string[] art = Total(0) > Total(1) ? new[] { "Win", "Lose" } : Total(0) < Total(1) ? new[] { "Lose", "Win" } : new[] { "Tie", "Tie" };
        Assert.Equal(art[0], SpriteOf(UI.WinnerScoreOfPlayer1.transform.parent));
        Assert.Equal(art[1], SpriteOf(UI.WinnerScoreOfPlayer2.transform.parent));
    }

    [Fact]
    public void RulesAndSettingsEachToggleTheirPanelAndPauseTimeWhileOpen()
    {
        Type("Solo");
        foreach ((string name, string panel) in new[] { ("Rules", "RulesPanel"), ("Settings", "SettingPanel") })
        {
            // Each button shows its panel as an indented line and sets time scale to 0. A second
            // tap closes the panel and restores 1.
            Assert.Contains("  " + panel + "\n", Type(name));
            Assert.Equal(0, Time.timeScale);
            Assert.DoesNotContain(panel, Type(name));
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void BackToTheLobbyAsksFirstAndYesResetsTheGame()
    {
        Type("Solo");
        Type("Roll");
        // Home asks before leaving and pauses time.
        Assert.Contains("BackToLobbyPanel", Type("Home"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("BackToLobbyPanel", Type("No"));
        // After No, the game keeps its state: one roll was made, so 2 remain.
        Assert.Equal("2", Dice.rollingDiceCuntText.text);
        Type("Home");
        string screen = Type("Yes");
        // After Yes, the screen section opens on the mode list, rolls left resets to 3 and time
        // runs again.
        Assert.StartsWith("--- screen ---\n  Solo (tap)", screen.Substring(screen.IndexOf("--- screen")));
        Assert.Equal("3", Dice.rollingDiceCuntText.text);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayAsksFirstInPlayAndStartsTheSameModeAfresh()
    {
        Type("MultiPlayer");
        Type("Roll");
        Type("P1 Chance");
        Type("Play");
        // Replay during a game asks first, and No keeps the one turn already played.
        Assert.Contains("ReplaySurePanel", Type("Replay"));
        Type("No");
        Assert.Equal(1, Dice.TurnCounter);
        Type("Replay");
        Type("Yes");
        // Yes restarts the same mode with the turn counter, the current player and the first
        // sheet's texts cleared.
        Assert.Equal((0, 0, GameMode.MultiPlayer), (Dice.TurnCounter, GM.CurrentPlayerID, GM.CurrenGameMode));
        Assert.Equal("0", Sheet(0).TotalOfBothSectionText.text);
        Assert.All(Sheet(0).AllTextListofButton, text => Assert.Equal("", text.text));

        // Once a game has finished, Replay restarts at once, with no question and the result panel
        // closed.
        Dice.TurnCounter = 24;
        PlayTurn();
        PlayTurn();
        string screen = Type("Replay");
        Assert.DoesNotContain("ReplaySurePanel", screen);
        Assert.DoesNotContain("WinnerPanel", screen);
        Assert.Equal(0, Dice.TurnCounter);
    }

    [Fact]
    public void TheBackKeyClosesAnOverlayElseAsksToLeaveTheGame()
    {
        Type("Solo");
        Type("Rules");
        // The first back closes only the open overlay and restores time. The next back opens the
        // lobby question, and the one after closes it.
        string screen = Type("back");
        Assert.DoesNotContain("RulesPanel", screen);
        Assert.DoesNotContain("BackToLobbyPanel", screen);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("BackToLobbyPanel", Type("back"));
        Assert.DoesNotContain("BackToLobbyPanel", Type("back"));
    }

    [Fact]
    public void QuittingAsksFirstFromTheBackKeyOnTheModeScreen()
    {
        // On the mode screen the back key offers to quit the game.
        Assert.Contains("ExitSurePanel\n    Yes (tap)\n    No (tap)", Type("back"));
        Assert.DoesNotContain("ExitSurePanel", Type("No"));
    }

    [Fact]
    public void SoundOffSwitchesBothButtonsAndPlaysNothingUntilOn()
    {
        Type("Sound");
        // Turning sound off stores 0, mutes the audio source and swaps the in-game sound button's
        // sprite as well.
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("SoundStatus"), UI.SoundControllerRef.GetComponent<AudioSource>().volume));
        Assert.Equal("Sound_Off", SpriteOf(UI.SoundButtonOnGamePlay));
        // While sound is off, no typed line prints a "sound:" line.
        Assert.DoesNotContain("sound:", Type("Solo") + Type("Roll") + Type("Settings"));
        Assert.Contains("Sound [Sound_On]", Type("Sound"));
        Assert.Equal("Sound_On", SpriteOf(UI.SoundButton));
        // Once sound is back on, button clicks print at volume 1.
        Assert.Contains("sound: Button Click (volume 1)", Type("Settings"));
    }

    [Fact]
    public void UpdatePromptsShowTheMessageAndOpenTheStoreOrCloseLater()
    {
        // A forced update shows the message without a Later button and centres the update button
        // at x 0. Tapping it opens the store link.
        UI.ForceUpdateMethod("Version 2 is out");
        string screen = Program.Screen();
        Assert.Contains("Update Button (tap)\n        Update text \"Version 2 is out\"", screen);
        Assert.DoesNotContain("Later Button", screen);
        Assert.Equal(0, Find("Update Button").transform.localPosition.x);
        Assert.Contains("open URL: " + StoreLink, Type("Update Button"));

        // Reloading gives a fresh UI for the regular prompt. That prompt adds a Later button, and
        // tapping it closes the panel.
        Program.Load();
        UI.RegulerUpdateMethod("Try the new version");
        Assert.Contains("Later Button (tap)", Program.Screen());
        Assert.DoesNotContain("UpdatePanel", Type("Later Button"));
    }

    [Fact]
    public void ShareHandsTheTextWithTheStoreLinkToTheShareSheet()
    {
        // The share text is three lines joined by newlines, ending with the store link.
        Assert.Contains("share: Yatzy\nCheck your Luck With Yatzy Dice Game\nDownload From : " + StoreLink, Type("Share"));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Assert.Contains("open URL: " + StoreLink, Type("Rate Us"));
    }

    [Fact]
    public void AnInterstitialShowsOnModeStartReplayAndBackToTheLobby()
    {
        // An interstitial is expected on mode start, on a confirmed replay and on a confirmed
        // return home.
        Assert.Contains("ad: interstitial shown", Type("VsBot"));
        Type("Replay");
        Assert.Contains("ad: interstitial shown", Type("Yes"));
        Type("Home");
        Assert.Contains("ad: interstitial shown", Type("Yes"));
    }

    [Fact]
    public void FiveOfAKindPlaysTheYahtzeeBannerAndItsSound()
    {
        Type("Solo");
        Type("Roll");
        // Five fours are handed straight to the manager. After 0.6 s the banner sits at centre;
        // once idle, it has moved to -675 and the Yahtzee sound has printed.
        GM.ProcessOfDiceValue(new System.Collections.Generic.List<int> { 4, 4, 4, 4, 4 });
        Frames(0.6f);
        Assert.Equal(new Vector3(0, 0, 0), GM.YatzyAnimImage.transform.localPosition);
        Program.RunUntilIdle();
        Assert.Contains("sound: Yahtzee", Printed);
        Assert.Equal(new Vector3(-675, 0, 0), GM.YatzyAnimImage.transform.localPosition);
    }
}
