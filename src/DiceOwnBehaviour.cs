/*
 * One die: a tap toggles its Outline, which DiceController treats as the hold flag, adds or
 * removes its value in the controller's selectedDiceList and sets whether the roll button can be
 * used. Awake caches the outline and disables the button so the die can't be tapped before a roll,
 * and Start clears the outline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceOwnBehaviour : MonoBehaviour
{
    /// <summary>
    /// DiceController reads and clears this same component through GetComponent&lt;Outline&gt;, so
    /// both see one hold state.
    /// </summary>
    public Outline myOutLine;//dontchnage dice out line GameObject just enable and disable
    /// <summary>
    /// Written by DiceController.FindAndSetDiceValue and kept from the last roll while the die is
    /// held.
    /// </summary>
    public int MyDiceValue;
    public GameObject diceControllerObject;
    public SoundController SoundControllerRef;

    private void Awake()
    {
        myOutLine = GetComponent<Outline>();

        GetComponent<Button>().enabled = false;
    }

    private void Start()
    {
        myOutLine.enabled = false;
    }
    public void SelectedDice()
    {
        SoundControllerRef.SetSoundClips(SoundControllerRef.AudiosOfGame[1]);
        if (myOutLine.enabled)
        {
            #region oldcode
            myOutLine.enabled = false;
            
            Debug.Log("DESELECTD");
            //when its false
            if (myOutLine.enabled == false)
            {
                // List.Remove drops the first entry equal to MyDiceValue, so the list tracks
                // values, not particular dice.
                diceControllerObject.GetComponent<DiceController>().selectedDiceList.Remove(MyDiceValue);
            }
            // After at least one roll, releasing a die makes the roll button usable again unless
            // all three rolls are used.
            if (diceControllerObject.GetComponent<DiceController>().selectedDiceList.Count<=5 && diceControllerObject.GetComponent<DiceController>().rollButtonCount != 0)
            {
                if (diceControllerObject.GetComponent<DiceController>().rollButtonCount == 3)
                {
                    YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = false;
                }
                else
                {
                    YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = true;
                }
            }
            #endregion
        }
        else
        {
            myOutLine.enabled = true;

            #region oldcode
            Debug.Log("SELECTD");
            
            //when its true
            if (myOutLine.enabled == true)
            {
                diceControllerObject.GetComponent<DiceController>().selectedDiceList.Add(MyDiceValue);
            }
            // Before the first roll, holding five or more dice makes the roll button unusable.
            if (diceControllerObject.GetComponent<DiceController>().selectedDiceList.Count >= 5 && diceControllerObject.GetComponent<DiceController>().rollButtonCount == 0)
            {
                YahtzeeGameManager.instance.RollButtonObject.GetComponent<Button>().interactable = false;
            }
            #endregion
        }
    }
}
