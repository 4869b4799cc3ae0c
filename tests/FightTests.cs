using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class FightTests : Play
{
    static NdMapGenerator Map => Find("MapGenerator").GetComponent<NdMapGenerator>();
    static EnemyManager Enemies => Find("EnemyManager").GetComponent<EnemyManager>();
    static Transform Player => Find("player").transform;

    static GameObject Spawn(GameObject prefab, Vector3 at)
    {
        var o = Object.Instantiate(prefab, at, Quaternion.identity);
        o.SetActive(true);
        return o;
    }

    static GameObject[] Clones(params string[] names) => names.SelectMany(n => All(n + "(Clone)")).ToArray();

    // Levels up and takes the given upgrade on the first card.
    void Choose(int category, int type)
    {
        Movement.xpcount = 1000;
        Run("wait 0.04");
        Movement.xpcount = 0;
        Movement.UpgradeCategory1 = category;
        Movement.UpgradeType1 = type;
        Run("wait 0.02", "click Upgrade1");
    }

    [Fact]
    public void WavesComeAfterTheWarningAndTheirEnemiesChaseAndHitThePlayer()
    {
        Battle(speed: "Fast");
        Movement.defence = 4;
        Assert.Contains("Wave: You have 20 seconds to prepare!", Run("wait 2.1", "show"));
        for (int i = 0; i < 1000 && Clones("tofu", "broccoli").Length == 0; i++) Run("wait 0.02");
        Assert.Equal(1, EnemyManager.waves);
        Assert.InRange(TimeManager.time, 20, 20.1);
        var enemy = Clones("tofu", "broccoli").Single();
        float distance = Vector3.Distance(enemy.transform.position, Player.position);
        Assert.True(distance >= 25);
        Run("wait 1");
        Assert.Equal(distance - 6, Vector3.Distance(enemy.transform.position, Player.position), 1);
        Assert.Equal(Player.position.x > enemy.transform.position.x, enemy.transform.localScale.x < 0);
        Assert.Contains("Wave: Wave 1", Run("show"));

        for (int i = 0; i < 1500 && Movement.health == 100; i++) Run("wait 0.02");
        Assert.Equal(94, Movement.health);
        Movement.defence = 1000;
        for (int i = 0; i < 60 && Clones("carrot").Length == 0; i++) Survive(0.5f);
        Assert.NotEmpty(Clones("carrot"));
        Assert.True(Clones("tofu", "broccoli", "carrot").Length >= 5);
    }

    [Fact]
    public void OrbsOrbitThePlayerAndHurtWhatTheyTouch()
    {
        Battle();
        var orb = All("Orb").Single().transform;
        var pivot = Player.position + new Vector3(0, 0.5f, 0);
        var before = orb.position;
        Run("wait 0.3");
        Assert.Equal(1.2f, Vector3.Distance(orb.position, pivot), 2);
        Assert.Equal(1.2f * 2 * System.MathF.Sin(240 * 0.3f / 2 * System.MathF.PI / 180), Vector3.Distance(orb.position, before), 2);

        var barrel = Spawn(Map.barrel, pivot + (orb.position - pivot) * 1.2f).GetComponent<BarrelAI>();
        Run("wait 0.04");
        Assert.Contains(barrel.health, new[] { 40f, 30f });
        Assert.Equal(0.7f, barrel.GetComponent<SpriteRenderer>().material.color.a);
        Run("wait 0.4");
        Assert.Equal(1f, barrel.GetComponent<SpriteRenderer>().material.color.a);

        // Enemies at MeleeFollow's range above and below the player are both hit at each turn.
        var tofu = new[] { 1, -1 }.Select(y => Spawn(Enemies.tofu, Player.position + new Vector3(0, y, 0))).ToArray();
        Run("wait 3");
        Assert.All(tofu, t => Assert.True(t == null));
    }

    [Theory]
    [InlineData(3, "dagger(Clone)", 3f)]
    [InlineData(4, "shot(Clone)", 28f)]
    [InlineData(5, "lavadrop(Clone)", 0.6f)]
    [InlineData(7, "FireRing", 1.5f)]
    [InlineData(8, "CandyExplosion(Clone)", 20f)]
    public void UnlockedAttacksAppearOnTheirCooldownAndHurtBarrels(int category, string attack, float damage)
    {
        Battle();
        Player.position = new Vector3(0, 200, 0);
        AttackController.OrbitDamage = 0; // the orb may touch the barrel first
        Choose(category, 1);
        GameObject hit = null;
        for (int i = 0; i < 500 && hit == null; i++)
        {
            Run("wait 0.02");
            hit = All(attack).FirstOrDefault();
        }
        Assert.NotNull(hit);
        var barrel = Spawn(Map.barrel, hit.transform.position).GetComponent<BarrelAI>();
        for (int i = 0; i < 50 && barrel.health == 50; i++) Run("wait 0.02");
        Assert.Contains(System.MathF.Round(50 - barrel.health, 2), new[] { damage, damage * 2 });
    }

    [Fact]
    public void BarrelsAndEnemiesDropXpThatTheMagnetBringsIn()
    {
        Battle();
        Player.position = new Vector3(0, 200, 0);
        var barrel = Spawn(Map.barrel, new Vector3(20, 200, 0));
        barrel.GetComponent<BarrelAI>().health = 0;
        Run("wait 0.04");
        Assert.True(barrel == null);
        Assert.InRange(Clones("xp").Length + 5 * Clones("bigxp").Length, 5, 8);
        foreach (var xp in Clones("xp", "bigxp")) Object.Destroy(xp);

        var tofu = Spawn(Enemies.tofu, new Vector3(-20, 200, 0));
        tofu.GetComponent<TofuAI>().health = 0;
        Run("wait 0.04");
        Assert.Single(Clones("xp"));

        var carrot = Spawn(Enemies.carrot, new Vector3(-40, 200, 0)).GetComponent<CarrotAI>();
        var shield = carrot.carrot_shield;
        carrot.health = 35;
        Run("wait 0.04");
        Assert.True(shield == null);
        Assert.Equal(60, carrot.health);
        carrot.health = 0;
        Run("wait 0.04");
        Assert.Equal(1 + 4, Clones("xp").Length);

        Movement.xpcount = 0;
        var near = Spawn(Movement.xp, Player.position + new Vector3(1.4f, 0, 0));
        var far = Spawn(Movement.xp, Player.position + new Vector3(0, 3, 0));
        Run("wait 0.5");
        Assert.True(near == null);
        Assert.Equal(2, Movement.xpcount);
        Assert.True(far != null);
        Spawn(Movement.bigxp, Player.position);
        Run("wait 0.04");
        Assert.Equal(2, Movement.LevelCounter);
        Assert.Equal(2 + 10 - 10, Movement.xpcount);
    }

    [Fact]
    public void LevelUpPausesOnThreeCardsAndTheChosenOneApplies()
    {
        Battle();
        Movement.xpcount = 10;
        Run("wait 0.06");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, Movement.LevelCounter);
        var cards = new[] { (Movement.UpgradeCategory1, Movement.UpgradeType1), (Movement.UpgradeCategory2, Movement.UpgradeType2), (Movement.UpgradeCategory3, Movement.UpgradeType3) };
        Assert.Equal(3, cards.Distinct().Count());
        var screen = Run("show");
        for (int n = 1; n <= 3; n++)
        {
            Assert.Contains($"Title{n}: ", screen);
            Assert.Contains($"Description{n}: ", screen);
        }
        Movement.UpgradeCategory2 = 1;
        Movement.UpgradeType2 = 1;
        Assert.Contains("Title2: Max Health", Run("wait 0.02", "show"));
        Run("click Upgrade2");
        Assert.Equal(120, Movement.maxhealth);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("Upgrade1"));
        Assert.Contains("Xp: Xp: 0/11", Run("wait 0.02", "show"));

        Choose(3, 1);
        Assert.Contains("DaggerLevel: 1", Run("wait 0.02", "show"));
        Assert.Equal(Find("OrbIcon").transform.position.x + Screen.width / 25.5f, Find("DaggerIcon").transform.position.x, 2);
    }

    [Fact]
    public void UpgradeCardsStayWithinTheirCapsAndDiffer()
    {
        var caps = new Dictionary<(int, int), int>
        {
            [(1, 4)] = 14, [(1, 5)] = 12, [(1, 7)] = 10, [(2, 1)] = 5, [(2, 2)] = 4, [(2, 3)] = 3, [(2, 4)] = 2,
            [(3, 1)] = 1, [(3, 2)] = 4, [(3, 3)] = 2, [(3, 4)] = 4, [(3, 5)] = 4, [(4, 1)] = 1, [(4, 2)] = 4, [(4, 3)] = 4,
            [(4, 4)] = 3, [(4, 5)] = 3, [(5, 1)] = 1, [(5, 2)] = 4, [(5, 3)] = 6, [(5, 4)] = 4, [(6, 1)] = 3, [(6, 2)] = 3,
            [(7, 1)] = 1, [(7, 2)] = 6, [(7, 3)] = 4, [(7, 4)] = 4, [(8, 1)] = 1, [(8, 2)] = 5, [(8, 3)] = 4, [(8, 4)] = 3, [(8, 5)] = 2,
        };
        Battle();
        foreach (var ((category, type), cap) in caps.Where((_, i) => i % 2 == 0)) Upgrading.upg[category, type] = cap;
        for (int round = 0; round < 40; round++)
        {
            Movement.xpcount = 1000;
            Run("wait 0.04");
            var cards = new[] { (Movement.UpgradeCategory1, Movement.UpgradeType1), (Movement.UpgradeCategory2, Movement.UpgradeType2), (Movement.UpgradeCategory3, Movement.UpgradeType3) };
            Assert.Equal(3, cards.Distinct().Count());
            foreach (var card in cards)
                Assert.True(!caps.TryGetValue(card, out var cap) || Upgrading.upg[card.Item1, card.Item2] < cap, $"card {card} past its cap");
            Run("click Upgrade" + (round % 3 + 1));
        }
        Assert.All(caps, c => Assert.InRange(Upgrading.upg[c.Key.Item1, c.Key.Item2], 0, c.Value));
    }

    [Fact]
    public void DamageLessDefenceNeverHealsAndTheAuraFollowsIt()
    {
        Battle();
        Movement.health = 50;
        Movement.defence = 15;
        Movement.TakeDamage(10);
        Assert.Equal(50, Movement.health);
        Assert.Equal(0, Movement.Damage_aura);

        Movement.defence = 0;
        Movement.TakeDamage(20);
        Assert.Equal(30, Movement.health);
        var aura = Find("Aura").GetComponent<SpriteRenderer>();
        Run("wait 0.02");
        Assert.Equal(0.40f, aura.color.a, 2);
        Run("wait 1.6");
        Assert.InRange(aura.color.a, 0.19f, 0.21f);
    }

    [Fact]
    public void ApplesHealATenthWithParticlesButNotAtFullHealth()
    {
        Battle();
        Player.position = new Vector3(0, 200, 0);
        var full = Spawn(Map.apple, Player.position);
        Run("wait 0.1");
        Assert.Equal(Vector3.one, full.transform.localScale);
        Object.Destroy(full);

        Movement.health = 50;
        var apple = Spawn(Map.apple, Player.position);
        var particles = apple.GetComponent<AppleAI>().HealthGainParticles;
        Run("wait 0.04");
        Assert.Equal(60, Movement.health, 0);
        Assert.True(particles.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), apple.transform.localScale);
        Run("wait 2");
        Assert.True(apple == null);

        Movement.health = 95;
        Spawn(Map.apple, Player.position);
        Run("wait 0.04");
        Assert.Equal(100, Movement.health);
    }

    [Fact]
    public void SoundEffectsSpawnASourceThatGoesAfterItsClip()
    {
        Battle();
        Player.position = new Vector3(0, 200, 0);
        Spawn(Map.barrel, new Vector3(20, 200, 0)).GetComponent<BarrelAI>().health = 0;
        Run("wait 0.02");
        var source = Clones("SoundFXObject").Single().GetComponent<AudioSource>();
        Assert.Equal("barrel", source.clip.name);
        Assert.Equal(2f, source.volume);
        Run("wait 0.5");
        Assert.True(source == null);
    }

    [Fact]
    public void NightComesAfterEightWavesWithTougherEnemiesAndDimmerLight()
    {
        Battle(speed: "Fast");
        Movement.defence = 1000;
        var sun = Find("Sun").transform;
        var light = Find("DayNightCycle").GetComponent<DayNightCycleManager>();
        Survive(50);
        Assert.True(sun.position.y > 100 && sun.position.x < 2000);
        Assert.True(DayNightCycleManager.time);
        var day = Spawn(Enemies.tofu, new Vector3(0, 200, 0)).GetComponent<TofuAI>();
        Run("wait 0.02");
        Assert.Equal(20, day.health);
        Survive(111);
        Assert.False(DayNightCycleManager.time);
        var night = Spawn(Enemies.tofu, new Vector3(0, 200, 0)).GetComponent<TofuAI>();
        Run("wait 0.02");
        Assert.Equal(30, night.health);
        Survive(20);
        Assert.InRange(light.Sun.color.g, 0f, 0.6f);
        Assert.True(light.Sun.intensity > 0.5f);
        Survive(20);
        Assert.InRange(light.map.intensity, 0.1f, 0.4f);
    }

    [Fact]
    public void DiscordShowsPlayingSingleplayer()
    {
        Battle();
        Run("wait 0.1");
        Assert.Equal("Playing Singleplayer", Find("DiscordController").GetComponent<DiscordController>().discord.GetActivityManager().Current.State);
    }

    [Fact]
    public void LowQualitySwitchesHeavyDecorationsOff()
    {
        Battle(quality: "Low");
        Run("wait 0.1");
        Assert.Empty(Clones("torch"));
        Assert.Equal(21, Engine.Objects.Count(o => o.name == "torch(Clone)"));
        Assert.Null(Find("DefaultParticles"));
    }
}
