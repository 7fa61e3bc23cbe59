/*
 * Scores five dice against thirteen Yahtzee-style categories for up to two players, and drives
 * turns, score display and animations as a singleton MonoBehaviour. Each roll's dice are copied
 * into TempDiceList by ProcessOfDiceValue (human) or the ProcessOfDiceValueForComputer coroutine
 * (bot), which write category scores as hint text on the unfilled cells of the player at
 * CurrentPlayerID. A pick goes through OnUserSelection into TempRecordStoreList as a pending
 * entry. FinishTurn commits that entry into the player's FinalRecordStoreList, animates the totals
 * and dice, and DiceAnimation then calls ChangeTurnMethod. ResetMethod, run from Awake, rebuilds
 * the 13 record slots per player and restores the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YahtzeeGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the manager only after this object has woken.
    /// </summary>
    public static YahtzeeGameManager instance;

    /// <summary>
    /// Indexed by CurrentPlayerID almost everywhere, but several methods use [0] and [1] directly,
    /// so the list needs two players even in Solo mode.
    /// </summary>
    public List<PlayerController> _players;
    public GameObject ComputerControllerObject;
    public GameObject RollButtonObject, PlayORPlaceButtonObject;
    /// <summary>
    /// 0 or 1. Nearly every scoring method reads it, so it must not change while a turn is being
    /// scored or animated.
    /// </summary>
    public int CurrentPlayerID;
    public GameMode CurrenGameMode;

    public GameObject PlaceParticalSyatem;
    /// <summary>
    /// World position of the cell picked last in OnUserSelection; DiceAnimation flies the dice to
    /// it and spawns the place particles there.
    /// </summary>
    public Vector3 TempParticalPosition;
    public Image YatzyAnimImage;

    public DiceController DiceControllerRef;
    public SoundController SoundControllerRef;
    public UIController UIControllerRef;
    public GameObject WhenComputerPerformItsTurnAtThatTimePanelTrue;
    /// <summary>
    /// Pending picks for the current turn, one slot per category (0-5 faces one to six, 6 three
    /// alike, 7 four alike, 8 full house, 9 small straight, 10 large straight, 11 five alike, 12
    /// chance). Key 1 marks a pending pick and Value holds its score. OnUserSelection keeps at most
    /// one slot pending.
    /// </summary>
    public List<KeyValuePair<int, int>> TempRecordStoreList = new List<KeyValuePair<int, int>>();
    /// <summary>
    /// Copy of the latest roll; every scoring helper below reads this list rather than taking the
    /// dice as a parameter.
    /// </summary>
    private List<int> TempDiceList = new List<int>();
    public List<Text> TextsForSoloMode = new List<Text>();

    /// <summary>
    /// The values last shown by the score tweens; each tween starts from here so the counter climbs
    /// from the old total instead of from zero.
    /// </summary>
    int UpdateUppersectionLastValueP1, UpdateUppersectionLastValueP2;
    int UpdateTotalOfBothSectionLastValueP1, UpdateTotalOfBothSectionLastValueP2;
    /// <summary>
    /// Keeps the screen awake and resets the whole board, so every inspector reference used by
    /// ResetMethod must already be assigned.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        ResetMethod();
    }

    //********************************Basic Methods*********************
    public void ChangeTurnMethod()
    {
        //Played Solo
        if (CurrenGameMode == GameMode.Solo)
        {
            // In Solo mode player 0 takes every turn.
            CurrentPlayerID = 0;
        }

        //Played With MultiPlayer
        if (CurrenGameMode == GameMode.MultiPlayer)
        {
            if (CurrentPlayerID == 0)
            {
                CurrentPlayerID = 1;
            }
            else
            {
                CurrentPlayerID = 0;
            }
        }

        //Played With Bot
        if (CurrenGameMode == GameMode.VsBot)
        {
            // Against the bot, passing the turn to player 1 starts the computer's roll coroutine
            // on this manager and hides the human's roll and place buttons behind the waiting
            // panel. Returning to player 0 reverses this.
            if (CurrentPlayerID == 0)
            {
                CurrentPlayerID = 1;
                StartCoroutine(ComputerControllerObject.GetComponent<ComputerController>().OpenComputerMode());
                Debug.Log("Into Roll Dice");
                WhenComputerPerformItsTurnAtThatTimePanelTrue.SetActive(true);
                RollButtonObject.SetActive(false);
                PlayORPlaceButtonObject.SetActive(false);
            }
            else
            {
                CurrentPlayerID = 0;
                WhenComputerPerformItsTurnAtThatTimePanelTrue.SetActive(false);
                RollButtonObject.SetActive(true);
                PlayORPlaceButtonObject.SetActive(true);
            }
        }

        // After the ID has changed, the scorecard cells are refreshed so only the active player's
        // open cells are shown.
        if (CurrentPlayerID == 0)
        {
            WhenTurnIsPlayer1();
        }

        if (CurrentPlayerID == 1)
        {
            WhenTurnIsPlayer2();
        }
    }

    //*******************************Yahtzee Methods***************************


    public void ProcessOfDiceValue(List<int> diceList)
    {

        // Copies the dice into TempDiceList and writes a hint score only on categories whose
        // FinalRecordStoreList Key is still 0, so committed scores keep their text. Helpers must
        // run after this copy because they read TempDiceList.
        TempDiceList.Clear();
        TempDiceList.AddRange(diceList);

        //Upper Section
        for (int i = 1; i <= 6; i++)
        {
            // Slot i-1 holds face i. For example, dice [3,3,5,3,1] put 9 on the threes cell.
            if (_players[CurrentPlayerID].FinalRecordStoreList[i - 1].Key == 0)
            {
                int tempFactor = getValueByDicePair(i);
                _players[CurrentPlayerID].UpperPanelsStoringText[i - 1].text = tempFactor.ToString();
            }
        }



        //3X3
        if (_players[CurrentPlayerID].FinalRecordStoreList[6].Key == 0)
        {
            // Fixed slot order: 6 three alike, 7 four alike, 8 full house, 9 small straight, 10
            // large straight, 11 five alike, 12 chance.
            _players[CurrentPlayerID].threeByThreeHint.text = get3xValue().ToString();
        }

        //4X4
        if (_players[CurrentPlayerID].FinalRecordStoreList[7].Key == 0)
        {
            _players[CurrentPlayerID].foreByForeHint.text = get4xValue().ToString();
        }

        //Full3X2
        if (_players[CurrentPlayerID].FinalRecordStoreList[8].Key == 0)
        {
            _players[CurrentPlayerID].FullHouse3x2Hint.text = getFullHouse3x2Value().ToString();
        }

        //Small
        if (_players[CurrentPlayerID].FinalRecordStoreList[9].Key == 0)
        {
            _players[CurrentPlayerID].SmallStraightSequenceHint.text = SmallStraightSquence().ToString();
        }

        //Large
        if (_players[CurrentPlayerID].FinalRecordStoreList[10].Key == 0)
        {
            _players[CurrentPlayerID].LargeStraightSequenceHint.text = LargeStraightSquence().ToString();
        }

        //Yahtzee5x5
        if (_players[CurrentPlayerID].FinalRecordStoreList[11].Key == 0)
        {
            _players[CurrentPlayerID].Yahtzee5x5Hint.text = getYahtzee5x5Value().ToString();
        }
        else
        {
            //DOuble rule
            if ((_players[CurrentPlayerID].FinalRecordStoreList[11].Value != 0) && getYahtzee5x5Value() == 50)
            {
                Debug.Log("Double Yahtzee (; ");
                // Once the five-alike slot is filled with a nonzero score, another five alike
                // marks a 50-point bonus. OnUserSelection adds it to BonusPoints when the player
                // picks any cell.
                _players[CurrentPlayerID].DoubleYahtzeeValue = 50;
            }
        }

        //Chance
        if (_players[CurrentPlayerID].FinalRecordStoreList[12].Key == 0)
        {
            _players[CurrentPlayerID].ChanceFullTotalHint.text = getSumOfAllDice().ToString();
        }


    }




    /// <summary>
    /// Bot turn. It scores the roll like ProcessOfDiceValue and then either commits a category or
    /// starts another roll through ComputerController. The code treats turnValue 3 as the last roll
    /// of the turn: on that roll it always commits something and calls FinishTurn, and on earlier
    /// rolls it may keep dice and roll again.
    /// </summary>
    public IEnumerator ProcessOfDiceValueForComputer(List<int> diceList, int turnValue)
    {

        TempDiceList.Clear();
        TempDiceList.AddRange(diceList);
        yield return new WaitForSeconds(0.5f);
        // 15 is not a category index and means "no choice yet". Each check below sets it only
        // while it is still 15, so the first category that scores, in the order written, wins.
        int tempValue = 15;

        // Checks run from the rarest pattern down: five alike (11), large straight (10), small
        // straight (9), full house (8), then four alike (7) and three alike (6). The last two
        // count only on turnValue 3, so earlier rolls keep trying for better patterns.
        if (_players[CurrentPlayerID].FinalRecordStoreList[11].Key == 0)
        {
            _players[CurrentPlayerID].Yahtzee5x5Hint.text = getYahtzee5x5Value().ToString();
            if (getYahtzee5x5Value() != 0 && tempValue == 15)
            {
                tempValue = 11;
            }
        }


        else
        {
            //DOuble rule
            if ((_players[CurrentPlayerID].FinalRecordStoreList[11].Value != 0) && getYahtzee5x5Value() == 50)
            {
                Debug.Log("Double Yahtzee (; ");
                _players[CurrentPlayerID].DoubleYahtzeeValue = 50;
            }
        }


        //Large
        if (_players[CurrentPlayerID].FinalRecordStoreList[10].Key == 0)
        {
            _players[CurrentPlayerID].LargeStraightSequenceHint.text = LargeStraightSquence().ToString();
            if (LargeStraightSquence() != 0 && tempValue == 15)
            {
                tempValue = 10;
            }
        }

        //Small
        if (_players[CurrentPlayerID].FinalRecordStoreList[9].Key == 0)
        {
            _players[CurrentPlayerID].SmallStraightSequenceHint.text = SmallStraightSquence().ToString();
            if (SmallStraightSquence() != 0 && tempValue == 15)
            {
                tempValue = 9;
            }
        }

        //Full3X2
        if (_players[CurrentPlayerID].FinalRecordStoreList[8].Key == 0)
        {
            _players[CurrentPlayerID].FullHouse3x2Hint.text = getFullHouse3x2Value().ToString();
            if (getFullHouse3x2Value() != 0 && tempValue == 15)
            {
                tempValue = 8;
            }
        }

        //4X4
        if (_players[CurrentPlayerID].FinalRecordStoreList[7].Key == 0)
        {
            _players[CurrentPlayerID].foreByForeHint.text = get4xValue().ToString();
            if (get4xValue() != 0 && tempValue == 15 && turnValue == 3)
            {
                tempValue = 7;
            }
        }


        //3X3
        if (_players[CurrentPlayerID].FinalRecordStoreList[6].Key == 0)
        {
            _players[CurrentPlayerID].threeByThreeHint.text = get3xValue().ToString();
            if (get3xValue() != 0 && tempValue == 15 && turnValue == 3)
            {
                tempValue = 6;
            }
        }

        //Upper Section
        for (int i = 1; i <= 6; i++)
        {
            if (_players[CurrentPlayerID].FinalRecordStoreList[i - 1].Key == 0)
            {
                int tempFactor = getValueByDicePair(i);
                _players[CurrentPlayerID].UpperPanelsStoringText[i - 1].text = tempFactor.ToString();
            }
        }

        //Chance
        if (_players[CurrentPlayerID].FinalRecordStoreList[12].Key == 0)
        {
            _players[CurrentPlayerID].ChanceFullTotalHint.text = getSumOfAllDice().ToString();

        }

        //Big Function

        if (tempValue == 15)
        {
            // No pattern was taken, so the bot looks for the most repeated face whose upper cell
            // is still open.
            int repeteValue = GetChoiceOfDice(TempDiceList);//to find the choice of repete dice storing dice fro 1-6 , if not get then -1 return

            Debug.Log("Repeate value " + repeteValue);
            //if repete found make them selection true or roll 2 more time to make prefer dice panel true
            if (repeteValue != -1)
            {
                // On the last roll the repeated face goes into its upper cell; for example, three
                // fives score 15 in slot 4.
                if (turnValue == 3)
                {
                    Debug.Log("put repete value and turn change");

                    OnUserSelection(_players[CurrentPlayerID].UpperPanelsStoringText[repeteValue - 1]);
                    yield return new WaitForSeconds(0.8f);
                    FinishTurn();
                }
                else
                {
                    Debug.Log("select dices and roll again");

                    // On an earlier roll every die showing the repeated face is held, with a 0.2 s
                    // pause per die, and then the bot rolls again.
                    for (int i = 0; i < TempDiceList.Count; i++)
                    {
                        if (TempDiceList[i] == repeteValue)
                        {
                            DiceControllerRef.dices[i].GetComponent<DiceOwnBehaviour>().SelectedDice();
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                    yield return new WaitForSeconds(0.5f);
                    StartCoroutine(ComputerControllerObject.GetComponent<ComputerController>().OpenComputerMode());
                }
            }
            else if (turnValue == 3)
            {

                int tempFactor = 0;
                int index = 0;

                Debug.Log("put higher value and turn change");
                // Last roll and no repeats: pick the open category whose hint shows the highest
                // score, the first one found on ties.
                for (int i = 0; i < _players[CurrentPlayerID].AllTextListofButton.Count; i++)
                {
                    // Parses each button's text, so every entry in AllTextListofButton must hold a
                    // number at this point. AllTextListofButton index i must match category slot
                    // i.
                    int currentValue = Convert.ToInt32(_players[CurrentPlayerID].AllTextListofButton[i].text);

                    if (_players[CurrentPlayerID].FinalRecordStoreList[i].Key == 0)
                    {
                        if (currentValue > tempFactor)
                        {
                            tempFactor = currentValue;
                            index = i;
                        }
                    }
                }

                // value 0 , if tempFactor == 0
                if (tempFactor == 0)
                {
                    // If every open category would score 0, the first open slot is used, so a zero
                    // is written there.
                    for (int i = 0; i < _players[CurrentPlayerID].FinalRecordStoreList.Count; i++)
                    {
                        if (_players[CurrentPlayerID].FinalRecordStoreList[i].Key == 0)
                        {
                            tempFactor = _players[CurrentPlayerID].FinalRecordStoreList[i].Value;
                            index = i;
                            break;
                        }

                    }
                }


                yield return new WaitForSeconds(0.5f);
                OnUserSelection(_players[CurrentPlayerID].AllTextListofButton[index]);
                yield return new WaitForSeconds(0.8f);
                FinishTurn();

            }
            else
            {
                Debug.Log("without selection roll again");
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(ComputerControllerObject.GetComponent<ComputerController>().OpenComputerMode());

            }

        }
        else
        {
            Debug.Log("desicion final , turn change");
            yield return new WaitForSeconds(0.3f);
            // Here tempValue is a category index between 6 and 11 chosen above.
            OnUserSelection(_players[CurrentPlayerID].AllTextListofButton[tempValue]);
            yield return new WaitForSeconds(0.3f);
            FinishTurn();
        }
        yield return new WaitForSeconds(0.3f);
    }

    //Choose a dice reapet value
    public int GetChoiceOfDice(List<int> diceList)
    {

        // Returns the die face (1-6) that appears most often among faces whose upper cell is still
        // open, counting only faces seen at least twice; otherwise it returns -1. For example,
        // dice [2,5,5,3,5] return 5, and [1,2,3,4,6] return -1. Because the comparison is strict,
        // a tie goes to the face met first in the list.
        int TempValue = -1;

        int temp = 0;

        for (int i = 0; i < diceList.Count; i++)
        {
            // diceList[i] - 1 is used as a slot index, so dice values must be 1-6.
            if (_players[CurrentPlayerID].FinalRecordStoreList[diceList[i] - 1].Key == 0)
            {
                int tempValue = GetNumberOfTimesRepte(diceList[i]);
                if (tempValue > temp)
                {
                    temp = tempValue;
                    if (tempValue > 1)
                    {
                        TempValue = diceList[i];
                    }
                }
            }

        }

        return TempValue;
    }

    /// <summary>
    /// Counts how many dice in TempDiceList show the given face.
    /// </summary>
    private int GetNumberOfTimesRepte(int _dice)
    {
        int temp = 0;

        for (int i = 0; i < TempDiceList.Count; i++)
        {
            if (TempDiceList[i] == _dice)
            {
                temp += 1;
            }
        }

        return temp;
    }



    /// <summary>
    /// Upper-section score for a face: the count times the face, so two sixes give 12.
    /// </summary>
    private int getValueByDicePair(int _dice)
    {
        int temp = 0;

        for (int i = 0; i < TempDiceList.Count; i++)
        {
            if (TempDiceList[i] == _dice)
            {
                temp += 1;
            }
        }

        return (temp * _dice);
    }

    /// <summary>
    /// Returns the sum of all dice if any face appears three or more times, else 0. Four or five
    /// alike also pass; for example [4,4,4,2,1] gives 15.
    /// </summary>
    private int get3xValue()
    {
        for (int i = 1; i <= 6; i++)
        {
            int tempFactor = 0;

            for (int j = 0; j < TempDiceList.Count; j++)
            {
                if (TempDiceList[j] == i)
                {
                    tempFactor += 1;
                }
            }

            if (tempFactor >= 3)
            {
                return getSumOfAllDice();
            }

        }
        return 0;

    }

    /// <summary>
    /// Same as get3xValue but needs four alike; [6,6,6,6,2] gives 26.
    /// </summary>
    private int get4xValue()
    {
        for (int i = 1; i <= 6; i++)
        {
            int tempFactor = 0;

            for (int j = 0; j < TempDiceList.Count; j++)
            {
                if (TempDiceList[j] == i)
                {
                    tempFactor += 1;
                }
            }

            if (tempFactor >= 4)
            {
                return getSumOfAllDice();
            }

        }
        return 0;
    }
    /// <summary>
    /// Returns 25 only when one face appears exactly twice and another exactly three times, as in
    /// [3,3,3,6,6]. Five alike has no exact pair or triple, so it scores 0 here.
    /// </summary>
    private int getFullHouse3x2Value()
    {
        bool pairFound = false, threeFound = false;

        for (int i = 1; i <= 6; i++)
        {
            int tempFactor = 0;

            for (int j = 0; j < TempDiceList.Count; j++)
            {
                if (TempDiceList[j] == i)
                {
                    tempFactor += 1;
                }
            }

            if (tempFactor == 2)
            {
                pairFound = true;
                break;
            }
        }

        for (int i = 1; i <= 6; i++)
        {
            int tempFactor = 0;

            for (int j = 0; j < TempDiceList.Count; j++)
            {
                if (TempDiceList[j] == i)
                {
                    tempFactor += 1;
                }
            }

            if (tempFactor == 3)
            {
                threeFound = true;
                break;
            }
        }

        if (pairFound && threeFound)
        {
            return 25;
        }


        return 0;
    }

    /// <summary>
    /// Returns 30 if any of the runs 1-4, 2-5 or 3-6 is fully present, ignoring duplicates. For
    /// example [1,3,4,5,6] fails the first two runs and passes 3-6.
    /// </summary>
    private int SmallStraightSquence()
    {
        int temp = 0;
        for (int i = 1; i <= 4; i++)
        {
            // Reads exactly the first five dice, so TempDiceList must hold at least five entries
            // or indexing throws.
            for (int j = 0; j < 5; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                    break;
                }
            }
        }

        if (temp == 4)
        {
            return 30;
        }

        temp = 0;

        for (int i = 2; i <= 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                    break;
                }
            }
        }

        if (temp == 4)
        {
            return 30;
        }

        temp = 0;

        for (int i = 3; i <= 6; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                    break;
                }
            }
        }
        if (temp == 4)
        {
            return 30;
        }

        return 0;
    }


    /// <summary>
    /// Returns 40 if 1-5 or 2-6 are all present; [2,3,4,5,6] passes the second run. Like the small
    /// straight, it reads exactly five dice.
    /// </summary>
    private int LargeStraightSquence()
    {
        int temp = 0;
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                    break;
                }
            }
        }


        if (temp == 5)
        {
            return 40;
        }


        temp = 0;
        for (int i = 2; i <= 6; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                    break;
                }
            }
        }

        if (temp == 5)
        {
            return 40;
        }


        return 0;
    }

    /// <summary>
    /// Returns 50 when any face appears five or more times. Each call that finds five alike also
    /// starts the banner animation, a side effect of merely evaluating the roll.
    /// </summary>
    private int getYahtzee5x5Value()
    {
        for (int i = 1; i <= 6; i++)
        {
            int temp = 0;

            for (int j = 0; j < TempDiceList.Count; j++)
            {
                if (TempDiceList[j] == i)
                {
                    temp += 1;
                }
            }

            if (temp >= 5)
            {
                Debug.Log("YUP YAHTZEEeeee");
                YatzyAnimationMethod();
                return 50;
            }

        }
        return 0;
    }


    /// <summary>
    /// Chance score and the base for three or four alike: the plain sum, so [1,2,3,4,6] gives 16.
    /// </summary>
    private int getSumOfAllDice()
    {
        int temp = 0;
        for (int i = 0; i < TempDiceList.Count; i++)
        {
            temp += TempDiceList[i];
        }
        return temp;
    }


    /// <summary>
    /// Handles a click on a category cell, toggling it as the single pending pick for the current
    /// player. The clip at AudiosOfGame[1] plays on every click, including empty cells.
    /// </summary>
    public void OnUserSelection(Text _text)
    {
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[1]);
        // Cells with empty text have no hint (FinishTurn clears them), so clicking them changes
        // nothing.
        if (!string.IsNullOrEmpty(_text.text))
        {
            int score = Convert.ToInt32(_text.text);
            // The Text object's name must be its category slot number, "0" to "12"; a non-numeric
            // name throws here.
            int index = Convert.ToInt32(_text.gameObject.name);

            // A slot that is not pending becomes the pick; clicking the pending slot again takes
            // the pick back in the else branch.
            if (TempRecordStoreList[index].Key == 0)
            {

                // Clears any other outlined cell and its pending slot first, so only one category
                // is pending. This relies on SelectionGameObjects index j matching slot j.
                for (int j = 0; j < _players[CurrentPlayerID].SelectionGameObjects.Count; j++)
                {
                    if (_players[CurrentPlayerID].SelectionGameObjects[j].GetComponent<Outline>().enabled == true)
                    {
                        _players[CurrentPlayerID].SelectionGameObjects[j].GetComponent<Outline>().enabled = false;
                        TempRecordStoreList[j] = new KeyValuePair<int, int>(0, 0);
                        if (_players[CurrentPlayerID].SelectionGameObjects[j].transform.childCount > 1)
                        {
                            _players[CurrentPlayerID].SelectionGameObjects[j].transform.GetChild(1).gameObject.SetActive(false);
                        }
                    }
                }


                // Child 1 of the cell is an optional badge; it is shown when a bonus is active and
                // the picked score is nonzero.
                if ((_players[CurrentPlayerID].DoubleYahtzeeValue == 50) && (_text.transform.parent.childCount > 1) && (score != 0))
                {
                    _text.transform.parent.transform.GetChild(1).gameObject.SetActive(true);
                }

                TempRecordStoreList[index] = new KeyValuePair<int, int>(1, score);

                // isbonusapplied limits the double-Yahtzee bonus to once per roll even if the
                // player reselects; the next roll or FinishTurn clears it.
                if (!_players[CurrentPlayerID].isbonusapplied)
                {
                    _players[CurrentPlayerID].isbonusapplied = true;
                    _players[CurrentPlayerID].BonusPoints += _players[CurrentPlayerID].DoubleYahtzeeValue;
                }

                // The Text sits under its selection object, so the outline and the dice target
                // position come from the parent. Enabling the place button lets FinishTurn be
                // triggered from the UI.
                _text.transform.parent.gameObject.GetComponent<Outline>().enabled = true;
                TempParticalPosition = _text.transform.parent.gameObject.transform.position;
                Debug.Log("CHalu");
                PlayORPlaceButtonObject.GetComponent<Button>().interactable = true;
                _players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject = index;
            }
            else
            {

                // The bonus badge is hidden, but BonusPoints keeps the bonus and isbonusapplied
                // stays set, so picking again does not add it twice.
                if ((_players[CurrentPlayerID].DoubleYahtzeeValue == 50) && (_text.transform.parent.childCount > 1))
                {
                    _text.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
                }

                _text.transform.parent.gameObject.GetComponent<Outline>().enabled = false;
                PlayORPlaceButtonObject.GetComponent<Button>().interactable = false;
                TempRecordStoreList[index] = new KeyValuePair<int, int>(0, 0);
                _players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject = -1;
            }
            Debug.Log("Score ~ " + score);
            Debug.Log("index ~ " + index);
        }
        else
        {
            Debug.Log("String is NULL");
        }
    }




    /// <summary>
    /// Drops every pending pick. Outlines and badges are not touched here.
    /// </summary>
    public void ClearTempRecoreDictionary()
    {
        for (int i = 0; i < TempRecordStoreList.Count; i++)
        {
            if (TempRecordStoreList[i].Key == 1)
            {
                TempRecordStoreList[i] = new KeyValuePair<int, int>(0, 0);
            }
        }
    }






    /// <summary>
    /// Commits the turn: the pending pick moves into the player's final record, open cells lose
    /// their hints, the committed cell is locked, and the score and dice animations begin. The turn
    /// itself changes later, inside DiceAnimation.
    /// </summary>
    public void FinishTurn()
    {
        DiceControllerRef.TurnCounter += 1;
        // Copies Key 1 and the score into the final record, then frees the pending slot for the
        // next turn.
        for (int i = 0; i < TempRecordStoreList.Count; i++)
        {
            if (TempRecordStoreList[i].Key == 1)
            {
                _players[CurrentPlayerID].FinalRecordStoreList[i] = new KeyValuePair<int, int>(TempRecordStoreList[i].Key, TempRecordStoreList[i].Value);
                TempRecordStoreList[i] = new KeyValuePair<int, int>(0, 0);
            }
        }


        //Grabege Value set
        for (int i = 0; i < _players[CurrentPlayerID].FinalRecordStoreList.Count; i++)
        {
            // Clearing hints on open cells makes them empty, and OnUserSelection ignores empty
            // cells until the next roll writes new hints.
            if (_players[CurrentPlayerID].FinalRecordStoreList[i].Key == 0)
            {
                _players[CurrentPlayerID].SelectionGameObjects[i].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            }
        }

        _players[CurrentPlayerID].DoubleYahtzeeValue = 0;
        _players[CurrentPlayerID].isbonusapplied = false;

        // The committed cell keeps its score text but becomes non-interactable, so it cannot be
        // picked again in later turns.
        if (_players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject != -1)
        {
            _players[CurrentPlayerID].SelectionGameObjects[_players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject].GetComponent<Button>().interactable = false;
            _players[CurrentPlayerID].SelectionGameObjects[_players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject].GetComponent<Outline>().enabled = false;
        }

        _players[CurrentPlayerID].currentSelectedIndexOfSelectionGameObject = -1;
        //Update Score 
        StartCoroutine(UpperSctionIncreesbyLeanTween());
        // Both score tweens read CurrentPlayerID after a tiny wait. They rely on DiceAnimation
        // switching the player only after its per-die waits plus 0.8 s. getScoreTotal includes
        // UpperSectionBonusPoint, which only getUpperSectionScoreTotal sets.
        StartCoroutine(FinalScoreIncreesbyLeanTween());
        StartCoroutine(DiceAnimation());


    }


    /// <summary>
    /// Sums every final slot value, where open slots hold 0, and adds the upper bonus and the
    /// five-alike bonuses.
    /// </summary>
    public int getScoreTotal()
    {
        int temp = 0;
        for (int i = 0; i < _players[CurrentPlayerID].FinalRecordStoreList.Count; i++)
        {
            temp += _players[CurrentPlayerID].FinalRecordStoreList[i].Value;
        }
        return temp + _players[CurrentPlayerID].UpperSectionBonusPoint + _players[CurrentPlayerID].BonusPoints;
    }

    /// <summary>
    /// Sums the committed upper slots 0-5. At 63 or more it also sets the 35-point bonus, so 65
    /// returns 100 and the counter shows "100/63".
    /// </summary>
    public int getUpperSectionScoreTotal()
    {
        int temp = 0;
        for (int i = 0; i <= 5; i++)
        {
            if (_players[CurrentPlayerID].FinalRecordStoreList[i].Key == 1)
            {
                temp += _players[CurrentPlayerID].FinalRecordStoreList[i].Value;
            }
        }

        if (temp >= 63)
        {
            Debug.Log("Get 35 points");
            _players[CurrentPlayerID].UpperSectionBonusPoint = 35;
            // Invoke finds the method by its string name, so renaming SetThe35BounusPointImage
            // stops the badge with no compile error. The bonus is re-set on every call once the
            // threshold is reached, so it stays 35 and is not added twice.
            Invoke("SetThe35BounusPointImage", 0.9f);
            return temp + _players[CurrentPlayerID].UpperSectionBonusPoint;
        }
        else
        {
            return temp;
        }

    }

    /// <summary>
    /// Cells are created with their Button component disabled by ResetMethod; this turns them all
    /// on once the first roll has hint values.
    /// </summary>
    public void EnableButtonOf13WhenFirstRoll()
    {
        for (int i = 0; i < _players[CurrentPlayerID].SelectionGameObjects.Count; i++)
        {
            _players[CurrentPlayerID].SelectionGameObjects[i].GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// Called before a new roll. It removes outlines, shows the child-1 badge only on outlined
    /// cells already committed, disables the place button, and undoes any five-alike bonus applied
    /// to the previous dice.
    /// </summary>
    public void DisabelSelectionWhenRoll()
    {
        for (int i = 0; i < _players[CurrentPlayerID].SelectionGameObjects.Count; i++)
        {
            if (_players[CurrentPlayerID].SelectionGameObjects[i].GetComponent<Outline>().enabled == true)
            {
                _players[CurrentPlayerID].SelectionGameObjects[i].GetComponent<Outline>().enabled = false;
                //In to choicing dice
                if (_players[CurrentPlayerID].FinalRecordStoreList[i].Key == 1)
                {
                    if (_players[CurrentPlayerID].SelectionGameObjects[i].transform.childCount > 1)
                    {
                        _players[CurrentPlayerID].SelectionGameObjects[i].transform.GetChild(1).gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (_players[CurrentPlayerID].SelectionGameObjects[i].transform.childCount > 1)
                    {
                        _players[CurrentPlayerID].SelectionGameObjects[i].transform.GetChild(1).gameObject.SetActive(false);
                    }
                }

                PlayORPlaceButtonObject.GetComponent<Button>().interactable = false;

            }
        }

        // The double-Yahtzee bonus belongs to the dice it was seen on: what the dropped pick took
        // is taken back, and the new dice decide it again.
        if (_players[CurrentPlayerID].isbonusapplied)
        {
            _players[CurrentPlayerID].BonusPoints -= _players[CurrentPlayerID].DoubleYahtzeeValue;
        }
        _players[CurrentPlayerID].DoubleYahtzeeValue = 0;
        _players[CurrentPlayerID].isbonusapplied = false;
    }

    //******************Choose With Player**************


    public void WhenTurnIsPlayer1()
    {
        // Marks player 0 as active with the "Roll_Box" sprite. Player 1's committed cells get the
        // "Deselect_Button" sprite and its open cells are hidden.
        _players[0].turnIndicator.GetComponent<Image>().sprite = Resources.Load<Sprite>("Roll_Box");
        _players[1].turnIndicator.GetComponent<Image>().sprite = Resources.Load<Sprite>("Play_Box");

        for (int i = 0; i < _players[1].SelectionGameObjects.Count; i++)
        {
            if (_players[1].FinalRecordStoreList[i].Key == 1)
            {
                _players[1].SelectionGameObjects[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Deselect_Button");
            }
            else
            {

                _players[1].SelectionGameObjects[i].SetActive(false);
            }
        }

        // The active player's open cells are shown again, and committed ones keep the deselected
        // look.
        for (int i = 0; i < _players[0].SelectionGameObjects.Count; i++)
        {
            if (_players[0].FinalRecordStoreList[i].Key == 1)
            {
                _players[0].SelectionGameObjects[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Deselect_Button");
            }
            else
            {

                _players[0].SelectionGameObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Mirror of WhenTurnIsPlayer1 with the two players swapped.
    /// </summary>
    public void WhenTurnIsPlayer2()
    {
        _players[1].turnIndicator.GetComponent<Image>().sprite = Resources.Load<Sprite>("Roll_Box");
        _players[0].turnIndicator.GetComponent<Image>().sprite = Resources.Load<Sprite>("Play_Box");

        for (int i = 0; i < _players[0].SelectionGameObjects.Count; i++)
        {
            if (_players[0].FinalRecordStoreList[i].Key == 1)
            {
                _players[0].SelectionGameObjects[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Deselect_Button");
            }
            else
            {

                _players[0].SelectionGameObjects[i].SetActive(false);
            }
        }

        for (int i = 0; i < _players[1].SelectionGameObjects.Count; i++)
        {
            if (_players[1].FinalRecordStoreList[i].Key == 1)
            {
                _players[1].SelectionGameObjects[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Deselect_Button");
            }
            else
            {

                _players[1].SelectionGameObjects[i].SetActive(true);
            }
        }
    }


    /// <summary>
    /// Solo layout: hides player 2's indicator and score panel and moves player 1's panels to fixed
    /// local positions. It does nothing in other modes.
    /// </summary>
    public void WhenSoloModeIsOpen()
    {
        if (CurrenGameMode == GameMode.Solo)
        {
            _players[1].turnIndicator.transform.parent.gameObject.SetActive(false);
            _players[0].turnIndicator.transform.parent.gameObject.transform.localPosition = new Vector3(-25, 45, 0);
            _players[0].UpperSectionScoreText.transform.parent.gameObject.transform.localPosition = new Vector3(35, 0, 0);
            _players[1].UpperSectionScoreText.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the two-player layout that WhenSoloModeIsOpen changes, whatever the mode.
    /// </summary>
    public void WhenAnotherModeIsOpen()
    {
        {
            _players[1].turnIndicator.transform.parent.gameObject.SetActive(true);
            _players[0].turnIndicator.transform.parent.gameObject.transform.localPosition = new Vector3(-130, 45, 0);
            _players[0].UpperSectionScoreText.transform.parent.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            _players[1].UpperSectionScoreText.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows or hides every label in TextsForSoloMode.
    /// </summary>
    public void EnableTitle()
    {
        for (int i = 0; i < TextsForSoloMode.Count; i++)
        {
            TextsForSoloMode[i].gameObject.SetActive(true);
        }
    }

    public void DesableTitle()
    {
        for (int i = 0; i < TextsForSoloMode.Count; i++)
        {
            TextsForSoloMode[i].gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Returns the board to a fresh game. It stops this manager's coroutines (the bot's roll
    /// coroutine included, since it is started on this object), hides and recentres the dice,
    /// resets buttons and counters, and rebuilds both players' records.
    /// </summary>
    public void ResetMethod()
    {
        StopAllCoroutines();

        //Dice Control
        for (int i = 0; i < DiceControllerRef.dices.Count; i++)
        {
            DiceControllerRef.dices[i].transform.localScale = new Vector3(1, 1, 1);
            DiceControllerRef.dices[i].transform.localPosition = new Vector3(0, 0, 0);
            DiceControllerRef.dices[i].GetComponent<Outline>().enabled = false;
            DiceControllerRef.dices[i].GetComponent<Button>().enabled = false;
            DiceControllerRef.dices[i].GetComponent<Image>().enabled = false;
        }
        UIControllerRef.WinnerParticalStopMethod();
        SoundControllerRef.GetComponent<AudioSource>().Stop();
        // Restores normal time in case the game was paused with timeScale.
        Time.timeScale = 1f;
        RollButtonObject.SetActive(true);
        PlayORPlaceButtonObject.SetActive(true);
        ClearTempRecoreDictionary();
        _players[0].turnIndicator.GetComponent<Image>().sprite = Resources.Load<Sprite>("Roll_Box");
        RollButtonObject.GetComponent<Button>().interactable = true;
        PlayORPlaceButtonObject.GetComponent<Button>().interactable = false;
        WhenComputerPerformItsTurnAtThatTimePanelTrue.SetActive(false);
        CurrentPlayerID = 0;
        DiceControllerRef.TurnCounter = 0;
        DiceControllerRef.rollButtonCount = 0;
        // Roll counter text and rollButtonCount restart at three rolls remaining for player 0.
        DiceControllerRef.rollingDiceCuntText.text = "3";


        // Adds 13 blank pending slots, one per category, matching the 13 final slots built below.
        for (int k = 0; k < 13; k++)
        {
            TempRecordStoreList.Add(new KeyValuePair<int, int>(0, 0));
        }

        for (int k = 0; k < _players[0].SelectionGameObjects.Count; k++)
        {
            _players[0].SelectionGameObjects[k].SetActive(true);
        }

        for (int k = 0; k < _players[1].SelectionGameObjects.Count; k++)
        {
            _players[1].SelectionGameObjects[k].SetActive(false);
        }

        // Clears each player's bonuses, pick index, score texts and final record before the 13
        // blank slots are re-added at the end of this loop.
        for (int j = 0; j < _players.Count; j++)
        {
            _players[j].FinalRecordStoreList.Clear();
            _players[j].currentSelectedIndexOfSelectionGameObject = -1;
            _players[j].DoubleYahtzeeValue = 0;
            _players[j].isbonusapplied = false;
            _players[j].UpperSectionBonusPoint = 0;
            _players[j].BonusPoints = 0;
            _players[j].UpperSectionScoreText.text = "0/63";
            _players[j].TotalOfBothSectionText.text = "0";

            // Tween baselines go back to 0 so the next score animation counts up from zero.
            UpdateUppersectionLastValueP1 = 0;
            UpdateUppersectionLastValueP2 = 0;
            UpdateTotalOfBothSectionLastValueP1 = 0;
            UpdateTotalOfBothSectionLastValueP2 = 0;

            // Child 1 of the upper-score panel is the 35-point bonus badge that
            // SetThe35BounusPointImage shows.
            _players[j].UpperSectionScoreText.transform.parent.transform.GetChild(1).gameObject.SetActive(false);

            for (int k = 0; k < _players[j].SelectionGameObjects.Count; k++)
            {
                _players[j].SelectionGameObjects[k].GetComponent<Image>().sprite = Resources.Load<Sprite>("Select_Button");
                if (_players[j].SelectionGameObjects[k].transform.childCount > 1)
                {
                    _players[j].SelectionGameObjects[k].transform.GetChild(1).gameObject.SetActive(false);
                }

                if (_players[j].SelectionGameObjects[k].GetComponent<Outline>().enabled == true)
                {
                    _players[j].SelectionGameObjects[k].GetComponent<Outline>().enabled = false;
                }
            }


            for (int k = 0; k < _players[j].SelectionGameObjects.Count; k++)
            {
                // Locks from past games are lifted with interactable, while the Button components
                // stay disabled until EnableButtonOf13WhenFirstRoll runs on the first roll.
                _players[j].SelectionGameObjects[k].GetComponent<Button>().interactable = true;
            }

            for (int k = 0; k < _players[j].SelectionGameObjects.Count; k++)
            {
                _players[j].SelectionGameObjects[k].GetComponent<Button>().enabled = false;
            }

            for (int k = 0; k < _players[j].SelectionGameObjects.Count; k++)
            {
                _players[j].AllTextListofButton[k].text = string.Empty;
            }


            // Each player gets 13 unfilled slots (Key 0, score 0); methods that index slots 0-12
            // depend on this count.
            for (int k = 0; k < 13; k++)
            {
                _players[j].FinalRecordStoreList.Add(new KeyValuePair<int, int>(0, 0));
            }
        }
    }


    //**************************Annimation********************

    void YatzyAnimationMethod()
    {
        // Banner sequence: it bounces to the centre, pulses in scale (0.6, 1, 0.8, 1) with clip
        // AudiosOfGame[4] at the first pulse, then slides right to x 675.
        LeanTween.moveLocal(YatzyAnimImage.gameObject, new Vector3(0, 0, 0), 0.5f).setEaseInBounce().setOnComplete(() =>
        {
            LeanTween.scale(YatzyAnimImage.gameObject, new Vector3(0.6f, 0.6f, 0.6f), 0.3f).setOnComplete(() =>
            {
                SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[4]);
                LeanTween.scale(YatzyAnimImage.gameObject, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(() =>
                {
                    LeanTween.scale(YatzyAnimImage.gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.3f).setOnComplete(() =>
                    {
                        LeanTween.scale(YatzyAnimImage.gameObject, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(() =>
                        {
                            LeanTween.moveLocal(YatzyAnimImage.gameObject, new Vector3(675, 0, 0), 0.5f).setOnComplete(() =>
                            {
                                // Jumping to x -675 after leaving on the right puts the banner
                                // off-screen on the left, ready for the next entrance.
                                YatzyAnimImage.gameObject.transform.localPosition = new Vector3(-675, 0, 0);
                            });
                        });
                    });
                });
            });
        });
    }


    /// <summary>
    /// Animates the current player's upper-section counter from its last shown value to the new
    /// total over 0.3 s, then stores the total as the next baseline.
    /// </summary>
    IEnumerator UpperSctionIncreesbyLeanTween()
    {
        yield return new WaitForSeconds(0.001f);

        if (CurrentPlayerID == 0)
        {
            LeanTween.value(UpdateUppersectionLastValueP1, getUpperSectionScoreTotal(), 0.3f).
                setOnUpdate((float valueFactor) =>
                {
                    // The fraction is display only; with the 35 bonus the first number can exceed
                    // 63.
                    _players[0].UpperSectionScoreText.text = Mathf.RoundToInt(valueFactor) + "/63";
                }).setOnComplete(() =>
                {
                    UpdateUppersectionLastValueP1 = getUpperSectionScoreTotal();
                });
        }
        else
        {
            LeanTween.value(UpdateUppersectionLastValueP2, getUpperSectionScoreTotal(), 0.3f).
                setOnUpdate((float valueFactor) =>
                {
                    _players[1].UpperSectionScoreText.text = Mathf.RoundToInt(valueFactor) + "/63";
                }).setOnComplete(() =>
                {
                    UpdateUppersectionLastValueP2 = getUpperSectionScoreTotal();
                });
        }
    }

    /// <summary>
    /// Same count-up for the current player's grand total, using getScoreTotal.
    /// </summary>
    IEnumerator FinalScoreIncreesbyLeanTween()
    {
        yield return new WaitForSeconds(0.001f);
        if (CurrentPlayerID == 0)
        {
            LeanTween.value(UpdateTotalOfBothSectionLastValueP1, getScoreTotal(), 0.3f).
                setOnUpdate((float valueFactor) =>
                {
                    _players[0].TotalOfBothSectionText.text = Mathf.RoundToInt(valueFactor) + "";
                }).setOnComplete(() =>
                {
                    UpdateTotalOfBothSectionLastValueP1 = getScoreTotal();
                });
        }
        else
        {
            LeanTween.value(UpdateTotalOfBothSectionLastValueP2, getScoreTotal(), 0.3f).
                setOnUpdate((float valueFactor) =>
                {
                    _players[1].TotalOfBothSectionText.text = Mathf.RoundToInt(valueFactor) + "";
                }).setOnComplete(() =>
                {
                    UpdateTotalOfBothSectionLastValueP2 = getScoreTotal();
                });
        }
    }

    /// <summary>
    /// Flies each die to the picked cell, shrinks it to zero and spawns a particle burst there that
    /// is destroyed after 0.8 s. The dice start 0.1 s apart, and after a further 0.8 s the turn
    /// passes and the roll button is re-armed 0.6 s later.
    /// </summary>
    public IEnumerator DiceAnimation()
    {
        for (int i = 0; i < DiceControllerRef.dices.Count; i++)
        {
            DiceControllerRef.dices[i].GetComponent<Outline>().enabled = false;
        }


        for (int i = 0; i < DiceControllerRef.dices.Count; i++)
        {
            // The shrink starts at 0.45 s, just before the 0.5 s move ends, so each die vanishes
            // on arrival.
            LeanTween.move(DiceControllerRef.dices[i], TempParticalPosition, 0.5f);
            LeanTween.scale(DiceControllerRef.dices[i], new Vector3(0, 0, 0), 0.1f).setDelay(0.45f).setOnComplete(() =>
            {
                Destroy(Instantiate(PlaceParticalSyatem, TempParticalPosition, Quaternion.identity), 0.8f);
            });
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.8f);

        // The player changes only here, after the score tweens have read the old CurrentPlayerID.
        ChangeTurnMethod();
        DiceControllerRef.resetValuesAfterValuePut();

        // Invoked by string name, so the method below must keep this exact name.
        Invoke("StartRollButtonAfterDiceAniamationComplete", 0.6f);
    }

    private void StartRollButtonAfterDiceAniamationComplete()
    {
        // The roll button turned back on after the dice animation; the place button is handled by
        // OnUserSelection.
        RollButtonObject.GetComponent<Button>().interactable = true;

    }

    private void SetThe35BounusPointImage()
    {
        // Reads CurrentPlayerID when the invoke fires, 0.9 s after the upper total was computed.
        _players[CurrentPlayerID].UpperSectionScoreText.transform.parent.transform.GetChild(1).gameObject.SetActive(true);
    }

}
