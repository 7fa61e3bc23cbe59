/*
 * When the current player ID is 1, waits two seconds and then rolls the dice via DiceController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerController : MonoBehaviour {

    public GameObject DiceControllerObject;

    /// <summary>
    /// Must be started as a coroutine; the ID is read once, before the wait.
    /// </summary>
    public IEnumerator OpenComputerMode () {
        if (YahtzeeGameManager.instance.CurrentPlayerID == 1) {
            yield return new WaitForSeconds (2);
            DiceControllerObject.GetComponent<DiceController> ().RollDice ();
        }
    }
}
