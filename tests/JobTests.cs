/*
 * Every fact starts with G.Load and then steps play with Engine.Frame or Engine.Run, giving the
 * second a span of seconds. Input is set through Input.SetAxis and Input.SetButton. The facts
 * assert on HUD texts, counts of tagged or named objects, component fields and the saved profile.
 * Several facts change level, profile or screen data before the first frame, so the frames that
 * follow run under those settings. G.Until takes a condition and a number, and its boolean result
 * is asserted either way, so a false result carries meaning as well.
 */
using System;
using System.IO;
using System.Linq;
using A;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test per job of the game, in the order a game meets them.</summary>
public class JobTests {
    [Fact]
    public void StartShowsTheHudThenTheFirstLevel() {
        G.Load();
        Engine.Frame();
        // The HUD shows score 0, money 0, the game's Lives and the player's speed cut to a whole
        // number, so a speed of 7.8 shows as "7".
        Assert.Equal(new[] { "0", G.Game.Lives.ToString(), "0", ((int)G.Player.speed).ToString() },
            new[] { G.Gui.ScoreText.text, G.Gui.LivesText.text, G.Gui.MoneyText.text, G.Gui.SpeedText.text });
        // The level banner stays empty at first, and after 2.1 seconds it reads "Level 1", a line
        // break and the first level's name.
        Assert.Equal("", G.LevelText);
        Engine.Run(2.1f);
        Assert.Equal("Level 1\n" + G.Level(0).LevelName, G.LevelText);
    }

    [Fact]
    public void WavesSpawnMirroredSettleSwayAttackShootAndReturn() {
        G.Load(seed: 1);
        // No enemy exists after 2.5 seconds, yet 0.7 seconds later the first wave is complete.
        Engine.Run(2.5f);
        Assert.Empty(G.Play.Enemies);
        Engine.Run(0.7f);
        cLevel l = G.Play;
        var all = l.Enemies.ToList();
        // Each entry of the first level's LevelStart spawns its Count twice. Entries with counts 4
        // and 6 give 20 enemies.
        Assert.Equal(2 * G.Level(0).LevelStart.Sum(f => f.Count), all.Count);
        // Every enemy needs a partner whose StayPos has the negated x and the same y, so the wave
        // is symmetric about x = 0.
        Assert.All(all, e => Assert.Contains(all, m => m.StayPos.x == -e.StayPos.x && m.StayPos.y == e.StayPos.y));
        Assert.True(G.Until(() => all.All(e => e.AccualState == cEnemy2.State.Idle), 6));
        // Sampling inclination half a second apart shows that the sway is moving. Every idle enemy
        // then sits at its StayPos x plus the current inclination, compared to three decimals.
        float sway = l.inclination;
        Engine.Run(0.5f);
        Assert.NotEqual(sway, l.inclination);
        Assert.All(all, e => Assert.Equal(e.StayPos.x + l.inclination, e.transform.position.x, 3));
        cEnemy2 diver = null;
        bool shot = false;
        // The single & evaluates both sides on every check. shot latches true once any EnemyBullet
        // exists, and diver keeps the first enemy seen in Attack, so the wait ends only when both
        // have happened.
        Assert.True(G.Until(() => (shot |= G.Tagged("EnemyBullet") > 0) & (diver ??= all.Find(e => e.AccualState == cEnemy2.State.Attack)) != null, 20));
        // The same diver must later come back to Idle.
        Assert.True(G.Until(() => diver.AccualState == cEnemy2.State.Idle, 20));
    }

