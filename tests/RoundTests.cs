/*
 * Plays whole rounds through Play's commands and checks money, health, time scale, the logged
 * messages and what the screen shows. StartRound opens the bank, picks a difficulty, starts the
 * round, and opens the game and the store. Place drags a store button onto a game point, so most
 * tests build the same board before acting. Debug keys give short cuts: numpadMultiply sets cash
 * to 10,000, numpadDivide sets health to 10,000, "p" starts a wave and digit7 sells the selected
 * tower. Expected sums are built from a few figures, such as a worm being worth 2 and the first
 * store tower costing 200.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The round's jobs through the bank, the store and the game view, and the rules they rest on.
public class RoundTests : Play
{
    static Enemy[] Enemies(string name) => Object.FindObjectsOfType<Enemy>().Where(e => e.enemyData.currentStats.enemyName == name).ToArray();

    static T Tower<T>() where T : Tower => Object.FindObjectOfType<T>();

    [Fact]
    public void TheBankPicksLevelAndDifficultyFollowsTheRoundAndReturnsToLevelSelectWhenItIsLost()
    {
        // TraverseLeft must show level 1. Two TraverseRight steps from there pick a track that
        // starts at y = -4, and Hard gives 650 cash and 100 health.
        Run("click ByteCoinBankIcon", "click TraverseLeft");
        Assert.Contains("LevelText: Select Algorithm: 1", Run("show"));
        Run("click TraverseRight", "click TraverseRight", "click HardButton", "click StartButton");
        string screen = Run("show");
        Assert.Contains("PlayerCashText: ByteCoins: 650", screen);
        Assert.Contains("PlayerHealthText: Mining Efficiency: 100", screen);
        Assert.Equal(-4, Manager.GetEnemyTrackStartPoint().y);

        Run("click SpeedFast");
        Assert.Equal(2, Time.timeScale);
        Run("click DefaultSpeed", "click SpeedFast", "click StartNextWaveButton");
        Assert.True(Manager.IsWaveInProgress());
        // After 18 seconds the wave has hurt the player without ending the round. The health line
        // must show the exact figure followed by a newline.
        Wait(18);
        Assert.InRange(Manager.playerHealth, 1, 99);
        Assert.Contains("PlayerHealthText: Mining Efficiency: " + Manager.playerHealth + "\n", Run("show"));

        // Twelve more seconds bring health to 0. The loss is logged, and the bank goes back to
        // level selection with no cash line and nothing left in the world.
        Wait(12);
        screen = Run("show");
        Assert.Equal(0, Manager.playerHealth);
        Assert.False(Manager.IsGameInProgress());
        Assert.Contains("PLAYER LOSES", log.ToString());
        Assert.Contains("LevelText: Select Algorithm: 1", screen);
        Assert.DoesNotContain("PlayerCashText", screen);
        Assert.DoesNotContain("world: ", screen);
    }

    [Fact]
    public void EachDifficultySetsCashHealthAndTheFirstWave()
    {
        // Each case restarts the scene with Program.Start, and "p" then starts the first wave,
        // whose number is logged; Hard begins at wave 2.
        foreach ((string button, int cash, int health, int wave) in new[] { ("EasyButton", 850, 200, 0), ("MediumButton", 750, 150, 0), ("HardButton", 650, 100, 2) })
        {
            Program.Start();
            StartRound(button);
            Run("key p");
            Assert.Equal((cash, health), (Manager.playerCash, Manager.playerHealth));
            Assert.Contains("BEGIN WAVE " + wave, log.ToString());
        }
    }

    [Fact]
    public void WavesSpawnOverTimeWalkTheTrackPayOutAndTheLastOneWinsTheRound()
    {
        StartRound();
        Run("click StartNextWaveButton");
        // After 2.5 s three worms are out. The one furthest along must lie on the track, within
        // 0.01, and more than 3 from its start.
        Wait(2.5f);
        Enemy[] worms = Enemies("Worm");
        Assert.Equal(3, worms.Length);
        Vector3 first = worms.OrderByDescending(w => w.enemyPathFollower.distanceTravelled).First().transform.position;
        Assert.True(Vector3.Distance(first, Manager.GetEnemyTrack().enemyPath.path.GetClosestPointOnPath(first)) < 0.01f);
        Assert.True(Vector3.Distance(first, Manager.GetEnemyTrackStartPoint()) > 3);

        // Each worm that reaches the end costs its health; the wave pays 100.
        Run("key equals", "key equals", "key equals");
        // Eight worms at 2 each: 850 + 100 gives 950 cash, and 200 - 8 × 2 gives 184 health.
        Wait(8);
        Assert.False(Manager.IsWaveInProgress());
        Assert.Equal((950, 184), (Manager.playerCash, Manager.playerHealth));

        // A trojan that reaches the end costs its own health and its children's: 5 x (8 + 2 + 2) + 6 x 2.
        Run("click StartNextWaveButton");
        Wait(12);
        Assert.Equal((1052, 112), (Manager.playerCash, Manager.playerHealth));

        // numpadDivide lifts health to 10,000 before the last wave, after which the round must end
        // in a logged win with 1156 cash.
        Run("key numpadDivide", "click StartNextWaveButton");
        Wait(14);
        Assert.Equal(1156, Manager.playerCash);
        Assert.False(Manager.IsGameInProgress());
        Assert.Contains("PLAYER WINS", log.ToString());
        Assert.Contains("LevelText", Run("show"));
    }

    [Fact]
    public void ADefeatedEnemyPaysItsFullHealthAndSpawnsItsChildrenBehindIt()
    {
        StartRound("HardButton");
        Run("key p");
        Wait(7.5f);
        Enemy trojan = Enemies("Trojan").Single();
        float distance = trojan.enemyPathFollower.distanceTravelled;
        int cash = Manager.playerCash;
        // A 5-point hit pays nothing. The next 3 points finish the trojan's 8 health and pay all
        // 8, not just the 3 of the last hit.
        trojan.AdjustEnemyHealth(-5, null);
        Assert.Equal(cash, Manager.playerCash);
        trojan.AdjustEnemyHealth(-3, null);
        Assert.Equal(cash + 8, Manager.playerCash);
        Assert.False(trojan.gameObject.activeSelf);
        // The two worms it leaves start 0.25 and 1.25 behind the trojan's distance.
        float[] children = Enemies("Worm").Select(w => w.enemyPathFollower.distanceTravelled).OrderBy(d => d).ToArray();
        Assert.Equal(new[] { distance - 1.25f, distance - 0.25f }, children);
    }

    [Fact]
    public void AttackTowersKillCashTowersEarnAndBothActOnlyDuringWaves()
    {
        StartRound();
        // Store button 2 costs 300 here, since 850 - 200 - 300 = 350. Three idle seconds before
        // any wave must leave the cash at 350.
        Assert.True(Place(0, -5, 1.5f));
        Assert.True(Place(2, -6, -3));
        Wait(3);
        Assert.Equal(350, Manager.playerCash);

        Run("key p", "key equals", "key equals", "key equals");
        Wait(8);
        Assert.False(Manager.IsWaveInProgress());
        // Every kill pays 2, every worm that gets through costs 2 health, and the cash tower pays
        // in steps of 25.
        int kills = Tower<AttackTower>().enemiesDefeated, earned = Tower<CashGenerationTower>().moneyEarned;
        Assert.InRange(kills, 1, 8);
        Assert.True(earned > 0 && earned % 25 == 0);
        Assert.Equal(350 + 2 * kills + earned + 100, Manager.playerCash);
        Assert.Equal(200 - 2 * (8 - kills), Manager.playerHealth);
        // Three more seconds after the wave must add nothing to the cash tower's earnings.
        Wait(3);
        Assert.Equal(earned, Tower<CashGenerationTower>().moneyEarned);
    }

    [Fact]
    public void AFlashTowerHitsEveryEnemyInRangeAtOnceWhateverItsAttributes()
    {
        StartRound("HardButton");
        Run("key numpadMultiply");
        Assert.True(Place(1, 2, -2));
        Run("key p", "key equals", "key equals", "key equals");

        // Every frame, the rootkits that lose health are all those in range, never fewer.
        int mostHitAtOnce = 0;
        // Runs 600 steps of 0.01 s. Range is measured from the tower at (2, -2) with 1.8 + 0.25 =
        // 2.05, and each rootkit's health is compared before and after each step.
        for (int frame = 0; frame < 600; frame++)
        {
            Enemy[] rootkits = Enemies("Rootkit");
            int[] before = rootkits.Select(r => r.enemyData.currentStats.health).ToArray();
            bool[] inRange = rootkits.Select(r => Vector2.Distance(r.transform.position, new Vector2(2, -2)) <= 1.8f + 0.25f).ToArray();
            Run("wait 0.01");
            bool[] hit = rootkits.Select((r, i) => r.enemyData.currentStats.health < before[i]).ToArray();
            if (hit.Contains(true))
            {
                Assert.Equal(inRange, hit);
                mostHitAtOnce = System.Math.Max(mostHitAtOnce, hit.Count(h => h));
            }
        }
        // At least one step must have hit two or more rootkits, and no projectile may exist.
        Assert.True(mostHitAtOnce >= 2);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
    }

    [Fact]
    public void ProjectilesMustCarryEveryAttributeOfTheEnemyAndASupportTowerAddsItsOwn()
    {
        StartRound("HardButton");
        Run("key numpadMultiply");
        Assert.True(Place(0, -5, 1.5f));
        Run("key p");
        // Seven seconds into wave 2, the turret at (-5, 1.5) has projectiles out, yet every
        // rootkit still has its full 20 health.
        Wait(7);
        Assert.NotEmpty(Object.FindObjectsOfType<Projectile>());
        Assert.All(Enemies("Rootkit"), r => Assert.Equal(20, r.enemyData.currentStats.health));

        // Store button 3, the 1,500 tower, is placed about 1.64 from the turret. Within 5 s some
        // rootkit must then lose health.
        Assert.True(Place(3, -6, 0.2f));
        Wait(5);
        Assert.Contains(Enemies("Rootkit"), r => r.enemyData.currentStats.health < 20);
    }

    [Fact]
    public void ASupportTowerAltersTheTowersInItsRangeUntilItIsSold()
    {
        StartRound();
        Run("key numpadMultiply");
        Place(0, 0, 1.5f);
        Place(3, 0, 3);
        Place(2, 1.5f, 3.5f);
        Place(2, -6, -3);
        // The support at (0, 3) is 1.5 from the turret and about 1.58 from the cash tower at (1.5,
        // 3.5), but far from the one at (-6, -3). The turret reads a 0.25 delay and range 3, and
        // the cash amounts read 35 and 25.
        TowerStats attack = Tower<AttackTower>().GetTowerData().GetCurrentTowerStats();
        Assert.Equal((0.25f, 3f), (attack.actionDelay, attack.towerRange));
        CashGenerationTower[] cash = Object.FindObjectsOfType<CashGenerationTower>();
        Assert.Equal(new[] { 35, 25 }, cash.Select(c => ((CashGenerationTowerStats)c.GetTowerData().GetCurrentTowerStats()).cashAmount));

        // Clicking the support and selling it with digit7 returns the turret to 0.5 and 2.5 and
        // the near cash tower to 25.
        Run(MouseAt(0, 3), "down", "up", "key digit7");
        attack = Tower<AttackTower>().GetTowerData().GetCurrentTowerStats();
        Assert.Equal((0.5f, 2.5f), (attack.actionDelay, attack.towerRange));
        Assert.Equal(25, ((CashGenerationTowerStats)cash[0].GetTowerData().GetCurrentTowerStats()).cashAmount);
    }

    [Fact]
    public void TowersAreNotPlacedOnTheTrackOutOfViewOnAnotherTowerInTheWrongZoneOrWithoutCash()
    {
        // The manager sits at (100, 50), yet the same view points as in the other tests must be
        // judged the same way.
        Manager.transform.position = new Vector3(100, 50);
        StartRound();
        Assert.False(Place(0, -2, -1));
        Assert.False(Place(0, 8.7f, 4));
        Assert.False(Place(0, -8.7f, -3));
        Assert.False(Place(0, -4, -4.8f));
        Assert.False(Place(0, 6, 3.5f));
        Assert.True(Place(0, 0, 1.5f));
        // This point is 0.3 from the placed turret.
        Assert.False(Place(0, 0.3f, 1.5f));
        // Store button 3 costs 1,500, but only 850 - 200 = 650 is left.
        Assert.False(Place(3, -6, -3));
        Assert.Equal(650, Manager.playerCash);
        Assert.Single(Object.FindObjectsOfType<Tower>());

        // PlaceTower fails for want of cash. Once numpadMultiply sets 10,000, digit8 takes 1,500,
        // the price of store button 3.
        Run("key leftCtrl numpad4");
        Assert.False(Manager.PlaceTower());
        Run("key numpadMultiply", "key digit8");
        Assert.Equal(10000 - 1500, Manager.playerCash);
    }

    [Fact]
    public void ARoundEndsWithAllItsObjectsAndTheBankShowsTheRunningRoundWhenReopened()
    {
        StartRound();
        Run("key numpadMultiply");
        Place(3, 0, 3);
        // 10,000 - 1,500 = 8,500, matched by its leading digits. While a round is running, the
        // reopened bank shows cash and no StartButton.
        Run("click StartNextWaveButton", "wait 2", "click CloseButton", "click ByteCoinBankIcon");
        string screen = Run("show");
        Assert.Contains("PlayerCashText: ByteCoins: 8,50", screen);
        Assert.DoesNotContain("StartButton", screen);
        Assert.Single(Object.FindObjectsOfType<Camera>());

        // After a stop and a new start the board is empty, and a new turret has the plain 0.5
        // delay with no support's effect.
        Manager.StopTowerDefense();
        Run("click StartButton");
        Assert.Empty(Object.FindObjectsOfType<Tower>());
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.True(Place(0, 0, 1.5f));
        Assert.Equal(0.5f, Tower<AttackTower>().GetTowerData().GetCurrentTowerStats().actionDelay);
    }

    [Fact]
    public void TheDebugKeysSetSpeedCashAndHealthAndPlaceSelectAndSellTowers()
    {
        StartRound();
        // Four presses of equals and one of minus leave the time scale at 3.
        Run("key equals", "key equals", "key equals", "key equals", "key minus");
        Assert.Equal(3, Time.timeScale);
        Run("key numpadMultiply", "key numpadDivide");
        Assert.Equal((10000, 10000), (Manager.playerCash, Manager.playerHealth));

        Run("key leftAlt numpad5", MouseAt(6, 3.5f), "key o", MouseAt(0, 1.5f), "key leftCtrl numpad1", "key digit8", "key digit9", "key digit5", "key digit6");
        Assert.Contains("SPTT: Firewall", log.ToString());
        Assert.Contains("GTPZTACMP: Invalid", log.ToString());
        Assert.Contains("SPTT: Antivirus Turret", log.ToString());
        Assert.Contains("TEACMP: True", log.ToString());
        Assert.Contains("AttackTower (AttackTower)", log.ToString());
        Assert.Equal(Tower<AttackTower>(), Manager.GetSelectedTower());

        Run("key digit7", "key p");
        // digit7 sells the selected turret, giving 10,000 - 200 + 150, and "p" then starts a wave.
        Assert.Equal(10000 - 200 + 150, Manager.playerCash);
        Assert.True(Manager.IsWaveInProgress());
    }

    [Fact]
    public void MReloadsTheScene()
    {
        TowerDefenseManager before = Manager;
        // After m the old manager compares equal to null, as a destroyed Unity object does. A new
        // manager exists, and the desktop shows its icons with no pointer picture.
        Run("click ByteCoinBankIcon", "key m");
        Assert.True(before == null);
        Assert.NotNull(Manager);
        string shown = Run("show");
        Assert.StartsWith("icons", shown);
        Assert.DoesNotContain("pointer picture", shown);
    }
}
