/*
 * Builds the battle scene in code: it creates each object the battle scripts refer to, attaches
 * their components and fills their inspector fields, always making an object before any field is
 * pointed at it. Templates to be cloned (weapons, enemies, map props, the sound object) go under
 * `held`, the transform of the inactive Prefabs holder. Objects that live in the scene sit at the
 * root or under the player. The private helpers below repeat the wiring shared by the XP drops,
 * hitting attacks, particle systems, enemies and attack icons. Host registers Build as the loader
 * for "Battle1".
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using static Build;

// "Battle1" as the editor would lay it out: what its scripts look up and wire, no more.
// Prefabs are children of the inactive "Prefabs" holder: out of the running scene, their clones active.
public static class BattleScene
{
    public static void Build()
    {
        var prefabs = Obj("Prefabs");
        // Deactivated before anything is parented to it, so every template added under `held` is
        // inactive in the hierarchy from the moment it is created.
        prefabs.SetActive(false);
        var held = prefabs.transform;
        var camera = Obj("Main Camera");

        // HUD
        var pause = Obj("Pause");
        var background = Sprite("BackgroundBlack");
        background.SetActive(false);
        var fullStats = Obj("FullStats");
        // Placed at local (-120, 500), and the root has no parent, so that is also its world
        // position; its Stats text is wired into Movement below.
        var statsPanel = Obj("StatsPanel", null, -120, 500);
        Add<StatsManager>(statsPanel);
        var chatPanel = Obj("ChatPanel");
        chatPanel.SetActive(false);
        var dashBar = Rect("DashBar");
        // The dash bar is a RectTransform of 45 by 8 units; Movement gets its GameObject as
        // DashSensor.
        dashBar.sizeDelta = new Vector2(45, 8);

        // Player
        var player = Sprite("player");
        // The player gets a 0.5 radius circle and the "Player" tag; the Movement script returned
        // here is the one whose many fields are filled further down.
        var movement = Collider<Movement>(player, 0.5f, "Player");
        Add<MallowColor>(player);
        var eyes = Sprite("PlayerEyes", player.transform);
        // Faces fills all nine face sprite fields of the eyes' MallowFace.
        Faces(Add<MallowFace>(eyes));
        var back = Sprite("PlayerBack", player.transform);
        back.SetActive(false);
        // The particle system goes on a child, so it follows the player.
        var dashParticles = Obj("DashParticles", player.transform);
        Add<ParticleSystem>(dashParticles);
        var snowTrail = Obj("SnowTrail", player.transform);
        snowTrail.SetActive(false);

        // Both XP drops are made at the root at (0, -300) by Xp, not under `held`, so they stay
        // active in the scene; Chat gets them as small_xp and big_xp.
        var xp = Xp("xp", player);
        var bigxp = Xp("bigxp", player);

        // Attacks
        var orbs = new GameObject[3];
        // Pivot n holds n orbs spread evenly round it.
        for (int n = 1; n <= 3; n++)
        {
            orbs[n - 1] = Obj("OrbPivot" + n);
            for (int k = 0; k < n; k++)
            {
                // Rotating (0, 1.2) by 360/n * k degrees about z places the orbs on a circle of
                // radius 1.2: for n = 3 the angles are 0, 120 and 240, and k = 1 gives about
                // (-1.04, -0.6).
                var at = Quaternion.Euler(0, 0, 360f / n * k) * new Vector3(0, 1.2f, 0);
                // Each orb gets a 0.35 radius collider with its own BaseAttackAI, and Hits gives
                // that script its hit and hurt clips.
                Hits(Collider<BaseAttackAI>(Sprite("Orb", orbs[n - 1].transform, at.x, at.y), 0.35f, "Untagged"));
            }
            // Only the one-orb pivot starts active; Movement, AttackController and every upgrade
            // card get references to the pivots.
            orbs[n - 1].SetActive(n == 1);
        }
        var dagger = Sprite("dagger", held);
        Hits(Collider<DaggerAttackAI>(dagger, 0.4f, "Untagged"));
        var shot = Sprite("shot", held);
        Hits(Collider<PowerShotAttackAI>(shot, 0.6f, "Untagged"));
        var rain = Sprite("lavadrop", held);
        // Unlike the dagger and shot, the lava drop and the candy explosion are not passed to
        // Hits, so no clips are assigned to them here.
        Collider<LavaRainAttackAI>(rain, 0.3f, "Untagged");
        var ring = Sprite("FireRing");
        // The fire ring is a root object, not a template; its script gets the player and it starts
        // inactive.
        Collider<FirePulseAI>(ring, 2f, "Untagged").player = player;
        ring.SetActive(false);
        var candy = Sprite("candy", held);
        var explosion = Sprite("CandyExplosion", held);
        Collider<CandyBombAI>(explosion, 1.5f, "Untagged");
        // The explosion template's Despawn time is set to 0.65 before the template is deactivated.
        Add<Despawn>(explosion).time = 0.65f;
        explosion.SetActive(false);
        var indicator = Sprite("CandyIndicator", held);
        indicator.SetActive(false);

        movement.Camera = camera;
        movement.PlayerBack = back;
        movement.PlayerEyes = eyes;
        movement.BaseAttack = orbs[0];
        movement.Shot = shot;
        movement.rain = rain;
        movement.ring = ring;
        // The XP and HP bar sprites are made inline at the root; each is used only through
        // Movement.
        movement.XpUnFill = Sprite("XpBarBack");
        movement.XpFill = Sprite("XpBar");
        movement.HpBarUnfill = Sprite("HpBarBack");
        movement.HpBarfill = Sprite("HpBar");
        movement.pause = pause;
        movement.DashSensor = dashBar.gameObject;
        movement.BackgroundBlack = background;
        movement.FullDisplay = Text("FullStatsText", fullStats.transform);
        movement.StatDisplay = Text("Stats", statsPanel.transform);
        movement.XpDisplay = Text("Xp");
        movement.LevelDisplay = Text("Level");
        movement.FPSDisplay = Text("FPS");
        movement.CoordsDisplay = Text("Coords");
        movement.HpDisplay = Text("Hp");
        movement.GeneralDisplay = Text("Message");
        movement.DashParticles = dashParticles;
        // A 1.2 second clip: 1.2 * 44100 gives 52920 samples.
        movement.LevelUP = Clip("levelup", 1.2f);
        movement.chat_manager = chatPanel;

        // Map
        var map = Add<NdMapGenerator>(Obj("MapGenerator"));
        map.player = player;
        map.mushroom1 = Sprite("mushroom1", held);
        map.mushroom2 = Sprite("mushroom2", held);
        map.mushroom3 = Sprite("mushroom3", held);
        map.mushroom4 = Sprite("mushroom4", held);
        map.stone1 = Sprite("stone1", held);
        map.stone2 = Sprite("stone2", held);
        map.stone3 = Sprite("stone3", held);
        map.stone4 = Sprite("stone4", held);
        // Each snow cap is a child of its stone template, so a clone of the stone carries its cap
        // with it; all four caps share the name "snowcap".
        map.stone1_snow = Sprite("snowcap", map.stone1.transform);
        map.stone2_snow = Sprite("snowcap", map.stone2.transform);
        map.stone3_snow = Sprite("snowcap", map.stone3.transform);
        map.stone4_snow = Sprite("snowcap", map.stone4.transform);
        map.grass1 = Sprite("grass1", held);
        map.grass2 = Sprite("grass2", held);
        map.grass3 = Sprite("grass3", held);
        map.grass4 = Sprite("grass4", held);
        map.smallgrass1 = Sprite("smallgrass1", held);
        map.smallgrass2 = Sprite("smallgrass2", held);
        map.smallgrass3 = Sprite("smallgrass3", held);
        map.leaf1 = Sprite("leaf1", held);
        map.leaf2 = Sprite("leaf2", held);
        map.torch = Sprite("torch", held);
        // The torch template carries OnLowQuality.
        Add<OnLowQuality>(map.torch);
        map.wall = Sprite("wall", held);
        map.verticalwall = Sprite("verticalwall", held);
        map.barrel = Sprite("barrel", held);
        // The barrels are tagged "LootBox" and "BigLootBox", which differ by radius, 0.6 and 0.7,
        // and share one 0.5 second "barrel" clip name, each a separate clip.
        Collider<BarrelAI>(map.barrel, 0.6f, "LootBox").BarrelDestroy = Clip("barrel", 0.5f);
        map.barrel2 = Sprite("barrel2", held);
        Collider<RareBarrelAI>(map.barrel2, 0.7f, "BigLootBox").BarrelDestroy = Clip("barrel", 0.5f);
        map.apple = Sprite("apple", held);
        var apple = Collider<AppleAI>(map.apple, 0.5f, "Untagged");
        apple.ApplePickup = Clip("apple", 0.4f);
        // The heal particles are a child of the apple template, so each apple clone has its own,
        // and they start inactive.
        apple.HealthGainParticles = Obj("HealParticles", map.apple.transform);
        Add<ParticleSystem>(apple.HealthGainParticles);
        apple.HealthGainParticles.SetActive(false);
        map.ice1 = Sprite("ice1", held);
        map.ice2 = Sprite("ice2", held);
        map.ice3 = Sprite("ice3", held);
        map.snowflake1 = Sprite("snowflake1", held);
        map.snowflake2 = Sprite("snowflake2", held);
        map.snowflake3 = Sprite("snowflake3", held);
        map.snowflake4 = Sprite("snowflake4", held);
        map.snowflake5 = Sprite("snowflake5", held);
        map.egg1 = Sprite("egg", held);
        map.map = Sprite("map");
        // The snow trail particle system sits on the player's inactive SnowTrail child made above.
        map.snow_trail = Add<ParticleSystem>(snowTrail);
        map.Default_Particles = Particles("DefaultParticles");
        map.Snow_Particles = Particles("SnowParticles");

        // Enemies
        var enemies = Add<EnemyManager>(Obj("EnemyManager"));
        enemies.player = player;
        enemies.wavedisplay = Text("Wave");
        // The three enemy templates differ only in their AI script and tag, SmallEnemy, Enemy or
        // BigEnemy; Enemy adds the shared follow, rotation and trail parts.
        var tofu = Enemy<TofuAI>("tofu", "SmallEnemy", held, player);
        var broccoli = Enemy<BroccoliAI>("broccoli", "Enemy", held, player);
        var carrot = Enemy<CarrotAI>("carrot", "BigEnemy", held, player);
        // The shield sprite is a child of the carrot template, so every carrot clone has one.
        carrot.GetComponent<CarrotAI>().carrot_shield = Sprite("CarrotShield", carrot.transform);
        enemies.tofu = tofu;
        enemies.broccoli = broccoli;
        enemies.carrot = carrot;

        var attacks = Add<AttackController>(Obj("AttackController"));
        attacks.player = player;
        attacks.dagger = dagger;
        attacks.shot = shot;
        attacks.LavaRain = rain;
        attacks.pulse = ring;
        attacks.candy = candy;
        attacks.candy_explosion = explosion;
        attacks.candy_indicator = indicator;
        // A 0.8 second clip named "candy".
        attacks.CandyExplosionSound = Clip("candy", 0.8f);
        attacks.Orb1 = orbs[0];
        attacks.Orb2 = orbs[1];
        attacks.Orb3 = orbs[2];

        var icons = Add<IconManager>(Obj("IconManager"));
        // Each Icon call makes an icon sprite at (60, 60) and returns its level text, for example
        // "OrbLevel" under "OrbIcon".
        icons.OrbText = Icon("Orb");
        icons.DaggerText = Icon("Dagger");
        icons.ShotText = Icon("Shot");
        icons.LavaRainText = Icon("LavaRain");
        icons.FireRingText = Icon("FireRing");
        icons.CandyBombText = Icon("CandyBomb");

        Add<TimeManager>(Obj("TimeManager")).TimeDisplay = Text("Time");

        var cycle = Add<DayNightCycleManager>(Obj("DayNightCycle"));
        // The sun is placed at (2000, 0); the DayNightCycle script gets both its GameObject and
        // its Light2D, which starts at intensity 0.5.
        var sun = Obj("Sun", null, 2000, 0);
        cycle.sun = sun;
        cycle.Sun = Add<Light2D>(sun);
        cycle.Sun.intensity = 0.5f;
        // The global light starts at 0.6 intensity and is stored in the cycle's `map` field.
        cycle.map = Add<Light2D>(Obj("GlobalLight"));
        cycle.map.intensity = 0.6f;
        cycle.player = player;

        // Level-up cards
        var cards = new GameObject[3];
        // All three cards are created before the loop that wires them, because each card's
        // Upgrading needs references to all three; filling them in one loop would leave Upgrade2
        // and Upgrade3 null on the first card.
        for (int n = 1; n <= 3; n++) cards[n - 1] = Obj("Upgrade" + n);
        for (int n = 1; n <= 3; n++)
        {
            var card = cards[n - 1];
            // The cards are tagged "Upgrade1" to "Upgrade3".
            card.tag = "Upgrade" + n;
            var upgrading = Add<Upgrading>(card);
            upgrading.Orb1 = orbs[0];
            upgrading.Orb2 = orbs[1];
            upgrading.Orb3 = orbs[2];
            upgrading.Upgrade = card;
            upgrading.shot = shot;
            upgrading.rain = rain;
            upgrading.pulse = ring;
            upgrading.candybomb_exp = explosion;
            upgrading.Upgrade1 = cards[0];
            upgrading.Upgrade2 = cards[1];
            upgrading.Upgrade3 = cards[2];
            upgrading.UpTitle = Text("Title" + n, card.transform);
            upgrading.UpDesc = Text("Description" + n, card.transform);
            upgrading.BackgroundBlack = background;
            upgrading.pause = pause;
            // Clicking a card by name through Host runs its Upgrading.Ugrade.
            Add<UiButton>(card).onClick = upgrading.Ugrade;
            // Cards start hidden; Movement gets references to them below.
            card.SetActive(false);
        }
        movement.Upgrade1 = cards[0];
        movement.Upgrade2 = cards[1];
        movement.Upgrade3 = cards[2];

        // Pause button and menu
        var menu = Obj("PauseMenu");
        // Add<Button> attaches the game's own Button script to the Pause object; the Button(...)
        // calls below are Build's helper, which makes a new clickable object.
        var paused = Add<Button>(pause);
        paused.FullStats = fullStats;
        paused.PauseAura = menu;
        paused.BackroundBlack = background;
        paused.survived = Text("Survived", menu.transform);
        paused.Select = Clip("select", 0.3f);
        paused.Unpause = Clip("unpause", 0.3f);
        // Both the Pause object and the Resume button run PauseGame.
        Add<UiButton>(pause).onClick = paused.PauseGame;
        Button("Resume", paused.PauseGame, menu.transform);
        Button("Info", paused.ToggleInfo, menu.transform);
        Button("Exit", paused.CloseGame, menu.transform);

        // Chat
        var chat = Add<Chat>(Obj("Chat"));
        chat.chat_manager = chatPanel;
        // The input field sits under the chat panel, which starts inactive, so Host's type command
        // can reach it only once the panel is active and the field has the focus.
        chat.chat = Add<TMP_InputField>(Obj("ChatInput", chatPanel.transform));
        chat.chat_text = Text("ChatText");
        chat.Tofu = tofu;
        chat.Bocolui = broccoli;
        chat.Carrot = carrot;
        chat.small_xp = xp;
        chat.big_xp = bigxp;

        var aura = Sprite("Aura");
        // Red with alpha 0, so the aura starts fully transparent.
        aura.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
        Add<DamageAura>(Obj("DamageAura")).Aura = aura;

        var sound = Obj("SoundFXObject", held);
        Add<AudioSource>(sound);
        // soundFXObject is a private field of SoundFXManager, so Field sets it by reflection; the
        // value is the AudioSource on the template under `held`.
        Field(Add<SoundFXManager>(Obj("SoundFXManager")), "soundFXObject", sound.GetComponent<AudioSource>());
        Add<DiscordController>(Obj("DiscordController"));
    }

    /// <summary>
    /// Makes an XP drop at the root at (0, -300), with a 0.3 radius collider, the player reference
    /// and a 0.2 second pickup clip.
    /// </summary>
    static GameObject Xp(string name, GameObject player)
    {
        var xp = Sprite(name, null, 0, -300);
        var ai = Collider<XpAI>(xp, 0.3f, "Untagged");
        ai.player = player;
        ai.XpPickup = Clip("xp", 0.2f);
        return xp;
    }

    /// <summary>
    /// Sets three public fields by name on the attack script: LootBoxDamage and BigLootBoxDamage
    /// get "hit" clips and EnemyHurt gets a "hurt" clip, each 0.3 seconds. GetField returns null
    /// when the script has no such public field, and SetValue then throws, so every script passed
    /// here must declare all three.
    /// </summary>
    static void Hits(MonoBehaviour attack)
    {
        foreach (var (field, clip) in new[] { ("LootBoxDamage", "hit"), ("BigLootBoxDamage", "hit"), ("EnemyHurt", "hurt") })
            attack.GetType().GetField(field).SetValue(attack, Clip(clip, 0.3f));
    }

    /// <summary>
    /// OnLowQuality is added before the object is deactivated; the particle system is added last
    /// and returned.
    /// </summary>
    static ParticleSystem Particles(string name)
    {
        var go = Obj(name);
        Add<OnLowQuality>(go);
        go.SetActive(false);
        return Add<ParticleSystem>(go);
    }

    /// <summary>
    /// Puts the enemy under `held` with a 0.5 radius collider holding script T, then the follow,
    /// rotation and trail parts. The snow trail is a child deactivated after its particle system is
    /// attached, and OnGameFinish is added last.
    /// </summary>
    static GameObject Enemy<T>(string name, string tag, Transform held, GameObject player) where T : Component, new()
    {
        var enemy = Sprite(name, held);
        Collider<T>(enemy, 0.5f, tag);
        Add<MeleeFollow>(enemy).player = player;
        Add<Rotation>(enemy).player = player;
        var trail = Obj("SnowTrail", enemy.transform);
        Add<EnemyTrail>(enemy).snow_trail = Add<ParticleSystem>(trail);
        trail.SetActive(false);
        Add<OnGameFinish>(enemy);
        return enemy;
    }

    static TMP_Text Icon(string attack)
    {
        var icon = Sprite(attack + "Icon", null, 60, 60);
        return Text(attack + "Level", icon.transform);
    }
}