    [Fact]
    public void AfterTheLastLevelTheFirstComesBackHarderWithAHigherNumber() {
        G.Load();
        int last = G.Levels.ListOfLevels.Count - 1;
        G.Levels.loadLevel = last;
        // Starting at the last index with its Boss list emptied leaves only the wave to clear
        // before play wraps to the first level.
        G.Level(last).Boss.Clear();
        // hp is the HP of the first LevelStart entry's enemy prefab, read before any repeat makes
        // the level harder.
        int hp = G.Level(0).LevelStart[0].Enemy.GetComponent<cEnemy>().HP;
        Engine.Run(3.3f);
        G.KillAll();
        Engine.Frame();
        Assert.True(G.Until(() => G.Play != null && G.Play.Enemies.Count > 0, 4));
        // With five levels, last is 4, so the banner reads "Level 6" over the first level's name.
        // HighestLevel records that same number, and every enemy of the repeated level has twice
        // the prefab HP.
        Assert.Equal($"Level {last + 2}\n{G.Level(0).LevelName}", G.LevelText);
        Assert.All(G.Play.Enemies, e => Assert.Equal(2 * hp, e.HP));
        Assert.Equal(last + 2, G.Game.stats.HighestLevel);
    }

    [Fact]
    public void ALevelClearedBeforeAnySlotIsReachedIsPerfect() {
        G.Load();
        Engine.Run(3.3f);
        // The score starts at zero here, so the expected score is the sum of the wave's scores
        // plus PerfectScore.
        int score = G.Play.Enemies.Sum(e => e.Score);
        G.KillAll();
        Engine.Frame();
        Assert.Equal("*** Perfect ***", G.Gui.InfoText.text);
        Assert.Equal((score + G.Game.PerfectScore).ToString(), G.Gui.ScoreText.text);
        Assert.Equal(1, G.Game.stats.PerfectCount);
        // The next level is waited for until all its enemies are Idle in their slots. Clearing it
        // then must not add a second Perfect.
        Assert.True(G.Until(() => G.Play != null && G.Play.Enemies.Count > 0 && G.Play.Enemies.All(e => e.AccualState == cEnemy2.State.Idle), 12));
        G.KillAll();
        Engine.Frame();
        Assert.Equal(1, G.Game.stats.PerfectCount);
    }

    [Fact]
    public void TheShipMovesWithTheAxisWithinTheClampButNotWhileDead() {
        G.Load();
        Engine.Frame();
        // The player is killed first. For one second of full right input the ship stays at x 0,
        // and once four more seconds have passed the same input moves it right.
        G.Player.hit(G.Player.HP);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.Equal(0, G.Player.transform.position.x);
        Engine.Run(4);
        Assert.True(G.Player.transform.position.x > 0);
        Input.SetAxis("Horizontal", -1);
        // Twelve seconds of full left input run the ship into the left clamp.
        Engine.Run(12);
        // The body still moves once after the clamp in each fixed step, as in Unity.
        Assert.InRange(G.Player.transform.position.x, -G.Player.clamp - 0.15f, 0.5f - G.Player.clamp);
    }

    [Fact]
    public void Fire1ShootsTheGunsPatternAtItsIntervalWithinTheAmmoCap() {
        G.Load();
        cGun gun = G.Player.GetComponent<cGun>();
        // The Triple gun fires three bullets per volley.
        gun.CurrentGun = eGun.Triple;
        Engine.Frame();
        Input.SetButton("Fire1", true);
        Engine.Frame();
        Assert.Equal(3, G.Tagged("playerBullet"));
        // Just short of the gun's Time there is no second volley. Another 0.1 seconds crosses that
        // Time and the count doubles to 6.
        Engine.Run(gun.Guns[(int)eGun.Triple].Time - 0.05f);
        Assert.Equal(3, G.Tagged("playerBullet"));
        Engine.Run(0.1f);
        Assert.Equal(6, G.Tagged("playerBullet"));
        gun.SetGun(eGun.Slave);
        int most = 0;
        // The condition is never true, because most starts at 0 and Math.Max keeps it there or
        // above, so the result is ignored. most records the peak number of player bullets alive at
        // once, and for the Slave gun that peak must equal MAXbulletCount.
        G.Until(() => (most = Math.Max(most, G.Tagged("playerBullet"))) < 0, 3);
        Assert.Equal(gun.MAXbulletCount, most);
    }

