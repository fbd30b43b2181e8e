/*
 * Builds the game and menu scenes entirely in code, with components and numbers but no art.
 * Register hands BuildGame and BuildMenu over by name without running them. BuildGame first makes
 * the inactive Prefabs root, then puts the templates for bullets, drops, enemies, bosses, levels
 * and the meteor storm under it, then adds the live camera, colliders, player and controllers that
 * reference those templates, and ends with the canvas through BuildGUI. Obj places every object by
 * local position, and Prefab depends on the static prefabs root, so Prefab only nests under that
 * root after BuildGame has set it.
 */
using System.Collections.Generic;
using A;
using gun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the scenes "game" and "menu" from the game's own classes, with blank art
/// (components only). Prefabs sit under an inactive root, so they stay out of the running scene.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Set anew on each BuildGame call; before the first call it is null, and Prefab would then
    /// create objects at the scene root.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// The builders are passed as delegates and are not run here.
    /// </summary>
    public static void Register() {
        SceneManager.Register("game", BuildGame);
        SceneManager.Register("menu", BuildMenu);
    }

    /// <summary>
    /// x and y go to localPosition after SetParent, so they are relative to the parent; with no
    /// parent they are world coordinates, and z is always 0. The tag must already exist in the
    /// project's tag list, because Unity rejects tags that are not defined.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0) {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) {
            g.transform.SetParent(parent);
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Prefab(string name, string tag = "Untagged") {
        return Obj(name, prefabs, tag);
    }

    /// <summary>
    /// Sets the trigger flag and the size on a new collider and returns it, so callers can either
    /// keep or ignore the component.
    /// </summary>
    static T Box<T>(GameObject g, bool trigger, float w, float h) where T : Collider2D {
        T c = g.AddComponent<T>();
        c.isTrigger = trigger;
        c.size = new Vector2(w, h);
        return c;
    }

    /// <summary>
    /// Passing active false is for texts that cGUI shows and hides itself, such as the info and
    /// level name texts.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "", bool active = true) {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        t.gameObject.SetActive(active);
        return t;
    }

    /// <summary>
    /// Panels, icons and sliders start hidden; cGUI turns them on with SetActive when they are
    /// needed.
    /// </summary>
    static GameObject Hidden(string name, Transform parent) {
        GameObject g = Obj(name, parent);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Every bullet template gets a 0.3 by 0.6 trigger box. In BuildGame the player bullets use
    /// speed 15 while the enemy bullets use -8, 8 and -6, and live stays at its default 1 except on
    /// the piercing bullet, which gets 3.
    /// </summary>
    static GameObject Bullet(string name, string tag, cBullet.Owner owner, int dmg, float speed, int live = 1) {
        GameObject g = Prefab(name, tag);
        Box<BoxCollider2D>(g, true, 0.3f, 0.6f);
        cBullet b = g.AddComponent<cBullet>();
        b.owner_ = owner;
        b.DMG = dmg;
        b.Speed = speed;
        b.live = live;
        return g;
    }

    // Level drops fall with cMover; the meteor storm's fall with the storm, as cAsteroid.
    static GameObject DropItem<T>(string name, GameObject pickAudio, bool storm = false) where T : MonoBehaviour {
        GameObject g = Prefab(name, "Drop Item");
        Box<BoxCollider2D>(g, true, 1, 1);
        if (storm) {
            g.AddComponent<cAsteroid>();
        } else {
            cMover m = g.AddComponent<cMover>();
            m.FallSpeedMIN = 2;
            m.FallSpeedMAX = 4;
            m.rotateSpeed = 90;
        }
        // The field is found by reflection, so T must declare a public instance field named
        // PickAudio; otherwise GetField returns null and SetValue throws.
        typeof(T).GetField("PickAudio").SetValue(g.AddComponent<T>(), pickAudio);
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>
    /// Pairs a drop template with its chance value for cDrop; the same coin template is used in
    /// several lists.
    /// </summary>
    static cDrop.ItemsToDrop Item(GameObject drop, int chance) {
        return new cDrop.ItemsToDrop { Drop = drop, chance = chance };
    }

    /// <summary>
    /// Every enemy gets the same stats: 100 HP, 100 score, a red hit colour and fixed fly speeds.
    /// attacks needs at least two entries, the first for the Classic style and the second for Down;
    /// a shorter array throws IndexOutOfRangeException.
    /// </summary>
    static GameObject Enemy<T>(string name, GameObject explosion, GameObject bullet, GameObject[] attacks) where T : cEnemy2 {
        GameObject g = Prefab(name, "Enemy");
        g.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(g, false, 1, 1);
        T e = g.AddComponent<T>();
        e.HP = 100;
        e.Score = 100;
        e.Explosion = explosion;
        e.EnemyBullet = bullet;
        e.HITcolor = new Color32(255, 0, 0, 255);
        e.FlySpeed = 5;
        e.RotationT = 270;
        e.FlyToPointSpeed = 8;
        e.FlyToPointDistance = 0.5f;
        e.AttackStyles = new[] {
            new cEnemy2.AttackStyle { AttackAnimation = attacks[0], style = cEnemy2.AttackStyle.Style.Classic },
            new cEnemy2.AttackStyle { AttackAnimation = attacks[1], style = cEnemy2.AttackStyle.Style.Down },
        };
        return g;
    }

    /// <summary>
    /// Worked example, Formation(fighter, 5, 7, 4): EnemyPos (-1, 7) with offset (-1.5, 0),
    /// waypoints (-10, 4) and (-4, 2), respawn point (-12, 10) with offset (-1, 0). The angle -110
    /// and both mirror flags are the same for every formation.
    /// </summary>
    static cLevel.cLevelStart Formation(GameObject enemy, int count, float y, float side) {
        return new cLevel.cLevelStart {
            Count = count, Enemy = enemy, Angle = -110, mirrorAngle = true,
            EnemyPos = new Vector2(-1, y), EnemyPosOffset = new Vector2(-1.5f, 0),
            positions = new[] { new Vector2(-10, side), new Vector2(-4, side - 2) },
            EnemyResp = new Vector2(-12, y + 3), EnemyRespOffset = new Vector2(-1, 0), mirror = true,
        };
    }

    /// <summary>
    /// bosses is a params array of tuples, so a level with no bosses still gets an empty Boss list
    /// rather than null, and each tuple becomes one Bosses entry at (x, y). The shooting and attack
    /// numbers are identical for every level.
    /// </summary>
    static GameObject Level(string name, cDrop drop, cLevel.cLevelStart[] formations, params (GameObject boss, float x, float y)[] bosses) {
        GameObject g = Prefab(name);
        cLevel l = g.AddComponent<cLevel>();
        l.LevelName = name;
        l.Delay = 1;
        l.LevelStart = formations;
        l.DropInstance = drop;
        l.ShootFequrency = 1;
        l.ShootPercent = 30;
        l.AttackFrequencyTogetherAbout10s = 4;
        l.AttackCountMin = 1;
        l.AttackCountMax = 3;
        l.AttackSoloPercent = 30;
        l.inclinationSpeed = 0.3f;
        l.Boss = new List<cLevel.Bosses>();
        foreach (var b in bosses) {
            l.Boss.Add(new cLevel.Bosses { Boss = b.boss, BossPos = new Vector2(b.x, b.y) });
        }
        return g;
    }

    /// <summary>
    /// Score is set equal to hp, so a 1000 HP boss is worth 1000 points and a 3000 HP big boss
    /// 3000. The component is returned rather than the object, so callers use .gameObject when they
    /// need the object.
    /// </summary>
    static T Boss<T>(string name, string tag, int hp, GameObject explosion, float w, float h) where T : cEnemy {
        GameObject g = Prefab(name, tag);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        Box<BoxCollider2D>(g, false, w, h);
        T b = g.AddComponent<T>();
        b.HP = hp;
        b.Score = hp;
        b.Explosion = explosion;
        b.HITcolor = new Color32(255, 0, 0, 255);
        return b;
    }

    /// <summary>
    /// Spreads count muzzles symmetrically under the boss, 1.5 units apart at local y -2, each
    /// turned 20 degrees further from 180. For count 5 the offsets run -2 to 2, giving x -3, -1.5,
    /// 0, 1.5, 3 and angles 140, 160, 180, 200, 220; for count 3 they give x -1.5, 0, 1.5 and
    /// angles 160, 180, 200. The rotation is set in world space, which matches the local one only
    /// while the boss is unrotated.
    /// </summary>
    static Transform[] Muzzles(GameObject boss, int count) {
        Transform[] muzzles = new Transform[count];
        for (int i = 0; i < count; i++) {
            float angle = 180 + (i - (count - 1) / 2f) * 20;
            muzzles[i] = Obj("Muzzle " + i, boss.transform, "Untagged", (i - (count - 1) / 2f) * 1.5f, -2).transform;
            muzzles[i].rotation = Quaternion.Euler(0, 0, angle);
        }
        return muzzles;
    }

    public static void BuildGame() {
        // Must come first: every Prefab call below parents to this root.
        prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        GameObject effect = Prefab("Explosion", "Clear");
        GameObject sound = Prefab("Sound", "Clear");
        GameObject playerBullet = Bullet("Bullet", "playerBullet", cBullet.Owner.player, 50, 15);
        GameObject piercing = Bullet("Piercing Bullet", "playerBullet", cBullet.Owner.player, 50, 15, 3);
        GameObject enemyBullet = Bullet("Enemy Bullet", "EnemyBullet", cBullet.Owner.enemy, 10, -8);
        GameObject aimedBullet = Bullet("Boss Bullet", "EnemyBullet", cBullet.Owner.enemy, 10, 8);
        GameObject heavyBullet = Bullet("Heavy Bullet", "EnemyBullet", cBullet.Owner.enemy, 20, -6);
        GameObject[] attacks = new GameObject[2];
        for (int i = 0; i < 2; i++) {
            attacks[i] = Prefab("Attack " + i);
            attacks[i].AddComponent<Animation>().length = 0.5f;
        }

        // Drops: coins, the seven crystals and every pickup.
        var drops = new List<cDrop.ItemsToDrop>();
        // The coin gets chance 120, each crystal 4, each pickup 3 and the meteor storm pickup 8.
        GameObject coin = DropItem<cCoin>("Coin", sound);
        coin.GetComponent<cCoin>().value = 25;
        drops.Add(Item(coin, 120));
        var crystals = new List<cDrop.ItemsToDrop>();
        // Walks the enum from Blue to Silver inclusive, one template per colour, so it relies on
        // Silver being the last value and on the values being contiguous.
        for (CrystalColor c = CrystalColor.Blue; c <= CrystalColor.Silver; c++) {
            GameObject g = DropItem<cCrystal>("Crystal " + c, sound);
            g.GetComponent<cCrystal>().color = c;
            g.GetComponent<cCrystal>().Score = 500;
            crystals.Add(Item(g, 4));
        }
        drops.AddRange(crystals);
        var pickups = new List<GameObject>();
        // Same pattern over every cPickup.Kind from AddBullet to MeteorStrom; AddLive gets value 1
        // and every other kind 10.
        for (cPickup.Kind k = cPickup.Kind.AddBullet; k <= cPickup.Kind.MeteorStrom; k++) {
            GameObject g = DropItem<cPickup>(k.ToString(), sound);
            g.GetComponent<cPickup>().kind = k;
            g.GetComponent<cPickup>().value = k == cPickup.Kind.AddLive ? 1 : 10;
            pickups.Add(g);
            drops.Add(Item(g, k == cPickup.Kind.MeteorStrom ? 8 : 3));
        }
        // The level drop and the big boss drop differ only in DropCount, 1 against 6; each ToArray
        // call gives them separate arrays.
        cDrop levelDrop = Prefab("Level Drop").AddComponent<cDrop>();
        levelDrop.DropChance = 30;
        levelDrop.DropCount = 1;
        levelDrop.Drop = drops.ToArray();
        levelDrop.BossDrop = crystals.ToArray();
        cDrop bigDrop = Prefab("Big Boss Drop").AddComponent<cDrop>();
        bigDrop.DropChance = 30;
        bigDrop.DropCount = 6;
        bigDrop.Drop = drops.ToArray();
        bigDrop.BossDrop = crystals.ToArray();
        // DropChance 100, and both lists hold only the coin.
        cDrop moneyBombDrop = Prefab("Money Bomb Drop").AddComponent<cDrop>();
        moneyBombDrop.DropChance = 100;
        moneyBombDrop.DropCount = 1;
        moneyBombDrop.Drop = new[] { Item(coin, 1) };
        moneyBombDrop.BossDrop = new[] { Item(coin, 1) };

        // Enemies and bosses.
        GameObject fighter = Enemy<cEnemy2>("Fighter", effect, enemyBullet, attacks);
        // Enemy18 gets the plain and heavy bullets on top of the single EnemyBullet set by Enemy.
        GameObject gunner = Enemy<Enemy18>("Gunner", effect, enemyBullet, attacks);
        gunner.GetComponent<Enemy18>().Bullets = new[] { enemyBullet, heavyBullet };
        var bosses = new cBoss[4];
        for (int i = 0; i < 4; i++) {
            // Indices 0 to 2 are plain cBoss with shootFunction 1, 2 and 3; index 3 is the only
            // cBoss18, with shootFunction 1, which is what makes the cast after the loop valid.
            bosses[i] = i < 3 ? Boss<cBoss>("Boss " + (i + 1), "Boss", 1000, effect, 2, 2) : Boss<cBoss18>("Boss 18", "Boss", 1000, effect, 2, 2);
            bosses[i].BossBullet = aimedBullet;
            bosses[i].ShootFeqrency = 2;
            bosses[i].shootFunction = i < 3 ? i + 1 : 1;
            bosses[i].FlySpeed = 3;
            bosses[i].maxX = 10;
            bosses[i].maxY = 8;
            bosses[i].minY = 2;
        }
        ((cBoss18)bosses[3]).BossBullets = new[] { aimedBullet, heavyBullet };
        GameObject hitParticle = Prefab("Hit Particle", "Clear");
        // Big bosses have 3000 HP and a 6 by 3 box; the first fires from two rocket points at
        // local (-2, -1) and (2, -1), the other two from Muzzles fans of five and three.
        cBigBoss1 big1 = Boss<cBigBoss1>("Big Boss 1", "BigBoss", 3000, effect, 6, 3);
        big1.HitParticle = hitParticle;
        big1.BossBullet = aimedBullet;
        big1.BossBullet2 = heavyBullet;
        big1.rosketsTimer = 2;
        big1.shootPos1 = Obj("Rocket Left", big1.transform, "Untagged", -2, -1).transform;
        big1.shootPos2 = Obj("Rocket Right", big1.transform, "Untagged", 2, -1).transform;
        cBigBoss2 big2 = Boss<cBigBoss2>("Big Boss 2", "BigBoss", 3000, effect, 6, 3);
        big2.HitParticle = hitParticle;
        big2.Bullet1 = aimedBullet;
        big2.Bullet1Timer = 2;
        big2.Bullet1Positions = Muzzles(big2.gameObject, 5);
        cBigBoss3 big3 = Boss<cBigBoss3>("Big Boss 3", "BigBoss", 3000, effect, 6, 3);
        big3.HitParticle = hitParticle;
        big3.Bullet1 = aimedBullet;
        big3.Bullet1Timer = 3;
        big3.Bullet1Positions = Muzzles(big3.gameObject, 3);

        // This order is what cLevelsController.ListOfLevels receives. Fortress and Citadel pass an
        // empty formation array, so those levels hold only their boss; levels[2] below is Twin
        // Stars.
        var levels = new List<GameObject> {
            Level("First Contact", levelDrop, new[] { Formation(fighter, 5, 7, 4) }),
            Level("Heavy Guard", levelDrop, new[] { Formation(gunner, 4, 7, 4), Formation(fighter, 4, 5, 2) }, (bosses[0].gameObject, 0, 6)),
            Level("Twin Stars", levelDrop, new[] { Formation(fighter, 3, 5, 2) }, (bosses[1].gameObject, -5, 6), (bosses[2].gameObject, 5, 6)),
            Level("Fortress", bigDrop, new cLevel.cLevelStart[0], (big1.gameObject, 0, 7)),
            Level("Red Eye", levelDrop, new[] { Formation(gunner, 5, 7, 4) }, (bosses[3].gameObject, 0, 5)),
            Level("Citadel", bigDrop, new cLevel.cLevelStart[0], (big2.gameObject, 0, 7)),
            Level("Black Sun", bigDrop, new[] { Formation(fighter, 3, 4, 2) }, (big3.gameObject, 0, 7)),
        };
        levels[2].GetComponent<cLevel>().ShowShopAtStart = true;

        // The meteor storm: asteroids and drop items that fall with the storm's speed.
        cMeteors storm = Prefab("Meteor Storm").AddComponent<cMeteors>();
        GameObject asteroid = Prefab("Asteroid", "Asteroid");
        asteroid.AddComponent<cAsteroid>();
        // A 3D trigger, unlike the 2D colliders on bullets, enemies and drops.
        asteroid.AddComponent<BoxCollider>().isTrigger = true;
        // Passing true gives the storm coin cAsteroid instead of cMover.
        GameObject stormCoin = DropItem<cCoin>("Storm Coin", sound, true);
        stormCoin.GetComponent<cCoin>().value = 25;
        storm.MeteorsObjects = new[] { asteroid };
        storm.DropItems = new[] { stormCoin };
        storm.DropChance = 10;
        storm.RespLeftClamp = new Vector2(-11, 12);
        storm.RespRightClamp = new Vector2(11, 12);
        storm.sizeMin = 1;
        storm.sizeMax = 2;
        storm.SizeOffset = 0.2f;
        storm.SpeedMin = 3;
        storm.SpeedMax = 6;
        storm.RespTimer = 0.5f;
        storm.PlayerSpeedMax = 3;
        storm.VelocitySpeedIncrease = 0.5f;
        storm.MeteorstromDistance = 60;

        // The scene.
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        // With orthographic size 10 and the camera at the origin, the view spans y from -10 to 10.
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<cCameraScaler>();

        // The boundary carries both a 2D and a 3D collider of 40 by 30, because Unity's 2D and 3D
        // physics do not detect each other and the scene uses both kinds.
        GameObject boundary = Obj("Boundary");
        Box<BoxCollider2D>(boundary, true, 40, 30);
        BoxCollider box = boundary.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(40, 30, 40);
        boundary.AddComponent<cDestroyByBoundary>();
        // The wall sits at y 11, just above the top view edge at 10; the teleporter is at y -12.5
        // and sends to a target at y 10.5.
        GameObject wall = Obj("Bullet Wall", null, "Untagged", 0, 11);
        Box<BoxCollider2D>(wall, true, 40, 1);
        wall.AddComponent<cDestroyBullets>();
        GameObject teleporter = Obj("Teleporter", null, "Untagged", 0, -12.5f);
        Box<BoxCollider2D>(teleporter, true, 40, 1);
        teleporter.AddComponent<cEnemyTeleporter>().yPositionTeleport = Obj("Teleport Target", null, "Untagged", 0, 10.5f).transform;

        GameObject ship = Obj("Player", null, "Player", 0, -8.5f);
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<Rigidbody2D>().drag = 1;
        Box<PolygonCollider2D>(ship, false, 1.5f, 1.5f);
        ship.AddComponent<Animator>();
        Obj("Engine", ship.transform).AddComponent<ParticleSystem>();
        cGun guns = ship.AddComponent<cGun>();
        guns.MAXbulletCount = 10;
        // The array must follow eGun order because cGun indexes Guns by (int)CurrentGun; costs
        // climb from 0 for Single to 900 for Energy, and only Electric fires the piercing bullet.
        guns.Guns = new cInterfaceGun[] {
            Gun<GunSingleShoot>(ship, eGun.Single, 0.25f, 0, playerBullet),
            Gun<GunDoubleShoot>(ship, eGun.Double, 0.25f, 25, playerBullet),
            Gun<GunTripleShoot>(ship, eGun.Triple, 0.3f, 200, playerBullet),
            Gun<GunQuadra>(ship, eGun.Quadra, 0.3f, 300, playerBullet),
            Gun<GunPlasma>(ship, eGun.Plasma, 0.15f, 400, playerBullet),
            Gun<GunSuperPlasma>(ship, eGun.SuperPlasma, 0.2f, 500, playerBullet),
            Gun<GunSlave>(ship, eGun.Slave, 0.1f, 600, playerBullet),
            Gun<GunCircle>(ship, eGun.Shuriken, 0.2f, 700, playerBullet),
            Gun<GunElectric>(ship, eGun.Electric, 0.3f, 800, piercing),
            Gun<GunEnergy>(ship, eGun.Energy, 0.2f, 900, playerBullet),
        };
        GameObject shield = Obj("Shield", ship.transform);
        shield.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(shield, true, 2.5f, 2.5f);
        // Starts inactive; cPlayer holds it through MeteorColider, and its cPlayerMeteorColider
        // gets the shared sound template.
        GameObject meteorCollider = Obj("Meteor Collider", ship.transform);
        meteorCollider.AddComponent<BoxCollider>().isTrigger = true;
        meteorCollider.AddComponent<cPlayerMeteorColider>().Sound = sound;
        meteorCollider.SetActive(false);
        cPlayer player = ship.AddComponent<cPlayer>();
        player.clamp = 12;
        player.speed = 5;
        player.Explosion = effect;
        player.Shield = shield.AddComponent<cShield>();
        player.MeteorColider = meteorCollider;

        cGameController game = Obj("Game Controller").AddComponent<cGameController>();
        game.MoneyBombDrop = moneyBombDrop;
        game.MaxBullets = 30;
        game.MinBullets = 5;
        game.MaxSpeed = 20;
        game.MinSpeed = 2;
        game.MaxMoney = 999;
        game.DropItemTextTime = 2;
        game.ShopCloseLoadLevelTime = 2;
        game.RankUpTime = 2;
        game.Lives = 3;
        game.MaxLivesScore = 1000;
        game.PerfectScore = 5000;
        game.Crystals6 = 10000;
        game.Crystals7 = 20000;
        game.ScoreWhenSkullCantNerf = 500;

        cLevelsController levelsController = Obj("Levels Controller").AddComponent<cLevelsController>();
        levelsController.ListOfLevels = levels;
        // The storm is passed as its GameObject, not as the cMeteors component.
        levelsController.MeteorstromLevel = storm.gameObject;
        GameObject fly = Prefab("Fly To Next Level");
        fly.AddComponent<Animator>().length = 3;
        levelsController.FlyToNextLevelAnim = fly;
        levelsController.StarField = Obj("Star Field").AddComponent<Animator>();

        // Runs last, so the shop preview gets the camera that is already built.
        BuildGUI(camera.GetComponent<Camera>());
    }

    /// <summary>
    /// Each gun is a child of the ship with its own AudioSource. The bullet template goes into a
    /// field named bullet by reflection, so T must declare a public instance field of that name, or
    /// SetValue throws on the null field.
    /// </summary>
    static cInterfaceGun Gun<T>(GameObject ship, eGun type, float interval, int cost, GameObject bullet) where T : cInterfaceGun {
        GameObject g = Obj("Gun " + type, ship.transform);
        g.AddComponent<AudioSource>().clip = new AudioClip();
        T gun = g.AddComponent<T>();
        gun.Time = interval;
        gun.Cost = cost;
        typeof(T).GetField("bullet").SetValue(gun, bullet);
        return gun;
    }

    static void BuildGUI(Camera camera) {
        Transform canvas = Obj("Canvas").transform;
        cGUI gui = canvas.gameObject.AddComponent<cGUI>();
        gui.LevelNameTime = 3;
        gui.MeteorstromStatsTime = 3;
        gui.ScoreText = Label("Score", canvas);
        gui.LivesText = Label("Lives", canvas);
        gui.MoneyText = Label("Money", canvas);
        gui.SpeedText = Label("Speed", canvas);
        gui.InfoText = Label("Info", canvas, "", false);
        gui.LevelNameText = Label("Level", canvas, "", false);
        gui.x2 = Hidden("x2", canvas);
        gui.x5 = Hidden("x5", canvas);
        // Seven slots indexed by (int)c, so this relies on CrystalColor values running from 0 to
        // 6.
        gui.Crystals = new GameObject[7];
        for (CrystalColor c = CrystalColor.Blue; c <= CrystalColor.Silver; c++) {
            gui.Crystals[(int)c] = Hidden("Crystal " + c, canvas);
        }
        gui.HPBoss1 = Hidden("Boss HP", canvas);
        gui.HPBoss1.AddComponent<Slider>();
        gui.MeteorSpeedSlider = Hidden("Meteor Speed", canvas);
        gui.MeteorSpeedSlider.AddComponent<Slider>();
        gui.MeteorValueSlider = Hidden("Meteor Distance", canvas);
        gui.MeteorValueSlider.AddComponent<Slider>();

        gui.ShopPanel = Hidden("Shop Panel", canvas);
        GameObject preview = Obj("Gun Preview", gui.ShopPanel.transform);
        preview.AddComponent<RectTransform>();
        cShotGunOnUI shopGuns = preview.AddComponent<cShotGunOnUI>();
        shopGuns.ScreenCamera = camera;
        GameObject target = Obj("Preview Target", gui.ShopPanel.transform);
        shopGuns.TargetPosition = target.AddComponent<RectTransform>();
        // The target is placed at the screen centre in pixels; Screen.width / 2 is integer
        // division, so an odd width rounds down.
        target.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // previews holds ten entries indexed by (int)g, one per eGun value from Single to Energy;
        // the fixed indices below assign them in that same order.
        GameObject[] previews = new GameObject[10];
        for (eGun g = eGun.Single; g <= eGun.Energy; g++) {
            previews[(int)g] = Hidden("Preview " + g, preview.transform);
            Label("Gun", previews[(int)g].transform, g + " gun");
        }
        shopGuns.SingleShoot = previews[0];
        shopGuns.DoubleShoot = previews[1];
        shopGuns.TripleShoot = previews[2];
        shopGuns.QuadraShoot = previews[3];
        shopGuns.PlasmaShoot = previews[4];
        shopGuns.SuperPlasmaShoot = previews[5];
        shopGuns.SlaveShoot = previews[6];
        shopGuns.ShurikenShoot = previews[7];
        shopGuns.ElectricShoot = previews[8];
        shopGuns.EnergyShoot = previews[9];
        gui.ShopGuns = shopGuns;

        gui.RankUpPanel = Hidden("Rank Up Panel", canvas);
        gui.RankUpText = Label("Rank Up", gui.RankUpPanel.transform);
        gui.RankScript = canvas.gameObject.AddComponent<cRank>();
        gui.MeteorstromPanel = Hidden("Meteor Storm Panel", canvas);
        gui.MeteorstromText = Label("Meteor Storm Result", gui.MeteorstromPanel.transform);

        gui.GameOverPanel = Hidden("Game Over Panel", canvas);
        cGameOver over = gui.GameOverPanel.AddComponent<cGameOver>();
        over.GameOverScore = Label("Game Over", gui.GameOverPanel.transform);
        over.Input = Obj("Name Field", gui.GameOverPanel.transform);
        over.nickname = Label("Nickname", over.Input.transform);
        // The OK label gets fixed text here; most other labels start empty.
        over.OkText = Label("Ok", gui.GameOverPanel.transform, "OK");
        gui.GameOver = over;

        cFPSCounter fps = canvas.gameObject.AddComponent<cFPSCounter>();
        fps.FPSText = Label("FPS", canvas);
    }

    public static void BuildMenu() {
        Transform panel = Obj("Statistics Panel").transform;
        cStaticitc stats = panel.gameObject.AddComponent<cStaticitc>();
        // Takes only the public instance fields declared on cStaticitc itself, not inherited ones.
        // Each gets a child named after the field with a Value label, and the field receives that
        // child GameObject, so every such field must accept a GameObject or SetValue throws.
        foreach (var field in typeof(cStaticitc).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)) {
            GameObject entry = Obj(field.Name, panel);
            Label("Value", entry.transform);
            field.SetValue(stats, entry);
        }
    }
}
