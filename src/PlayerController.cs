/*
 * Holds one player's scorecard: score and hint texts, placed results, selection objects and bonus
 * fields, which other classes fill in and read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public List<Text> UpperPanelsStoringText = new List<Text>();//it store the text which has been assign after put
    public List<Text> AllTextListofButton = new List<Text>();//15 player score

    public Text threeByThreeHint, foreByForeHint, FullHouse3x2Hint, SmallStraightSequenceHint;
    public Text LargeStraightSequenceHint, Yahtzee5x5Hint, ChanceFullTotalHint, UpperSectionScoreText;
    /// <summary>
    /// Must hold a whole number at game end, because DiceController parses it with int.Parse to
    /// pick the winner.
    /// </summary>
    public Text TotalOfBothSectionText;

    public List<KeyValuePair<int, int>> FinalRecordStoreList = new List<KeyValuePair<int, int>>();

    public int DoubleYahtzeeValue;
    public int UpperSectionBonusPoint;
    public List<GameObject> SelectionGameObjects = new List<GameObject>();

    public int currentSelectedIndexOfSelectionGameObject;

    public Image turnIndicator;
    public int BonusPoints;
    public bool isbonusapplied;
    
}