    [Fact]
    public void HitsDamageFlashPierceAndTheEdgesClearWhatPasses() {
        G.Load();
        Engine.Run(3.3f);
        cEnemy2 a = G.Play.Enemies[0], b = G.Play.Enemies[1];
        int dmg = G.Prefab("Bullet").GetComponent<cBullet>().DMG, hp = a.HP, playerHp = G.Player.HP;
        // A plain Bullet goes onto a and a Piercing Bullet onto b. Both take the plain Bullet's
        // DMG, but only the plain one is removed by the hit.
        GameObject shot = G.Put("Bullet", a.transform.position), pierce = G.Put("Piercing Bullet", b.transform.position);
        Engine.Run(0.05f);
        Assert.Equal((hp - dmg, hp - dmg), (a.HP, b.HP));
        // a turns to its HITcolor, a Color32 compared after its conversion to Color, and after
        // hitTime plus a margin it is white again.
        Assert.Equal((Color)a.HITcolor, a.GetComponent<SpriteRenderer>().color);
        Assert.True(shot == null && pierce != null);
        Engine.Run(a.hitTime + 0.1f);
        Assert.Equal(Color.white, a.GetComponent<SpriteRenderer>().color);
        // An Enemy Bullet on the ship costs exactly that prefab's DMG.
        G.Put("Enemy Bullet", G.Player.transform.position);
        Engine.Run(0.05f);
        Assert.Equal(playerHp - G.Prefab("Enemy Bullet").GetComponent<cBullet>().DMG, G.Player.HP);
        BoxCollider2D edge = G.All<cDestroyByBoundary>()[0].GetComponent<BoxCollider2D>();
        // Three objects are placed past the clearing zones: a Bullet one unit below a
        // cDestroyBullets, an Enemy Bullet one unit above a cEnemyTeleporter, and a Coin 0.2 above
        // the lower side of the first cDestroyByBoundary box. Within half a second each one must
        // be gone.
        GameObject[] passing = { G.Put("Bullet", G.All<cDestroyBullets>()[0].transform.position + Vector3.down),
            G.Put("Enemy Bullet", G.All<cEnemyTeleporter>()[0].transform.position + Vector3.up),
            G.Put("Coin", edge.transform.position + new Vector3(0, 0.2f - edge.size.y / 2)) };
        Engine.Run(0.5f);
        Assert.All(passing, g => Assert.True(g == null));
    }

    [Fact]
    public void AKilledEnemyScoresDropsExplodesCountsAndLeavesTheList() {
        G.Load();
        // DropChance is set to 100 before the level loads, so the assertion expects exactly
        // DropCount objects tagged Drop Item from one kill.
        G.Level(0).DropInstance.DropChance = 100;
        Engine.Run(3.3f);
        cEnemy2 e = G.Play.Enemies[0];
        int left = G.Play.Enemies.Count - 1;
        e.hit(e.HP);
        Engine.Frame();
        // The score starts at zero, so the HUD shows just the enemy's Score. The kill also takes
        // the enemy out of Enemies, counts one KilledEnemies and leaves one Explosion.
        Assert.Equal(e.Score.ToString(), G.Gui.ScoreText.text);
        Assert.Equal(left, G.Play.Enemies.Count);
        Assert.Equal(1, G.Game.stats.KilledEnemies);
        Assert.Equal(1, G.Named("Explosion"));
        Assert.Equal(G.Level(0).DropInstance.DropCount, G.Tagged("Drop Item"));
    }

    [Fact]
    public void ABossRoamsFiresAndDiesWithASureDrop() {
        G.Load();
        // This jumps to the index of a level that has a cBoss.
        G.Levels.loadLevel = G.LevelWith<cBoss>();
        Engine.Run(3.3f);
        cBoss boss = G.All<cBoss>()[0];
        Vector3 start = boss.transform.position;
        // Within four seconds a shot named after BossBullet appears, and by then the boss has left
        // its start position.
        Assert.True(G.Until(() => G.Named(boss.BossBullet.name) > 0, 4));
        Assert.NotEqual(start, boss.transform.position);
        int drops = G.Tagged("Drop Item");
        // Killing the boss adds exactly one Drop Item and one KilledBoss.
        boss.hit(boss.HP);
        Engine.Frame();
        Assert.Equal(1, G.Game.stats.KilledBoss);
        Assert.Equal(drops + 1, G.Tagged("Drop Item"));
    }

