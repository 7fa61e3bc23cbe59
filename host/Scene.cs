// The start's stand-in for the game's Unity scene: builds in code just the objects that the
// scripts look up, fills the fields that they read and adds each button's onClick, as loading the
// scene would. No scene file is written; art that the scene would hold is a named blank sprite.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// These are the 13 score boxes in sheet order. Player takes indices 0 to 5 as the upper
    /// section and 6 to 12 for the hint fields, so reordering this array moves the hints onto other
    /// boxes.
    /// </summary>
    static readonly string[] Categories = { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "Three of a Kind", "Four of a Kind", "Full House", "Small Straight", "Large Straight", "Yahtzee", "Chance" };

    /// <summary>
    /// All wiring happens here before Program.Load calls Engine.Boot, so every field below is
    /// already set when Awake and Start run. The manager roots come first, then the mode canvas,
    /// then the gameplay canvas. The managers' Awake, Start and Update therefore run ahead of the
    /// behaviours on the dice and sheets.
    /// </summary>
    public static void Build()
    {
        // Reset must come first, because every new GameObject registers itself in Engine.Roots.
        // Reset also clears time, tweens and PlayerPrefs, so a rebuild starts as a fresh launch.
        Engine.Reset();
        YahtzeeGameManager game = Make("YahtzeeGameManager", null).AddComponent<YahtzeeGameManager>();
        UIController ui = Make("UIController", null).AddComponent<UIController>();
        DiceController dice = Make("DiceController", null).AddComponent<DiceController>();
        SoundController sound = Make("SoundController", null).AddComponent<SoundController>();
        sound.gameObject.AddComponent<AudioSource>();
        // The five clips go into AudiosOfGame in this order. Each clip is only a name, which
        // AudioSource.PlayOneShot prints.
        foreach (string clip in new[] { "Button Click", "Select", "Dice Roll", "Winner", "Yahtzee" })
        {
            sound.AudiosOfGame.Add(new AudioClip { name = clip });
        }
        ComputerController computer = Make("ComputerController", null).AddComponent<ComputerController>();
        computer.DiceControllerObject = dice.gameObject;
        game.PlaceParticalSyatem = Make("PlaceParticle", null).AddComponent<ParticleSystem>().gameObject;

        Transform mode = Make("ModeSelectionCanvas", null).AddComponent<Canvas>().transform;
        Button("Solo", mode, ui.SoloModeButtonMethod);
        Button("MultiPlayer", mode, ui.MultiPlayerModeButtonMethod);
        Button("VsBot", mode, ui.VsBotModeButtonMethod);
        ui.SoundButton = SoundButton(mode, ui);
        Button("Share", mode, ui.ShareButtonMethod);
        Button("Rate Us", mode, ui.RateUsButtonMethod);
        // On the mode screen's exit prompt, Yes calls QuitYatzyGame and No closes it. Of the
        // panels built here, only UpdatePanel is switched off at build time; the others start
        // active.
        ui.ExitSurePanel = SurePanel("ExitSurePanel", mode, ui.QuitYatzyGame, ui.CloseExitSurePanelMethod);
        ui.UpdatePanel = Panel("UpdatePanel", mode);
        // UpdatePanel holds Update Window, which holds Update Box. The two buttons' positions are
        // local to Update Box: Later at x -80 and Update at x 80, both at y -60.
        Transform updateBox = Make("Update Box", Make("Update Window", ui.UpdatePanel.transform).transform).transform;
        Button("Later Button", updateBox, ui.UpdateLaterMethod).transform.localPosition = new Vector3(-80, -60, 0);
        Button("Update Button", updateBox, ui.UpdateNowMethod).transform.localPosition = new Vector3(80, -60, 0);
        // An empty Text with no Image is left out of the printed screen until a script gives it
        // text.
        Text("Update text", updateBox, "");
        // The panel is deactivated after its children exist. Because activeInHierarchy follows the
        // parent, none of its buttons can be tapped or printed until it is shown.
        ui.UpdatePanel.SetActive(false);

        Transform play = Make("GamePlayCanvas", null).AddComponent<Canvas>().transform;
        ui.DisplayGameModeName = Text("DisplayGameModeName", play, "");
        game.TextsForSoloMode.Add(Text("Title", play, "Nice Game"));
        // Both sheets hang under the gameplay canvas; index 0 is player 1 and index 1 is player 2.
        game._players = new List<PlayerController> { Player(1, play, game), Player(2, play, game) };
        // The loop fills dices and CurrentDiceIndex in step, so index i of each refers to die i +
        // 1, and every die's entry starts at 0.
        dice.dices = new List<GameObject>();
        dice.CurrentDiceIndex = new List<int>();

        for (int i = 0; i < 5; i++)
        {
            Transform slot = Make("Slot " + (i + 1), play).transform;
            // x = -160 + 80i spaces the five slots 80 apart, from -160 to 160, at y -600. Each die
            // sits at its slot's origin, so its position equals the slot's.
            slot.localPosition = new Vector3(-160 + 80 * i, -600, 0);
            GameObject die = Make("Dice " + (i + 1), slot);
            die.AddComponent<Image>();
            die.AddComponent<Outline>();
            DiceOwnBehaviour behaviour = die.AddComponent<DiceOwnBehaviour>();
            behaviour.diceControllerObject = dice.gameObject;
            behaviour.SoundControllerRef = sound;
            // A tap on a die calls its own DiceOwnBehaviour.SelectedDice, and the behaviour
            // reaches the dice controller through diceControllerObject.
            die.AddComponent<Button>().onClick.AddListener(behaviour.SelectedDice);
            dice.dices.Add(die);
            dice.CurrentDiceIndex.Add(0);
        }
        // Face f lands at index f - 1 in both sprite lists, so face 1 is at index 0 and face 6 at
        // index 5.
        for (int face = 1; face <= 6; face++)
        {
            dice.animationDiceSprite.Add(new Sprite { name = "Rolling " + face });
            dice.normalDiceSprite.Add(new Sprite { name = "Face " + face });
        }
        dice.rollingDiceCuntText = Text("Rolls Left", play, "3");
        dice.UIControllerRef = ui;
        dice.SoundControllerRef = sound;
        game.RollButtonObject = Button("Roll", play, dice.RollDice).gameObject;
        game.PlayORPlaceButtonObject = Button("Play", play, dice.PlaceOrPutValuePlayMethod).gameObject;
        Button("Rules", play, ui.OpenRulesPanelMethod);
        Button("Settings", play, ui.OpenSettingPanelMethod);
        Button("Home", play, ui.OpenLobbySurePanel);
        Button("Replay", play, ui.OpenReplaySurePanel);
        game.WhenComputerPerformItsTurnAtThatTimePanelTrue = Panel("Computer's Turn", play);
        game.YatzyAnimImage = Make("Yatzy Banner", play).AddComponent<Image>();
        game.YatzyAnimImage.transform.localPosition = new Vector3(-675, 0, 0);

        ui.RulesPanel = Panel("RulesPanel", play);
        ui.SettingPanel = Panel("SettingPanel", play);
        // This is a second button named Sound, inside SettingPanel. Tap takes the last active
        // match in tree order, so this one wins whenever SettingPanel and the gameplay canvas are
        // active.
        ui.SoundButtonOnGamePlay = SoundButton(ui.SettingPanel.transform, ui);
        ui.WinnerPanel = Panel("WinnerPanel", play);
        ui.WinnerEmoji = Make("Winner Emoji", ui.WinnerPanel.transform).AddComponent<Image>();
        ui.WinnerScoreOfPlayer1 = ResultBox(1, ui.WinnerPanel.transform);
        ui.WinnerScoreOfPlayer2 = ResultBox(2, ui.WinnerPanel.transform);
        // WinPartical is the ParticleSystem itself, while WinPartical2 is a plain object whose
        // child Sparkles holds one.
        ui.WinPartical = Make("WinPartical", ui.WinnerPanel.transform).AddComponent<ParticleSystem>();
        ui.WinPartical2 = Make("WinPartical2", ui.WinnerPanel.transform);
        Make("Sparkles", ui.WinPartical2.transform).AddComponent<ParticleSystem>();
        // These reuse the names Replay and Home from the gameplay canvas buttons. The winner panel
        // comes later in tree order, so while it is active a tap on either name fires these.
        Button("Replay", ui.WinnerPanel.transform, ui.RePlayButtonMethod);
        Button("Home", ui.WinnerPanel.transform, ui.BackButtonOnGamePlayMethod);
        // The three sure panels share the button names Yes and No. If more than one is active, a
        // tap goes to the last in tree order: ReplaySurePanel, then BackToLobbyPanel, then
        // ExitSurePanel.
        ui.BackToLobbyPanel = SurePanel("BackToLobbyPanel", play, ui.LobbyConfirmButtonMethod, ui.CloseLobbySurePanel);
        ui.ReplaySurePanel = SurePanel("ReplaySurePanel", play, ui.ReplayConfirmButtonMethod, ui.CloseReplaySurePanel);

        // The cross-references are set last, once every object they point to exists.
        ui.ModeSelectionCanvas = mode.GetComponent<Canvas>();
        ui.GamePlayCanvas = play.GetComponent<Canvas>();
        ui.SoundControllerRef = sound;
        ui.ComputerControllerObject = computer;
        ui.DiceControllerRef = dice;
        game.ComputerControllerObject = computer.gameObject;
        game.DiceControllerRef = dice;
        game.SoundControllerRef = sound;
        game.UIControllerRef = ui;
    }

    /// <summary>
    /// A header with the turn indicator, and a sheet: the upper total beside the 35-bonus image,
    /// the grand total beside the name label, then the 13 score boxes.
    /// </summary>
    static PlayerController Player(int n, Transform play, YahtzeeGameManager game)
    {
        // The P1 or P2 prefix keeps the two sheets' object names apart, so a tap on "P2 Chance"
        // reaches player 2's box.
        string prefix = "P" + n + " ";
        Transform header = Make(prefix + "Header", play).transform;
        // Player 1's header sits at x -130 and player 2's at 130; the sheets sit at x 0 and 120.
        header.localPosition = new Vector3(n == 1 ? -130 : 130, 45, 0);
        GameObject sheetObject = Make(prefix + "Sheet", play);
        sheetObject.transform.localPosition = new Vector3(n == 1 ? 0 : 120, 0, 0);
        PlayerController sheet = sheetObject.AddComponent<PlayerController>();
        sheet.turnIndicator = Make(prefix + "Turn", header).AddComponent<Image>();
        sheet.UpperSectionScoreText = Text(prefix + "Upper", sheet.transform, "0/63");
        Make(prefix + "Bonus 35", sheet.transform).AddComponent<Image>();
        Transform total = Make(prefix + "Total Section", sheet.transform).transform;
        sheet.TotalOfBothSectionText = Text(prefix + "Total", total, "0");
        Text(prefix + "Name", total, "Player " + n);
        for (int i = 0; i < Categories.Length; i++)
        {
            GameObject box = Make(prefix + Categories[i], sheet.transform);
            // Boxes run down 40 apart: Ones (i = 0) at y -40 and Chance (i = 12) at y -520.
            box.transform.localPosition = new Vector3(0, -40 * (i + 1), 0);
            // Resources.Load gives null when Select_Button.png is not shipped beside the program,
            // which leaves the box without a sprite.
            box.AddComponent<Image>().sprite = Resources.Load<Sprite>("Select_Button");
            // Every outline starts off, so no box starts outlined.
            box.AddComponent<Outline>().enabled = false;
            // The Text is named by its index, "0" to "12". Because text is declared inside the
            // loop, each listener captures its own box's Text and passes it to OnUserSelection.
            Text text = Text(i.ToString(), box.transform, "");
            box.AddComponent<Button>().onClick.AddListener(() => game.OnUserSelection(text));
            // Every box gets a hidden Extra Yahtzee image.
            Make("Extra Yahtzee", box.transform).AddComponent<Image>().gameObject.SetActive(false);
            sheet.SelectionGameObjects.Add(box);
            sheet.AllTextListofButton.Add(text);
        }
        // UpperPanelsStoringText and the hint fields hold the same Text objects as
        // AllTextListofButton, so text set through any of them shows in the same box.
        sheet.UpperPanelsStoringText.AddRange(sheet.AllTextListofButton.GetRange(0, 6));
        sheet.threeByThreeHint = sheet.AllTextListofButton[6];
        sheet.foreByForeHint = sheet.AllTextListofButton[7];
        sheet.FullHouse3x2Hint = sheet.AllTextListofButton[8];
        sheet.SmallStraightSequenceHint = sheet.AllTextListofButton[9];
        sheet.LargeStraightSequenceHint = sheet.AllTextListofButton[10];
        sheet.Yahtzee5x5Hint = sheet.AllTextListofButton[11];
        sheet.ChanceFullTotalHint = sheet.AllTextListofButton[12];
        return sheet;
    }

    /// <summary>A box holding a card (an Image) whose child 0 is the caption and child 1 the score.</summary>
    static Text ResultBox(int n, Transform panel)
    {
        GameObject box = Make("P" + n + " Result", panel);
        // Player 1's result box sits at x -135 and player 2's at 135. Only the score Text is
        // returned; the caption is reached through the card's children.
        box.transform.localPosition = new Vector3(n == 1 ? -135 : 135, 0, 0);
        Image card = Make("P" + n + " Result Card", box.transform).AddComponent<Image>();
        Text("P" + n + " Caption", card.transform, "Player " + n);
        return Text("P" + n + " Score", card.transform, "0");
    }

    static Button SoundButton(Transform parent, UIController ui)
    {
        Button button = Button("Sound", parent, ui.SoundOnOffButtonMethod);
        // Both sound buttons start with the Sound_On sprite, or with null if that file is missing.
        button.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("Sound_On");
        return button;
    }

    static GameObject SurePanel(string name, Transform parent, Action yes, Action no)
    {
        GameObject panel = Panel(name, parent);
        Button("Yes", panel.transform, yes);
        Button("No", panel.transform, no);
        return panel;
    }

    /// <summary>A panel is a blank full-screen Image with its content as children.</summary>
    static GameObject Panel(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>().gameObject;
    }

    static Button Button(string name, Transform parent, Action onClick)
    {
        // A bare button has no Image or Text, so the screen prints it by name with only its tap
        // state.
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text Text(string name, Transform parent, string text)
    {
        Text component = Make(name, parent).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// The new GameObject registers itself as a root. SetParent then moves it under the parent; for
    /// null, it takes the object out of Roots and puts it back at the end. Creation order thus sets
    /// child order, which is the tree order that Boot, Frame, Screen and Tap walk.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }
}
