/*
 * Runs the dice for a Yahtzee-style turn. RollDice counts the roll, shows the rolls left and
 * starts DiceRolling, which flips each unheld die through the animation sprites before
 * FindAndSetDiceValue draws its final face. A die is held while its DiceOwnBehaviour outline is
 * enabled, and held dice keep their sprite and value. The final values go to the game manager
 * through CurrentDiceIndex, to ProcessOfDiceValueForComputer when CurrentPlayerID is 1 in VsBot
 * mode. PlaceOrPutValuePlayMethod finishes the turn, then resetValuesAfterValuePut checks for game
 * end, resets the roll count and hides the dice after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceController : MonoBehaviour
{
    /// <summary>
    /// Values of held dice, added and removed by DiceOwnBehaviour.SelectedDice, where its count
    /// decides the roll button's state.
    /// </summary>
    public List<int> selectedDiceList = new List<int>();
    /// <summary>
    /// Face value 1 to 6 per die, in the same order as dices; it needs at least dices.Count entries
    /// because FindAndSetDiceValue writes by index, and held dice keep their earlier entry.
    /// </summary>
    public List<int> CurrentDiceIndex;
    public List<GameObject> dices;
    /// <summary>
    /// Frames shown in turn while rolling, each for 0.05 s, so 10 frames make a half-second roll.
    /// </summary>
    public List<Sprite> animationDiceSprite = new List<Sprite>();
    /// <summary>
    /// Faces indexed by value minus one, so six entries are needed: a roll of 4 shows
    /// normalDiceSprite[3].
    /// </summary>
    public List<Sprite> normalDiceSprite = new List<Sprite>();
    [HideInInspector]
    public int rollButtonCount;
    /// <summary>
    /// Compared with 13 in Solo or 26 in the two-player modes to detect the end of the game; this
    /// file never changes it.
    /// </summary>
    public int TurnCounter;
    public Text rollingDiceCuntText;
    public UIController UIControllerRef;
    public SoundController SoundControllerRef;

    public void RollDice()//Roll Button dice Method Find all Dice with aanimation and differt logic
    {
        // Plays the first clip, clears the temporary records and shows all dice, then turns the
        // roll button off until FindAndSetDiceValue turns it on again, so a second tap can't start
        // an overlapping roll.
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);
        YahtzeeGameManager.instance.ClearTempRecoreDictionary();
        Debug.Log("Roll Dice");
        for (int i = 0; i < dices.Count; i++)
        {
            dices[i].GetComponent<Image>().enabled = true;
        }

        YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().enabled = false;
        YahtzeeGameManager.instance.EnableButtonOf13WhenFirstRoll();
        YahtzeeGameManager.instance.DisabelSelectionWhenRoll();
        // The count goes up before the label is set, so the label shows rolls left: 2 after the
        // first roll, 0 after the third.
        rollButtonCount++;
        rollingDiceCuntText.text = (3 - rollButtonCount).ToString();

        // The coroutine runs at once up to its first wait and turns each unheld die's button off
        // there, so the buttons are enabled before it starts.
        for (int i = 0; i < dices.Count; i++)
        {
            dices[i].GetComponent<Button>().enabled = true;
        }

        StartCoroutine(DiceRolling());
        // FindAndSetDiceValue turns the button's enabled flag back on, but interactable is a
        // separate flag, so after the third roll the button stays unusable.
        if (rollButtonCount == 3)
        {
            YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Plays the tap clip and lets the game manager finish the turn before roll state and dice are
    /// reset.
    /// </summary>
    public void PlaceOrPutValuePlayMethod()
    {
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[0]);
        YahtzeeGameManager.instance.FinishTurn();
        resetValuesAfterValuePut();
    }
    /// <summary>
    /// Shows each frame on every unheld die at 1.1 scale for 0.05 s, then returns all dice to scale
    /// 1. Held dice are skipped and keep their face, and unheld dice stay button-disabled until the
    /// animation ends.
    /// </summary>
    IEnumerator DiceRolling()
    {
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[2]);
        for (int i = 0; i < animationDiceSprite.Count; i++)
        {
            for (int a = 0; a < dices.Count; a++)
            {
                if (dices[a].GetComponent<DiceOwnBehaviour>().myOutLine.enabled == false)
                {
                    dices[a].GetComponent<Button>().enabled = false;
                    dices[a].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                    dices[a].GetComponent<Image>().sprite = animationDiceSprite[i];
                }
            }
            yield return new WaitForSeconds(0.05f);
            for (int a = 0; a < dices.Count; a++) 
            {
                dices[a].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        // Runs after the last frame, so the final faces replace the last animation sprite.
        FindAndSetDiceValue();
    }
    /// <summary>
    /// Turns the roll button and every die button back on, then draws a new value only for unheld
    /// dice.
    /// </summary>
    public void FindAndSetDiceValue()
    {
        YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().enabled = true;
        for (int i = 0; i < dices.Count; i++)
        {
            dices[i].GetComponent<Button>().enabled = true;
            if (dices[i].GetComponent<DiceOwnBehaviour>().myOutLine.enabled == false)
            {
                // Random.Range with ints leaves out the upper bound, so values run from 1 to 6.
                int _randomValue = Random.Range(1, 7);
                dices[i].GetComponent<Image>().sprite = normalDiceSprite[_randomValue - 1];
                dices[i].GetComponent<DiceOwnBehaviour>().MyDiceValue = _randomValue;
                CurrentDiceIndex[i] = _randomValue;
            }
        }

        // Turning every outline off clears all holds before the values and roll count go to the
        // coroutine, which runs on the game manager object.
        if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot && YahtzeeGameManager.instance.CurrentPlayerID == 1)
        {
            //DisableAllDiceOutLine
            for (int i = 0; i < dices.Count; i++)
            {
                dices[i].GetComponent<Outline>().enabled = false;
            }
            YahtzeeGameManager.instance.StartCoroutine(YahtzeeGameManager.instance.ProcessOfDiceValueForComputer(CurrentDiceIndex, rollButtonCount));
        }
        else
        {
            YahtzeeGameManager.instance.ProcessOfDiceValue(CurrentDiceIndex);
        }
    }
    public void resetValuesAfterValuePut()
    {
        // count stays 0 in any other mode, so there the end-of-game branch runs only when
        // TurnCounter is 0.
        int count = 0;
        if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.Solo)
        {
            count = 13;
        }
        else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.MultiPlayer || YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot)
        {
            count = 26;
        }

        if (TurnCounter == count)
        {
            // Both players' totals are parsed with int.Parse, so _players needs two entries whose
            // text is a whole number, even in Solo.
            int Score1 = int.Parse(YahtzeeGameManager.instance._players[0].TotalOfBothSectionText.text);
            int Score2 = int.Parse(YahtzeeGameManager.instance._players[1].TotalOfBothSectionText.text);
            // Player 1 wins only on a strictly higher total; sprites load by name from a Resources
            // folder, and the emoji differs by mode, e.g. You_Win in VsBot against Player_1_Win in
            // MultiPlayer.
            if (Score1 > Score2)
            {
                Debug.Log("Win P1" + Score1);
                if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.Solo)
                {//Window Solo
                    Debug.Log("Win SOLO" + Score1);
                    UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Win");
                    UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("You_Win");
                    UIControllerRef.OpenWinnerPanelMethod();
                }
                else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.MultiPlayer)
                {//Multiwindow where Player 1 win
                    UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Win");
                    UIControllerRef.WinnerScoreOfPlayer2.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Lose");
                    UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("Player_1_Win");
                    UIControllerRef.OpenWinnerPanelMethod();
                }
                else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot)
                {//Multiwindow where Player 1 win
                    UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Win");
                    UIControllerRef.WinnerScoreOfPlayer2.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Lose");
                    UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("You_Win");
                    UIControllerRef.OpenWinnerPanelMethod();
                }
            }
            else if (Score2 > Score1)
            {
                Debug.Log("Win P2" + Score2);
                if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.MultiPlayer)
                {
                    UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Lose");
                    UIControllerRef.WinnerScoreOfPlayer2.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Win");
                    UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("Player_2_Win");
                    UIControllerRef.OpenWinnerPanelMethod();
                }
                else if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot)
                {
                    UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Lose");
                    UIControllerRef.WinnerScoreOfPlayer2.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Win");
                    UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("You_Lose");
                    UIControllerRef.OpenWinnerPanelMethod();
                }
            }
            else
            {
                // Equal totals mark both sides Tie in every mode.
                Debug.Log("Tie");
                UIControllerRef.WinnerScoreOfPlayer1.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tie");
                UIControllerRef.WinnerScoreOfPlayer2.transform.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tie");
                UIControllerRef.WinnerEmoji.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tie_Emoji");
                UIControllerRef.OpenWinnerPanelMethod();
            }
            // Hiding both buttons stops any further roll or placement once the panel is open.
            YahtzeeGameManager.instance.RollButtonObject.SetActive(false);
            YahtzeeGameManager.instance.PlayORPlaceButtonObject.SetActive(false);
        }
        else
        {
            if (YahtzeeGameManager.instance.CurrenGameMode == GameMode.VsBot && YahtzeeGameManager.instance.CurrentPlayerID == 1)
            {
                YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = false;
            }
            else
            {
                YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = false;
            }
        }

        // The place button is switched off on every call, whether the game has ended or not.
        YahtzeeGameManager.instance.PlayORPlaceButtonObject.GetComponent<Button>().interactable = false;

        // With the count back at 0 the label reads 3 again.
        rollButtonCount = 0;
        rollingDiceCuntText.text = (3 - rollButtonCount).ToString();

        StartCoroutine(ReSetTheDicePosition());
    }
    public IEnumerator ReSetTheDicePosition()
    {
        // Waits 0.7 s, then centres, unscales and unholds every die and hides it; the button is
        // disabled so a hidden die can't be tapped, and RollDice shows the dice again on the next
        // roll.
        yield return new WaitForSeconds(700f / 1000f);
        
        for (int i = 0; i < dices.Count; i++)
        {
            dices[i].transform.localScale = new Vector3(1f, 1f, 1f);
            dices[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            dices[i].GetComponent<Outline>().enabled = false;
            dices[i].GetComponent<Button>().enabled = false;
            dices[i].GetComponent<Image>().enabled = false;
        }
    }
}