    [Fact]
    public void BigBossesShowTheirHpFireDropAndTheNextLevelComes10sLaterBoss3ClearsAndKillsOnTouch() {
        G.Load();
        int i = G.LevelWith<cBigBoss1>();
        G.Levels.loadLevel = i;
        Engine.Run(3.3f);
        cBigBoss1 boss = G.All<cBigBoss1>()[0];
        Slider bar = G.Gui.HPBoss1.GetComponent<Slider>();
        Assert.True(G.Gui.HPBoss1.activeSelf);
        // The HPBoss1 bar starts with value and maxValue both at the boss's HP. One plain Bullet
        // then lowers value to the new HP, keeps maxValue and leaves one Hit Particle.
        Assert.Equal((boss.HP, boss.HP), (bar.value, bar.maxValue));
        G.Put("Bullet", boss.transform.position);
        Engine.Run(0.05f);
        Assert.True(bar.value == boss.HP && bar.value < bar.maxValue);
        Assert.Equal(1, G.Named("Hit Particle"));
        // At least two BossBullet shots must appear within three seconds.
        Assert.True(G.Until(() => G.Named(boss.BossBullet.name) >= 2, 3));
        int drops = G.Tagged("Drop Item");
        G.Player.transform.position = new Vector3(-G.Player.clamp, -8.5f, 0);
        boss.hit(boss.HP, Vector2.zero);
        Engine.Frame();
        Assert.False(G.Gui.HPBoss1.activeSelf);
        Assert.Equal(1, G.Game.stats.KilledBigBoss);
        // Killing the big boss hides the bar, counts one KilledBigBoss and adds the level's
        // DropCount in drop items.
        Assert.Equal(drops + G.Level(i).DropInstance.DropCount, G.Tagged("Drop Item"));
        string next = $"Level {i + 2}\n";
        // i is zero-based, so the next banner says Level i + 2. It must not appear within 9.5
        // seconds of the kill but must appear within the following 2, which places the delay
        // between 9.5 and 11.5 seconds.
        Assert.False(G.Until(() => G.LevelText.StartsWith(next), 9.5f));
        Assert.True(G.Until(() => G.LevelText.StartsWith(next), 2));

        // The second half reloads and jumps to a cBigBoss3 level with Lives set to 0.
        G.Load();
        G.Levels.loadLevel = G.LevelWith<cBigBoss3>();
        G.Game.Lives = 0;
        Engine.Run(3.3f);
        cBigBoss3 boss3 = G.All<cBigBoss3>()[0];
        // cEnemy2 enemies share the level with boss3. Once its Bullet1 shots appear, moving the
        // ship onto boss3 kills the player, and killing boss3 removes every cEnemy within 0.1
        // seconds.
        Assert.NotEmpty(G.All<cEnemy2>());
        Assert.True(G.Until(() => G.Named(boss3.Bullet1.name) > 0, 5));
        G.Player.transform.position = boss3.transform.position;
        Engine.Run(0.05f);
        Assert.True(G.Player.dead);
        boss3.hit(boss3.HP, Vector2.zero);
        Engine.Run(0.1f);
        Assert.Empty(G.All<cEnemy>());
    }

