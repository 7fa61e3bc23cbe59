// The start: does the host's part of the Unity player and no more. It builds the scene, runs
// Awake and Start and prints the screen; then each typed line is the name of a button on the
// screen, tapped, or "back", the device's back key. After each line the frames run until nothing
// is pending (at most 60 s of game time) and the screen is printed again.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Step(line.Trim());
            Console.WriteLine(Screen());
        }
    }

    public static void Load()
    {
        Scene.Build();
        Engine.Boot();
    }

    public static void Step(string line)
    {
        if (line == "back")
        {
            Engine.PressKey(KeyCode.Escape);
        }
        else
        {
            string refusal = Tap(line);
            if (refusal != null)
            {
                Console.WriteLine(refusal);
                return;
            }
        }
        RunUntilIdle();
    }

    /// <summary>
    /// Taps the button of that name on the screen, the last one drawn where several share it, and
    /// fires it if the engine would: enabled, interactable and active. Else says why not.
    /// </summary>
    public static string Tap(string name)
    {
        Button button = Engine.All().Where(o => o.activeInHierarchy && string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase))
            .Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null);
        if (button == null)
        {
            return $"There is no button \"{name}\" on the screen.";
        }
        if (!button.enabled || !button.interactable)
        {
            return $"A tap on \"{name}\" would not fire now.";
        }
        button.onClick.Invoke();
        return null;
    }

    public static void RunUntilIdle()
    {
        int frames = 0;
        do
        {
            Engine.Frame();
        }
        while (Engine.Pending && ++frames < 60 * 60);
    }

    /// <summary>
    /// Each object active in hierarchy that shows something, indented by depth: its name, its
    /// text, its image's sprite, whether it is outlined, and whether a tap on it would fire.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("--- screen ---\n");
        foreach (GameObject o in Engine.All().Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Outline outline = o.GetComponent<Outline>();
            Button button = o.GetComponent<Button>();
            string shown = (string.IsNullOrEmpty(text?.text) ? "" : $" \"{text.text}\"")
                + (image != null && image.enabled && image.sprite != null ? $" [{image.sprite.name}]" : "")
                + (outline != null && outline.enabled ? " outlined" : "")
                + (button == null ? "" : button.enabled && button.interactable ? " (tap)" : " (no tap)");
            if (shown != "" || image?.enabled == true)
            {
                int depth = 0;
                for (Transform t = o.transform.parent; t != null; t = t.parent)
                {
                    depth++;
                }
                screen.Append(' ', 2 * depth).Append(o.name).Append(shown).Append('\n');
            }
        }
        return screen.ToString();
    }
}
