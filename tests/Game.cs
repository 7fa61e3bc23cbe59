using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scene as the start does and types lines into the start's own Step, reading back
/// what it prints; each test class gets a fresh launch.
/// </summary>
public abstract class Game
{
    readonly StringWriter output = new StringWriter();
    readonly int[] total = new int[2], upper = new int[2];
    readonly bool[] yahtzee = new bool[2];

    protected static YahtzeeGameManager GM => YahtzeeGameManager.instance;
    protected static UIController UI => UIController.instance;
    protected static DiceController Dice => GM.DiceControllerRef;
    protected static PlayerController Sheet(int id) => GM._players[id];

    protected Game()
    {
        Console.SetOut(output);
        Program.Load();
    }

    /// <summary>Types one line; returns all that the start printed for it, the screen last.</summary>
    protected string Type(string line)
    {
        output.GetStringBuilder().Clear();
        Program.Step(line);
        return output + Program.Screen();
    }

    /// <summary>What the start printed since the last typed line.</summary>
    protected string Printed => output.ToString();

    protected static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            Engine.Frame();
        }
    }

    protected static GameObject Find(string name) => Engine.All().Last(o => o.name == name);

    protected static string SpriteOf(Component component) => component.GetComponent<UnityEngine.UI.Image>().sprite?.name;

    /// <summary>What the faces score in box 0 to 12, worked out apart from the game's code.</summary>
    protected static int Score(int[] dice, int box)
    {
        int[] counts = Enumerable.Range(1, 6).Select(face => dice.Count(d => d == face)).ToArray();
        bool Has(int from, int length) => Enumerable.Range(from, length).All(face => counts[face - 1] > 0);
        return box switch
        {
            < 6 => counts[box] * (box + 1),
            6 => counts.Max() >= 3 ? dice.Sum() : 0,
            7 => counts.Max() >= 4 ? dice.Sum() : 0,
            8 => counts.Contains(3) && counts.Contains(2) ? 25 : 0,
            9 => Has(1, 4) || Has(2, 4) || Has(3, 4) ? 30 : 0,
            10 => Has(1, 5) || Has(2, 5) ? 40 : 0,
            11 => counts.Max() == 5 ? 50 : 0,
            _ => dice.Sum(),
        };
    }

    /// <summary>Every open box of the player shows what the dice on the table score there.</summary>
    protected static void AssertHints(int id)
    {
        int[] faces = Dice.CurrentDiceIndex.ToArray();
        for (int box = 0; box < 13; box++)
        {
            if (Sheet(id).FinalRecordStoreList[box].Key == 0)
            {
                Assert.Equal(Score(faces, box).ToString(), Sheet(id).AllTextListofButton[box].text);
            }
        }
    }

    /// <summary>
    /// One turn of the player whose turn it is: a roll, then the open box that scores most, then
    /// Play; the grand total must then be the placed scores with 35 at 63 above and 50 a Yahtzee more.
    /// Returns what the start printed for Play.
    /// </summary>
    protected string PlayTurn()
    {
        int id = GM.CurrentPlayerID;
        Type("Roll");
        AssertHints(id);
        int[] faces = Dice.CurrentDiceIndex.ToArray();
        int box = Enumerable.Range(0, 13).Where(i => Sheet(id).FinalRecordStoreList[i].Key == 0).OrderByDescending(i => Score(faces, i)).First();
        int score = Score(faces, box);
        total[id] += score + (yahtzee[id] && Score(faces, 11) == 50 ? 50 : 0);
        if (box < 6 && upper[id] < 63 && (upper[id] += score) >= 63)
        {
            total[id] += 35;
        }
        yahtzee[id] |= box == 11 && score == 50;
        Assert.DoesNotContain("would not fire", Type(Sheet(id).SelectionGameObjects[box].name));
        string shown = Type("Play");
        Assert.Equal(total[id].ToString(), Sheet(id).TotalOfBothSectionText.text);
        return shown;
    }

    /// <summary>Plays a new game until the result panel shows; returns how many turns were typed.</summary>
    protected int PlayToResult()
    {
        System.Array.Clear(total);
        System.Array.Clear(upper);
        System.Array.Clear(yahtzee);
        int turns = 0;
        while (!UI.WinnerPanel.activeSelf && turns < 30)
        {
            PlayTurn();
            turns++;
        }
        return turns;
    }

    protected int Total(int id) => total[id];
}