    [Fact]
    public void EachDropAppliesItsKindWhenPicked() {
        G.Load();
        // Setting Lives to 2 makes the AddLive pick show "3".
        G.Game.Lives = 2;
        Engine.Frame();
        cGUI gui = G.Gui;
        G.Pick("Coin");
        // Starting from zero money, a Coin shows its value. A red crystal lights its icon and adds
        // its Score.
        Assert.Equal(G.Prefab("Coin").GetComponent<cCoin>().value.ToString(), gui.MoneyText.text);
        G.Pick("Crystal Red");
        Assert.True(gui.Crystals[(int)CrystalColor.Red].activeSelf);
        Assert.Equal(G.Prefab("Crystal Red").GetComponent<cCrystal>().Score.ToString(), gui.ScoreText.text);
        int ammo = G.Player.gun.MAXbulletCount;
        G.Pick("AddBullet");
        // AddBullet raises MAXbulletCount by 5 and AddSpeed raises the shown speed by 3. LessSpeed
        // then takes 6 off that but never goes below MinSpeed: from speed 5 the text goes to 8,
        // then to max(2, MinSpeed).
        Assert.Equal(ammo + 5, G.Player.gun.MAXbulletCount);
        int speed = (int)G.Player.speed + 3;
        G.Pick("AddSpeed");
        Assert.Equal(speed.ToString(), gui.SpeedText.text);
        G.Pick("LessSpeed");
        Assert.Equal(Math.Max(speed - 6, G.Game.MinSpeed).ToString(), gui.SpeedText.text);
        G.Pick("AddLive");
        Assert.Equal("3", gui.LivesText.text);
        G.Pick("AddShield");
        // AddShield enables the shield sprite and MoneyDouble doubles the shown money. ScoreX5
        // replaces the x2 icon instead of joining it.
        Assert.True(G.Player.Shield.GetComponent<SpriteRenderer>().enabled);
        string money = gui.MoneyText.text;
        G.Pick("MoneyDouble");
        Assert.Equal((2 * int.Parse(money)).ToString(), gui.MoneyText.text);
        G.Pick("ScoreX2");
        Assert.True(gui.x2.activeSelf);
        G.Pick("ScoreX5");
        Assert.True(gui.x5.activeSelf && !gui.x2.activeSelf);
        Engine.Run(3.2f);
        int enemies = G.Play.Enemies.Count;
        // Once the wave is in, MoneyBomb removes every cEnemy2 and leaves one Coin per enemy.
        // MeteorStrom sets AccualPlayMeteors.
        G.Pick("MoneyBomb");
        Assert.Empty(G.All<cEnemy2>());
        Assert.Equal(enemies, G.Named("Coin"));
        G.Pick("MeteorStrom");
        Assert.True(G.Levels.AccualPlayMeteors != null);
    }

