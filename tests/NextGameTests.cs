/*
 * Checks that a game which is left or finished passes nothing on to the next one. Each test drives
 * the start with Type and then inspects the game manager, the dice controller and the sheets
 * directly.
 */
using System.Linq;
using Xunit;

/// <summary>What a game that is left or finished must not carry into the next one.</summary>
public class NextGameTests : Game
{
    [Fact]
    public void LeavingWhileTheComputerDecidesLeavesNoPickInTheNextGame()
    {
        Type("VsBot");
        GM.CurrentPlayerID = 1;
        // Sets a straight with every die outlined as held on the computer's turn. The 0.2 seconds
        // of frames before "back" and "Yes" let the leave land while the computer is still
        // deciding.
        int[] faces = { 2, 3, 4, 5, 6 };
        for (int i = 0; i < 5; i++)
        {
            Dice.CurrentDiceIndex[i] = faces[i];
            Dice.dices[i].GetComponent<UnityEngine.UI.Outline>().enabled = true;
        }
        Dice.FindAndSetDiceValue();
        Frames(0.2f);
        Type("back");
        Type("Yes");
        Assert.All(GM._players, player => Assert.All(player.FinalRecordStoreList, record => Assert.Equal(0, record.Key)));
        Assert.Equal((0, 0), (Dice.TurnCounter, GM.CurrentPlayerID));
        Assert.DoesNotContain(Sheet(0).SelectionGameObjects, box => box.GetComponent<UnityEngine.UI.Outline>().enabled);
    }

    [Fact]
    public void AMultiPlayerResultAfterAVsBotGameNamesPlayer2()
    {
        Type("VsBot");
        PlayToResult();
        Assert.Equal("Computer", Find("P2 Caption").GetComponent<UnityEngine.UI.Text>().text);
        Type("Home");
        Type("MultiPlayer");
        // Twenty-six typed turns means both players are typed in MultiPlayer, even though a
        // computer game came before.
        Assert.Equal(26, PlayToResult());
        Assert.Equal("Player 2", Find("P2 Caption").GetComponent<UnityEngine.UI.Text>().text);
    }
}
