/*
 * Checks the game's rules through the controllers' static calls, the level and drop components and
 * the GUI texts. Each test starts with G.Load for a fresh scene, temp save folder and seed. Most
 * then advance one frame before acting, and time-based rules are driven by Engine.Run.
 */
using System.Linq;
using A;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests {
    [Fact]
    public void DropsFollowTheirWeightsAndAZeroWeightIsNeverDrawn() {
        G.Load();
        Engine.Frame();
        cDrop d = G.Level(0).DropInstance;
        cDrop.ItemsToDrop Item(string name, int weight) => new cDrop.ItemsToDrop { Drop = G.Prefab(name), chance = weight };
        // Weights 0, 1 and 3: the 400 drops are expected to split about 100 to 300, with ±30
        // allowed for randomness, and no coin at all.
        d.Drop = new[] { Item("Coin", 0), Item("Crystal Blue", 1), Item("Crystal Red", 3) };
        d.BossDrop = new[] { Item("Coin", 0), Item("Crystal Green", 1) };
        (d.DropChance, d.DropCount) = (100, 400);
        d.Start();
        d.drawDrop(Vector3.zero);
        for (int i = 0; i < 50; i++) {
            // The only nonzero boss weight is Green, so each of the 50 boss draws is expected to
            // yield one Green crystal.
            d.drawDropBoss(Vector3.zero);
        }
        Assert.Equal(0, G.Named("Coin"));
        Assert.InRange(G.Named("Crystal Blue"), 70, 130);
        Assert.InRange(G.Named("Crystal Red"), 270, 330);
        Assert.Equal(50, G.Named("Crystal Green"));
    }

    [Fact]
    public void MoneySpeedAmmoAndLivesKeepTheirCapsAndFloors() {
        G.Load();
        Engine.Frame();
        cGameController g = G.Game;
        cGun gun = G.Player.gun;
        for (int i = 0; i < 30; i++) {
            cGameController.AddMoney(100);
            cGameController.AddSpeed();
            cGameController.AddBullet();
        }
        // 3000 added and then doubled must still show exactly MaxMoney.
        cGameController.MoneyDouble();
        Assert.Equal((g.MaxMoney.ToString(), g.MaxSpeed.ToString(), g.MaxBullets), (G.Gui.MoneyText.text, G.Gui.SpeedText.text, gun.MAXbulletCount));
        for (int i = 0; i < 30; i++) {
            cGameController.LessSpeed();
            cGameController.BlueSkull();
        }
        Assert.Equal((g.MinSpeed.ToString(), g.MinBullets), (G.Gui.SpeedText.text, gun.MAXbulletCount));
        long score = g.Score;
        cGameController.AddLive(1);
        // At three lives, an extra life is expected to add MaxLivesScore to the score instead of a
        // fourth life.
        Assert.Equal(("3", score + g.MaxLivesScore), (G.Gui.LivesText.text, g.Score));
        // Refilling a lost life must not pay the bonus again, so the score stays as it was.
        cGameController.LessLive(1);
        cGameController.AddLive(1);
        Assert.Equal(("3", score + g.MaxLivesScore), (G.Gui.LivesText.text, g.Score));
    }

    [Fact]
    public void ScoreMultipliersEndAfterTheirTimeAndANewPickupRestartsIt() {
        G.Load();
        Engine.Frame();
        long Gain() {
            long before = G.Game.Score;
            cGameController.AddScore(100);
            return G.Game.Score - before;
        }
        G.Game.ScoreX5bonus(10);
        Assert.Equal(500, Gain());
        Engine.Run(6);
        // Taken 6 s into the 10 s x5 bonus, x2 replaces it, so the gain is 200, not 500 or 1000.
        G.Game.ScoreX2bonus(10);
        Assert.Equal(200, Gain());
        // 12 s after x5 began but only 6 s into x2, x2 still applies, which shows the new pickup
        // restarted the timer.
        Engine.Run(6);
        Assert.Equal(200, Gain());
        Assert.True(G.Gui.x2.activeSelf);
        // At 10.1 s after the x2 pickup, both bonuses have ended and their icons are hidden.
        Engine.Run(4.1f);
        Assert.Equal(100, Gain());
        Assert.False(G.Gui.x2.activeSelf || G.Gui.x5.activeSelf);
    }

    /// <summary>
    /// Only the exact sequence Red, Green, Blue gives Energy; GRB is expected to leave Double and
    /// RGGB Single, from a starting Plasma gun.
    /// </summary>
    [Theory]
    [InlineData("RGB", eGun.Energy)]
    [InlineData("GRB", eGun.Double)]
    [InlineData("RGGB", eGun.Single)]
    public void SkullsRedGreenBlueInOrderGiveTheEnergyGunOtherOrdersNerf(string order, eGun gun) {
        G.Load();
        G.Player.GetComponent<cGun>().CurrentGun = eGun.Plasma;
        Engine.Frame();
        foreach (char c in order) {
            G.Pick(c == 'R' ? "RedSkull" : c == 'G' ? "GreenSkull" : "BlueSkull");
        }
        Assert.Equal(gun, G.Player.gun.CurrentGun);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheCrystalBonusNeedsAllSixColoursAndSilverRaisesIt(bool allSix) {
        G.Load();
        Engine.Frame();
        // Walks the enum from Blue to Silver, skipping Red in the incomplete case.
        for (CrystalColor c = CrystalColor.Blue; c <= CrystalColor.Silver; c++) {
            if (allSix || c != CrystalColor.Red) {
                cGameController.AddCrystal(c);
            }
        }
        cGameController.CrystalColection();
        // A full set scores Crystals7 and clears the icons; with Red missing nothing scores and
        // six icons stay lit.
        Assert.Equal(allSix ? G.Game.Crystals7 : 0, G.Game.Score);
        Assert.Equal(allSix ? 0 : 6, G.Gui.Crystals.Count(c => c.activeSelf));
    }

    [Fact]
    public void EachLoopRaisesAttacksShotsAndHpAndTheShownNumber() {
        G.Load();
        int i = G.LevelWith<cBoss>();
        (G.Levels.loadLevel, G.Levels.LevelModInitialize) = (i, 2);
        cLevel p = G.Level(i);
        // Values are read from the level prefab before loading, then compared with the running
        // copy in G.Play.
        var before = (p.AttackCountMin, p.AttackCountMax, p.AttackSoloPercent, p.ShootPercent, p.maxOneTimeShoots);
        int hp = p.LevelStart[0].Enemy.GetComponent<cEnemy>().HP, bossHp = p.Boss[0].Boss.GetComponent<cEnemy>().HP;
        Engine.Run(3.3f);
        cLevel l = G.Play;
        Assert.Equal($"Level {i + 1 + 2 * G.Levels.ListOfLevels.Count}\n{p.LevelName}", G.LevelText);
        Assert.Equal((before.AttackCountMin + 2, before.AttackCountMax + 3, before.AttackSoloPercent + 18, before.ShootPercent + 40, before.maxOneTimeShoots + 4),
            (l.AttackCountMin, l.AttackCountMax, l.AttackSoloPercent, l.ShootPercent, l.maxOneTimeShoots));
        // After two loops, normal enemies are expected at triple HP and the boss at double.
        Assert.All(l.Enemies, e => Assert.Equal(3 * hp, e.HP));
        Assert.Equal(2 * bossHp, G.All<cBoss>()[0].HP);
    }

    [Fact]
    public void TheFirstLevelNeverOpensTheShopTheNextLevelsFlagDoes() {
        G.Load();
        // The flag is set on both levels; only the second may act on it.
        G.Level(0).ShowShopAtStart = G.Level(1).ShowShopAtStart = true;
        Engine.Frame();
        Assert.True(G.Until(() => G.LevelText.StartsWith("Level 1\n"), 3));
        Engine.Run(1.2f);
        Assert.False(G.Gui.ShopPanel.activeSelf);
        G.KillAll();
        Assert.True(G.Until(() => G.Gui.ShopPanel.activeSelf, 8));
        // While the shop is open, no level is in play.
        Assert.True(G.Play == null);
    }

    [Fact]
    public void StormAveragesAreRunningMeansInTheGameAndInTheProfile() {
        G.Load();
        Engine.Frame();
        // Speeds 40, 70, 10 average 40; distances 100, 40, 10 average 50.
        cGameController.StatisticMeteorstormsAdd(40, 100);
        cGameController.StatisticMeteorstormsAdd(70, 40);
        cGameController.StatisticMeteorstormsAdd(10, 10);
        GameSave.statisticsV2 game = G.Game.stats, total = G.Profile.statistic;
        Assert.Equal((3, 40f, 50f), (game.Meteorstorms, game.MeteorstormsSpeedAverage, game.MeteorstormsDistanceAverage));
        (total.Meteorstorms, total.MeteorstormsSpeedAverage, total.MeteorstormsDistanceAverage, total.HighestLevel, total.Deaths) = (1, 80, 10, 9, 2);
        (game.HighestLevel, game.Deaths) = (4, 1);
        // The profile's one storm (80, 10) plus three more (40, 50) gives four, speed (80 + 120) /
        // 4 = 50 and distance (10 + 150) / 4 = 40. The highest level keeps the larger 9, and
        // deaths add up to 3.
        cStaticitc.saveStatistic(game);
        // An empty record must leave the profile totals unchanged.
        cStaticitc.saveStatistic(new GameSave.statisticsV2());
        Assert.Equal((4, 50f, 40f, 9, 3), (total.Meteorstorms, total.MeteorstormsSpeedAverage, total.MeteorstormsDistanceAverage, total.HighestLevel, total.Deaths));
    }

    [Theory]
    [InlineData(999, "999")]
    [InlineData(100000, "100.000")]
    [InlineData(1234567, "1.234.567")]
    public void TheGameOverScoreHasADotEveryThreeDigits(long score, string shown) {
        G.Load();
        G.Game.Score = score;
        Engine.Frame();
        cGameController.ShowGameOver();
        // With no saved scores, any score counts as a new high score.
        Assert.Equal("NEW HI SCORE !!!\n" + shown, G.Gui.GameOver.GameOverScore.text);
    }

    [Fact]
    public void TheScoreTableKeepsTheTenBestBestFirst() {
        G.Load();
        GameSave.ScoreTables t = G.Profile.scoreTables;
        for (int i = 1; i <= 12; i++) {
            // i * 7 % 13 for i = 1..12 gives each of 1 to 12 exactly once, so the scores are 100
            // to 1200 and only 300 to 1200 are kept.
            t.AddScore("P" + i, i * 7 % 13 * 100, 0);
        }
        Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => i * 100L), t.scores.Select(s => s.score));
        // 300 only ties the lowest kept score, which is not enough; 301 is.
        Assert.False(cHighScore.IsEnoughToSave(300));
        Assert.True(cHighScore.IsEnoughToSave(301));
        t.AddScore("TIE", 1200, 0);
        // The tied 1200 goes below the P11 entry already holding it, and the table stays at ten.
        Assert.Equal(("P11", "TIE", 10), (t.scores[0].name, t.scores[1].name, t.scores.Count));
    }

    [Fact]
    public void ANewRunReadsWhatSaveProfileWrote() {
        G.Load();
        string dir = Application.persistentDataPath;
        GameSave.Profile p = G.Profile;
        p.settings.showFPS = true;
        p.scoreTables.AddScore("ACE", 4321, 2);
        p.statistic.Deaths = 3;
        GameSave.GameSave.instance.SaveProfile();
        // Another folder holds no saved profile, so the default setting shows.
        Application.persistentDataPath = dir + "-elsewhere";
        Assert.False(G.Profile.settings.showFPS);
        Application.persistentDataPath = dir;
        // Reloading with the original folder must restore the setting, the single score entry and
        // the deaths.
        SceneManager.LoadScene("game");
        Engine.Frame();
        Assert.True(G.Gui.GetComponent<cFPSCounter>().FPSText.gameObject.activeSelf);
        GameSave.ScoreEntry top = G.Profile.scoreTables.scores.Single();
        Assert.Equal(("ACE", 4321L, 2, 3), (top.name, top.score, top.rank, G.Profile.statistic.Deaths));
    }
}