    [Fact]
    public void TheFullCrystalSetPaysTheBonusAndClearsTheIcons() {
        G.Load();
        Engine.Frame();
        // One crystal of every colour from Blue up to Silver, not including Silver, is picked.
        // Enum names build the prefab names, such as "Crystal Red".
        for (CrystalColor c = CrystalColor.Blue; c < CrystalColor.Silver; c++) {
            G.Pick("Crystal " + c);
        }
        // The score is read after the pickups, which add their own points, so CrystalColection
        // must add exactly Crystals6 and hide all the icons.
        long score = G.Game.Score;
        cGameController.CrystalColection();
        Assert.Equal((score + G.Game.Crystals6).ToString(), G.Gui.ScoreText.text);
        Assert.All(G.Gui.Crystals, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void TheMeteorStormThrottlesWithFire1EndsWithItsResultAndTheNextLevel() {
        G.Load();
        // Setting playMeteorstrom before the first frame opens the storm, with its two sliders.
        G.Levels.playMeteorstrom = true;
        Engine.Frame();
        Slider speed = G.Gui.MeteorSpeedSlider.GetComponent<Slider>(), distance = G.Gui.MeteorValueSlider.GetComponent<Slider>();
        Assert.True(G.Gui.MeteorSpeedSlider.activeSelf && G.Gui.MeteorValueSlider.activeSelf);
        // Holding Fire1 raises both speed and distance and fires no player bullet.
        Input.SetButton("Fire1", true);
        Engine.Run(1.5f);
        Assert.True(speed.value > 0 && distance.value > 0);
        Assert.Equal(0, G.Tagged("playerBullet"));
        // Within a minute the result panel shows speed and distance as whole percentages and the
        // sliders close. One Meteorstorms is counted, and Level 1 follows.
        Assert.True(G.Until(() => G.Gui.MeteorstromPanel.activeSelf, 60));
        Assert.Matches(@"^Speed: \d+ %\nDistance: \d+ %$", G.Gui.MeteorstromText.text);
        Assert.False(G.Gui.MeteorSpeedSlider.activeSelf);
        Assert.Equal(1, G.Game.stats.Meteorstorms);
        Assert.True(G.Until(() => G.LevelText == "Level 1\n" + G.Level(0).LevelName, 6));
    }

    [Fact]
    public void TheShopOpensAfterTheFlyOutSellsAGunAndClosingStartsTheLevel() {
        G.Load();
        G.Level(3).ShowShopAtStart = true;
        G.Levels.loadLevel = 3;
        // Money is one more than the Quadra's Cost, so after buying it the Energy purchase can't
        // be paid and the money text stays "1".
        int cost = G.Player.GetComponent<cGun>().Guns[(int)eGun.Quadra].Cost;
        G.Game.Money = cost + 1;
        Engine.Frame();
        Assert.True(G.Until(() => G.Gui.ShopPanel.activeSelf, 8));
        // The shop opens after the player's FlyToNextLevelPlayer animation with the SingleShoot
        // preview showing. The ship ignores Horizontal input while the shop is open.
        Assert.Equal("FlyToNextLevelPlayer", G.Player.GetComponent<Animator>().state);
        Assert.True(G.Gui.ShopGuns.SingleShoot.activeSelf);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(0, G.Player.transform.position.x);
        G.Gui.SelectGun(eGun.Quadra);
        G.Gui.BuyGun();
        G.Gui.SelectGun(eGun.Energy);
        G.Gui.BuyGun();
        Assert.Equal("1", G.Gui.MoneyText.text);
        // The bought gun becomes current at once, and closing the shop brings "Level 4", the
        // banner for index 3.
        Assert.Equal(eGun.Quadra, G.Player.gun.CurrentGun);
        G.Gui.CloseShopButton();
        Assert.False(G.Gui.ShopPanel.activeSelf);
        Assert.True(G.Until(() => G.LevelText == "Level 4\n" + G.Level(3).LevelName, 3));
    }

    [Fact]
    public void ClosingTheShopWithSixCrystalsOffersTheRankUp() {
        G.Load();
        G.Level(3).ShowShopAtStart = true;
        G.Levels.loadLevel = 3;
        Engine.Frame();
        Assert.True(G.Until(() => G.Gui.ShopPanel.activeSelf, 8));
        // Adding every colour before Silver and then closing the shop shows the rank-up panel with
        // "Rank 1" and the Crystals6 bonus.
        for (CrystalColor c = CrystalColor.Blue; c < CrystalColor.Silver; c++) {
            cGameController.AddCrystal(c);
        }
        G.Gui.CloseShopButton();
        Assert.True(G.Gui.RankUpPanel.activeSelf);
        Assert.Equal("Rank 1\nBonus " + G.Game.Crystals6, G.Gui.RankUpText.text);
        // The panel holds back the level, so three seconds later the banner is still empty.
        // RankUpButton closes it, sets Rank 1, adds the bonus to a zero score and clears the
        // icons, and only then does Level 4 start.
        Engine.Run(3);
        Assert.Equal("", G.LevelText);
        G.Gui.RankUpButton();
        Assert.False(G.Gui.RankUpPanel.activeSelf);
        Assert.Equal(1, G.Game.Rank);
        Assert.Equal(G.Game.Crystals6.ToString(), G.Gui.ScoreText.text);
        Assert.All(G.Gui.Crystals, c => Assert.False(c.activeSelf));
        Assert.True(G.Until(() => G.LevelText.StartsWith("Level 4\n"), 3));
    }

    [Fact]
    public void DeathCostsALifeWithAShieldedRespawnUntilTheGameIsOver() {
        G.Load();
        Engine.Frame();
        // deaths counts every life plus the final death that ends the game.
        int deaths = G.Game.Lives + 1;
        // Each pass kills the ship and finds it dead after one frame. After 4.1 seconds it is
        // alive again, with one life fewer shown and the shield on, and then 2.1 more seconds run
        // before the next hit.
        for (int lives = G.Game.Lives - 1; lives >= 0; lives--) {
            G.Player.hit(G.Player.HP);
            Engine.Frame();
            Assert.True(G.Player.dead);
            Engine.Run(4.1f);
            Assert.False(G.Player.dead);
            Assert.Equal(lives.ToString(), G.Gui.LivesText.text);
            Assert.True(G.Player.Shield.GetComponent<SpriteRenderer>().enabled);
            Engine.Run(2.1f);
        }
        // With no lives left, the next death keeps the ship dead and opens the game-over panel.
        // Deaths and the Explosion count both equal deaths.
        Assert.False(G.Gui.GameOverPanel.activeSelf);
        G.Player.hit(G.Player.HP);
        Engine.Run(4.1f);
        Assert.True(G.Player.dead);
        Assert.True(G.Gui.GameOverPanel.activeSelf);
        Assert.Equal(deaths, G.Game.stats.Deaths);
        Assert.Equal(deaths, G.Named("Explosion"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOverShowsTheScoreSavesTheStatisticsAndQuitOpensTheMenu(bool best) {
        G.Load();
        // When best is false, ten scores of 2,000,000 are added first, so 1,234,567 is not a new
        // high score.
        for (int i = 0; !best && i < 10; i++) {
            G.Profile.scoreTables.AddScore("X", 2000000, 0);
        }
        G.Game.Lives = 0;
        G.Game.Score = 1234567;
        Engine.Frame();
        G.Player.hit(G.Player.HP);
        Engine.Run(4.1f);
        cGameOver over = G.Gui.GameOver;
        Assert.True(G.Gui.GameOverPanel.activeSelf);
        // The score prints with dots between thousands after a heading that depends on best. The
        // name input shows only for a new high score.
        Assert.Equal((best ? "NEW HI SCORE !!!\n" : "SCORE:\n") + "1.234.567", over.GameOverScore.text);
        Assert.Equal(best, over.Input.activeSelf);
        // Once the panel is up, the saved file already holds one death.
        Assert.Contains("\"Deaths\":1", File.ReadAllText(G.SavedFile));
        over.nickname.text = "ACE";
        int ads = Advertisement.requests;
        // Quit makes one more ad request and leaves a single cStaticitc. ACE and the score enter
        // the table only when the score was a high score.
        over.Quit();
        Assert.Equal(ads + 1, Advertisement.requests);
        Assert.Single(G.All<cStaticitc>());
        Assert.Equal(best, G.Profile.scoreTables.scores.Exists(s => s.name == "ACE" && s.score == 1234567));
    }

    [Fact]
    public void RetriedGamesKeepTheBestScoresBestFirstInTheSavedProfile() {
        G.Load();
        // Three games end in turn with scores 500, 900 and 700, and the nickname is set before
        // each Retry.
        foreach (var (name, score) in new[] { ("LOW", 500L), ("TOP", 900L), ("MID", 700L) }) {
            G.Game.Lives = 0;
            G.Game.Score = score;
            Engine.Frame();
            G.Player.hit(G.Player.HP);
            Engine.Run(4.1f);
            G.Gui.GameOver.nickname.text = name;
            G.Gui.GameOver.Retry();
        }
        Engine.Frame();
        Assert.Equal("0", G.Gui.ScoreText.text);
        Assert.False(G.Gui.GameOverPanel.activeSelf);
        // The saved profile lists the names best first: TOP 900, MID 700, LOW 500. The fresh game
        // shows score 0 and no panel.
        var saved = JsonUtility.FromJson<GameSave.Profile>(File.ReadAllText(G.SavedFile));
        Assert.Equal(new[] { "TOP", "MID", "LOW" }, saved.scoreTables.scores.Select(s => s.name));
    }

    [Fact]
    public void TheMenuShowsEveryTotalOfTheProfile() {
        G.Load("menu");
        // Every statistic gets a distinct value, so each Value text can be matched by its order.
        // The two averages print with three decimals and " %": 12.5 shows as "12.500 %" and 0.25
        // as "0.250 %".
        GameSave.statisticsV2 s = G.Profile.statistic;
        (s.Deaths, s.KilledEnemies, s.KilledBoss, s.KilledBigBoss, s.ExtraBullets, s.ExtraSpeeds) = (1, 2, 3, 4, 5, 6);
        (s.Meteorstorms, s.MeteorstormsSpeedAverage, s.MeteorstormsDistanceAverage) = (7, 12.5f, 0.25f);
        (s.PerfectCount, s.CompleteLevels, s.HighestLevel) = (8, 9, 10);
        Engine.Frame();
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "12.500 %", "0.250 %", "8", "9", "10" },
            Engine.Objects().Where(g => g.name == "Value").Select(g => g.GetComponent<Text>().text));
    }

    [Fact]
    public void ANewProfileHasTheDefaultsAndShowFpsTurnsTheCounterOn() {
        G.Load();
        GameSave.Settings s = G.Profile.settings;
        // A new profile has FPS 60, GraphLevel 0, Control 2 and showFPS off, so the counter stays
        // hidden.
        Assert.Equal((60, 0, 2, false), (s.FPS, s.GraphLevel, s.Control, s.showFPS));
        Engine.Run(1.5f);
        Assert.False(G.Gui.GetComponent<cFPSCounter>().FPSText.gameObject.activeSelf);
        // Turning showFPS on and loading "game" again shows the counter, which reads 60 or 61
        // after 1.1 seconds.
        s.showFPS = true;
        SceneManager.LoadScene("game");
        Engine.Run(1.1f);
        Text fps = G.Gui.GetComponent<cFPSCounter>().FPSText;
        Assert.True(fps.gameObject.activeSelf);
        Assert.Matches("^FPS: 6[01]$", fps.text);
    }

    [Fact]
    public void TheCameraAspectIsClampedBetween16And17To9() {
        try {
            // A width of 2400 gives an aspect of 17:9 and a width of 1200 gives 16:9, compared to
            // four decimals. The finally block puts the width back to 1920 even when an assertion
            // throws.
            foreach (var (width, aspect) in new[] { (2400, 17f / 9), (1200, 16f / 9) }) {
                Screen.width = width;
                G.Load();
                Engine.Frame();
                Assert.Equal(aspect, Camera.main.aspect, 4);
            }
        } finally {
            Screen.width = 1920;
        }
    }

    [Fact]
    public void OnlyTheChosenGunsPreviewIsShownAtItsTarget() {
        G.Load();
        G.Level(3).ShowShopAtStart = true;
        G.Levels.loadLevel = 3;
        Engine.Frame();
        Assert.True(G.Until(() => G.Gui.ShopPanel.activeSelf, 8));
        Engine.Frame();
        cShotGunOnUI ui = G.Gui.ShopGuns;
        // Reflection collects every public GameObject field of cShotGunOnUI as the list of
        // previews.
        var previews = typeof(cShotGunOnUI).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(ui)).ToList();
        // The target sits at a quarter of the screen on each axis.
        ui.TargetPosition.position = new Vector3(Screen.width / 4f, Screen.height / 4f, 0);
        ui.ShowGun(eGun.Plasma);
        var shown = previews.Where(p => p.activeSelf).ToList();
        // The Plasma preview's position is read before HideAnyGun. Only PlasmaShoot was active,
        // none is active after hiding, and its x and y match the target converted to world space
        // through ScreenCamera.
        Vector3 at = ui.PlasmaShoot.transform.position, target = ui.ScreenCamera.ScreenToWorldPoint(ui.TargetPosition.position);
        ui.HideAnyGun();
        Assert.Equal(new[] { ui.PlasmaShoot }, shown);
        Assert.DoesNotContain(previews, p => p.activeSelf);
        Assert.Equal((target.x, target.y), (at.x, at.y));
    }
}
