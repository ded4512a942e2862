/*
 * Drives the desktop with Play's text commands (clicks on named objects, mouse moves in screen
 * pixels, and button down and up) and checks the text that "show" prints. That text lists the
 * windows front to back with their positions, the task line, and what is in the world or under the
 * pointer. Each test starts from the fresh scene that Play's constructor builds. The task line
 * ends in a newline, so Contains can match a whole list such as "tasks: Settings\n".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The desktop's jobs: icons, window controls, dragging, the taskbar's settings and mail, the store,
// the game view and Tower Analysis.
public class DesktopTests : Play
{
    [Fact]
    public void AnIconOpensItsWindowInFrontWithATaskNamedAfterIt()
    {
        // Settings was opened last and must head the output, while the task line keeps the order
        // of opening.
        Run("click ByteCoinBankIcon", "click DarkTowerMarketIcon", "click SettingsIcon");
        string screen = Run("show");
        Assert.StartsWith("window SettingsApplication", screen);
        Assert.Contains("window DarkTowerMarketApplication", screen);
        Assert.Contains("tasks: Byte Coin Bank | Dark Tower Market | Settings", screen);
    }

    [Fact]
    public void WindowsCloseMinimizeRestoreAndComeToFrontOnAClick()
    {
        // LevelText belongs to the bank window, so clicking it brings the bank in front of the
        // market, which was opened after it.
        Run("click ByteCoinBankIcon", "click DarkTowerMarketIcon", "click LevelText");
        Assert.StartsWith("window ByteCoinBankApplication", Run("show"));

        // Minimized: hidden, and a click where its Start button was reaches nothing.
        Run("click MinimizeButton", "mouse 300 100", "down", "up");
        string screen = Run("show");
        Assert.DoesNotContain("ByteCoinBankApplication", screen);
        Assert.Contains("tasks: Byte Coin Bank | Dark Tower Market", screen);
        Assert.False(Manager.IsGameInProgress());

        Run("click Byte Coin Bank");
        Assert.StartsWith("window ByteCoinBankApplication at (20.00, 50.00", Run("show"));

        // Closed after a drag: the task goes, and the window reopens at its first place.
        Run("mouse 200 368", "down", "mouse 250 340", "up", "click CloseButton");
        Assert.Contains("tasks: Dark Tower Market\n", Run("show"));
        Run("click ByteCoinBankIcon");
        Assert.StartsWith("window ByteCoinBankApplication at (20.00, 50.00", Run("show"));
    }

    [Fact]
    public void AWindowIsDraggedByItsBarButMailIsNot()
    {
        // Pressing at (200, 368) and releasing at (260, 330) is a move of (60, -38), which takes
        // the window from (20, 50) to (80, 12). The move to (400, 400) comes after the release and
        // must change nothing.
        Run("click ByteCoinBankIcon", "mouse 200 368", "down", "mouse 250 340", "mouse 260 330", "up", "mouse 400 400");
        Assert.StartsWith("window ByteCoinBankApplication at (80.00, 12.00", Run("show"));

        // The mail window is pressed and moved by (100, -135) but must stay at (700, 250).
        Run("click CloseButton", "click MailButton", "mouse 800 635", "down", "mouse 900 500", "up");
        Assert.StartsWith("window MailApplication at (700.00, 250.00", Run("show"));
    }

    [Fact]
    public void SettingsOpenFromTheTaskbarWithTheQualityLevels()
    {
        string screen = Run("click SettingsButton", "show");
        Assert.Contains("GraphicsQualityDropdown: Very Low, Low, Medium, High, Very High, Ultra", screen);
        Assert.Contains("tasks: Settings\n", screen);
    }

    [Fact]
    public void MailOpensFromTheTaskbarWithoutATask()
    {
        string screen = Run("click MailButton", "show");
        Assert.StartsWith("window MailApplication", screen);
        Assert.Contains("MailText: Welcome", screen);
        // An empty list still ends in a newline, so this shows that mail added no task.
        Assert.Contains("tasks: \n", screen);
    }

    [Fact]
    public void TheTaskBarAddsEachTaskOnceAndRemovesItOnClose()
    {
        // Three openings, through the button and the icon, must still give one task.
        Run("click SettingsButton", "click SettingsIcon", "click SettingsButton");
        Assert.Contains("tasks: Settings\n", Run("show"));
        Run("click CloseButton", "click SettingsIcon");
        Assert.Contains("tasks: Settings\n", Run("show"));
        Run("click CloseButton");
        Assert.Contains("tasks: \n", Run("show"));
    }

    [Fact]
    public void TheStoreShowsCostsAndBuysATowerDraggedOntoTheGameView()
    {
        StartRound();
        Run("click StoreTowerButton2");
        string screen = Run("show");
        Assert.Contains("[StoreTowerButton0] 200", screen);
        Assert.Contains("[StoreTowerButton3] 1,500", screen);
        Assert.Contains("TowerImage: picture Overclock Node", screen);
        Assert.Contains("TempText: Tower Name: Crypto Miner", screen);

        RectTransform content = Object.FindObjectOfType<CustomScrollRect>().content;
        int cash = Manager.playerCash;
        // Store button 0 sits at (1412, 185). Game point (0, 1.5) is pixel (960, 844.125), since
        // 746.25 + 1.5 / 5 × 326.25 = 844.125.
        Run("mouse 1412 185", "down", MouseAt(0, 1.5f));
        Assert.Contains("pointer picture: Antivirus Turret at (960.00, 844", Run("show"));
        Run("up");
        screen = Run("show");
        Assert.Contains("world: Antivirus Turret at (0.00, 1.50", screen);
        Assert.DoesNotContain("pointer picture", screen);
        // The turret costs 200. The 452-pixel sideways drag out of the store must leave the store
        // content's x at 0.
        Assert.Equal(cash - 200, Manager.playerCash);
        Assert.Equal(0, content.anchoredPosition.x);
    }

    [Fact]
    public void TheGameViewMapsThePointerAndAClickSelectsTheTowerUnderIt()
    {
        StartRound();
        Assert.True(Place(0, 0, 1.5f));
        // MouseAt(2, -1) sends pixel (1090.5, 681), from 960 + 2 / 8.889 × 580 and 746.25 - 65.25.
        // The manager must map it back to (2, -1) to three decimals.
        Run(MouseAt(2, -1));
        Assert.Equal(2, Manager.GetLocalMousePosition().x, 3);
        Assert.Equal(-1, Manager.GetLocalMousePosition().y, 3);

        // A click about 0.28 from the tower at (0, 1.5) selects it and shows its range. A later
        // click at (-5, -3), away from it, clears both.
        Run(MouseAt(0.2f, 1.3f), "down", "up");
        Assert.Equal("AttackTower", Manager.GetSelectedTower().name);
        Assert.Contains("world: RangeIndicator", Run("show"));

        Run(MouseAt(-5, -3), "down", "up");
        Assert.Null(Manager.GetSelectedTower());
        Assert.DoesNotContain("world: RangeIndicator", Run("show"));
    }

    [Fact]
    public void TowerAnalysisShowsTheSelectedTowerAndSellsItForThreeQuarters()
    {
        StartRound();
        Place(0, 0, 1.5f);
        Run("click TowerAnalysisIcon", "wait 0.1");
        Assert.DoesNotContain("TowerName", Run("show"));

        Run(MouseAt(0, 1.5f), "down", "up");
        string screen = Run("show");
        Assert.Contains("TowerName: Antivirus Turret", screen);
        Assert.Contains("VirusEliminatedText: Viruses Eliminated: 0", screen);
        Assert.Contains("MoneyEarnedText: Money Earned: 0", screen);
        Assert.Equal("Antivirus Turret", Object.FindObjectOfType<AnalysisWindow>().GetComponentInChildren<Image>().sprite.name);

        int cash = Manager.playerCash;
        screen = Run("click SellButton", "show");
        // Selling gives back 150 of the turret's 200, three quarters, and removes the turret from
        // the world and from the window.
        Assert.Equal(cash + 150, Manager.playerCash);
        Assert.DoesNotContain("world: Antivirus Turret", screen);
        Assert.DoesNotContain("TowerName", screen);
    }
}
