using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene afresh and plays it with the example's commands; the debug output is kept.
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        Time.timeScale = 1;
        Mouse.current.leftButton.Release();
        Program.Start();
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));

    protected static TowerDefenseManager Manager => UnityEngine.Object.FindObjectOfType<TowerDefenseManager>();

    // The screen pixel over the game view at game position x, y: the view's window is 1160 x 652.5 at
    // (380, 420), and the camera shows 8.89 by 5 either side of the centre.
    protected static string MouseAt(float x, float y) => FormattableString.Invariant($"mouse {960 + x / (5 * 16 / 9f) * 580} {746.25f + y / 5 * 326.25f}");

    protected static void StartRound(string difficulty = "EasyButton")
    {
        Run("click ByteCoinBankIcon", "click " + difficulty, "click StartButton", "click SoftwareSiegeIcon", "click DarkTowerMarketIcon");
    }

    // Drags store button i onto the game view; true if a tower was bought.
    protected static bool Place(int storeButton, float x, float y)
    {
        int cash = Manager.playerCash;
        Run(FormattableString.Invariant($"mouse {1412 + storeButton * 135} 185"), "down", MouseAt(x, y), "up");
        return Manager.playerCash < cash;
    }

    protected static string Wait(float seconds) => Run(FormattableString.Invariant($"wait {seconds}"));
}
