/*
 * Checks the scoring and the computer's play by handing fixed faces to the game manager instead of
 * rolling. ProcessOfDiceValue fills the hints, and ProcessOfDiceValueForComputer, run as a
 * coroutine, makes the computer decide. GetChoiceOfDice returns the face the computer would hold.
 * Some tests preset FinalRecordStoreList entries as (1, score) pairs, Key 1 meaning placed, to
 * build a sheet state without playing it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The scoring and the computer's choices, with fixed dice handed to the game manager.</summary>
public class RuleTests : Game
{
    static List<int> Faces(string faces) => faces.Split(',').Select(int.Parse).ToList();

    /// <summary>
    /// Hints run over boxes 0 to 12: Ones to Sixes, three of a kind, four of a kind, full house,
    /// small straight, large straight, Yahtzee, then chance. For example, 4,6,4,4,4 gives Fours 16,
    /// Sixes 6 and 22 in both kind boxes.
    /// </summary>
    [Theory]
    [InlineData("1,2,3,4,4", "1,2,3,8,0,0,0,0,0,30,0,0,14")]
    [InlineData("2,3,4,5,5", "0,2,3,4,10,0,0,0,0,30,0,0,19")]
    [InlineData("3,4,5,6,6", "0,0,3,4,5,12,0,0,0,30,0,0,24")]
    [InlineData("1,2,3,4,5", "1,2,3,4,5,0,0,0,0,30,40,0,15")]
    [InlineData("6,2,5,3,4", "0,2,3,4,5,6,0,0,0,30,40,0,20")]
    [InlineData("4,4,4,2,6", "0,2,0,12,0,6,20,0,0,0,0,0,20")]
    [InlineData("4,6,4,4,4", "0,0,0,16,0,6,22,22,0,0,0,0,22")]
    [InlineData("3,5,3,5,3", "0,0,9,0,10,0,19,0,25,0,0,0,19")]
    [InlineData("6,6,6,6,6", "0,0,0,0,0,30,30,30,0,0,0,50,30")]
    public void EveryBoxHintsWhatTheDiceScoreThere(string faces, string hints)
    {
        Type("Solo");
        GM.ProcessOfDiceValue(Faces(faces));
        Assert.Equal(hints, string.Join(",", Sheet(0).AllTextListofButton.Select(text => text.text)));
    }

    [Theory]
    [InlineData(18, "98/63", "98", true)]
    [InlineData(12, "57/63", "57", false)]
    public void TheUpperBoxesEarn35WhenTheyReach63(int sixes, string upper, string total, bool bonus)
    {
        Type("Solo");
        // Boxes 0 to 4 are preset with three of each face, which sums to 45. Sixes of 18 reach 63
        // and add the 35 bonus for 98; Sixes of 12 stop at 57 with no bonus.
        for (int box = 0; box < 5; box++)
        {
            Sheet(0).FinalRecordStoreList[box] = new KeyValuePair<int, int>(1, 3 * (box + 1));
        }
        Type("Roll");
        GM.ProcessOfDiceValue(Faces(sixes == 18 ? "6,6,6,1,2" : "6,6,1,2,3"));
        Type("P1 Sixes");
        Type("Play");
        Assert.Equal((upper, total), (Sheet(0).UpperSectionScoreText.text, Sheet(0).TotalOfBothSectionText.text));
        Assert.Equal(bonus, Find("P1 Bonus 35").activeSelf);
    }

    [Theory]
    [InlineData(50, "125", true)]
    [InlineData(0, "25", false)]
    public void AnExtraYahtzeeEarns50MoreOnlyAfterAScoredYahtzee(int yahtzee, string total, bool marker)
    {
        Type("Solo");
        // The Yahtzee box is preset as placed with 50 or 0. Five fives in Fives score 25, plus 50
        // more only after a scored Yahtzee, so 50 + 25 + 50 gives 125. The Fives box's second
        // child is the marker for that extra.
        Sheet(0).FinalRecordStoreList[11] = new KeyValuePair<int, int>(1, yahtzee);
        Type("Roll");
        GM.ProcessOfDiceValue(Faces("5,5,5,5,5"));
        Type("P1 Fives");
        Assert.Equal(marker, Find("P1 Fives").transform.GetChild(1).gameObject.activeSelf);
        Type("Play");
        Assert.Equal(total, Sheet(0).TotalOfBothSectionText.text);
    }

    /// <summary>
    /// On roll 1 the data expect Yahtzee, a straight or a full house to be placed. On roll 3 they
    /// expect a kind box, then an upper box (5,5 goes into Fives, index 4), else chance. Exactly
    /// one box must end with Key 1, and the turn must return to player 0.
    /// </summary>
    [Theory]
    [InlineData("3,3,3,3,3", 1, 11)]
    [InlineData("1,2,3,4,5", 1, 10)]
    [InlineData("1,2,3,4,6", 1, 9)]
    [InlineData("2,2,3,3,3", 1, 8)]
    [InlineData("4,4,4,4,2", 3, 7)]
    [InlineData("4,4,4,1,2", 3, 6)]
    [InlineData("5,5,1,2,4", 3, 4)]
    [InlineData("1,2,4,5,6", 3, 12)]
    public void TheComputerPlacesByItsOwnOrder(string faces, int roll, int box)
    {
        Type("VsBot");
        GM.CurrentPlayerID = 1;
        GM.StartCoroutine(GM.ProcessOfDiceValueForComputer(Faces(faces), roll));
        Program.RunUntilIdle();
        Assert.Equal(new[] { box }, Enumerable.Range(0, 13).Where(i => Sheet(1).FinalRecordStoreList[i].Key == 1));
        Assert.Equal(0, GM.CurrentPlayerID);
    }

    [Fact]
    public void BeforeItsThirdRollTheComputerHoldsRepeatedFacesAndRollsAgain()
    {
        Type("VsBot");
        GM.CurrentPlayerID = 1;
        // On roll 1 with four fours, the computer outlines those four dice and places nothing
        // within 1.5 s. By 4 s it has rolled again.
        GM.StartCoroutine(GM.ProcessOfDiceValueForComputer(Faces("4,4,4,4,2"), 1));
        Frames(1.5f);
        Assert.Equal(new[] { true, true, true, true, false }, GM.DiceControllerRef.dices.Select(die => die.GetComponent<UnityEngine.UI.Outline>().enabled));
        Assert.All(Sheet(1).FinalRecordStoreList, record => Assert.Equal(0, record.Key));
        Frames(2.5f);
        Assert.Equal(1, GM.DiceControllerRef.rollButtonCount);
    }

    [Fact]
    public void TheComputerKeepsTheMostRepeatedOpenFaceOrNone()
    {
        Type("VsBot");
        // With pairs of 2 and 5 the data expect 2, and with no repeated face they expect -1. Once
        // player 0's Twos box is placed, the pair of 2 is no longer open, so -1 comes back.
        GM.ProcessOfDiceValue(Faces("2,2,5,6,5"));
        Assert.Equal(2, GM.GetChoiceOfDice(Faces("2,2,5,6,5")));
        GM.ProcessOfDiceValue(Faces("1,2,3,5,6"));
        Assert.Equal(-1, GM.GetChoiceOfDice(Faces("1,2,3,5,6")));
        Sheet(0).FinalRecordStoreList[1] = new KeyValuePair<int, int>(1, 4);
        GM.ProcessOfDiceValue(Faces("2,2,5,6,1"));
        Assert.Equal(-1, GM.GetChoiceOfDice(Faces("2,2,5,6,1")));
    }
}
