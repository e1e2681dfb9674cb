// The start: loads the scene and plays it from typed commands, one a line, until the input ends.
// After each command it prints one line of what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    static readonly string[] buttons = { "play", "setting", "volon", "voloff", "graphi", "moreapps", "fb", "rateus" };

    public static void Main()
    {
        GameScene.Load();
        PlayerLoop.Frame();
        Console.WriteLine(Shown());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var before = GameScene.player;
            if (words[0] is "s" or "a" or "f" or "z")
                PlayerLoop.Press(Enum.Parse<KeyCode>(words[0].ToUpperInvariant()));
            else if (words[0] == "touch")
                PlayerLoop.Touch();
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                PlayerLoop.Run(seconds);
            else if (buttons.Contains(words[0]) || words[0] == "restart")
            {
                // As the scene's buttons would, then the frame that shows it.
                if (words[0] == "restart") GameScene.manager.restart();
                else typeof(playerScript).GetMethod(words[0]).Invoke(GameScene.player, null);
                PlayerLoop.Frame();
            }
            else
            {
                Console.WriteLine("commands: s, a, f, z, touch, wait N, restart, " + string.Join(", ", buttons));
                continue;
            }
            // A scene loaded at the end of the frame shows after its first frame.
            if (GameScene.player != before) PlayerLoop.Frame();
            Console.WriteLine(Shown());
        }
    }

    static string Shown()
    {
        var player = GameScene.player;
        var color = Camera.main.backgroundColor;
        var line = "score " + player.scores.text + " | best " + player.highscore.text;
        if (player.Gameover.activeSelf) line += " | game over, scored " + player.scores2.text;
        line += FormattableString.Invariant($" | background {color.r:0.00} {color.g:0.00} {color.b:0.00} | ");
        return line + string.Join(" ", PlayerLoop.objects.Where(o => o.activeSelf).Select(o =>
            o.GetComponent<shipmovement>() != null ? FormattableString.Invariant($"{o.tag}@{o.transform.position.y:0.00}") : o.name));
    }
}
