using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    static int Count(string name) => All(name + "(Clone)").Length;

    static int Marked() => NdMapGenerator.Decorations.Cast<int>().Count(v => v == 1);

    [Fact]
    public void GrassMapHasWallsBarrelsApplesGrassLeavesAndOneEgg()
    {
        Battle("Grass");
        Assert.Equal(188, Count("wall"));
        Assert.Equal(648, Count("verticalwall"));
        Assert.Equal(73, Count("barrel") + Count("barrel2"));
        Assert.InRange(Count("barrel2"), 0, 20);
        Assert.Equal(15, All("apple(Clone)").Count(a => a.transform.position.z == 10));
        Assert.Equal(181, Enumerable.Range(1, 4).Sum(i => Count("stone" + i)));
        Assert.Equal(21, Count("torch"));
        Assert.Equal(2301, new[] { "grass1", "grass2", "grass3", "grass4", "smallgrass1", "smallgrass2", "smallgrass3" }.Sum(Count));
        Assert.Equal(26, Count("leaf1") + Count("leaf2"));
        Assert.Equal(1, Count("egg"));
        Assert.Equal(0, Count("ice1") + Count("ice2") + Count("ice3"));
        Assert.Empty(All("snowcap"));
        Assert.True(Find("DefaultParticles").activeSelf);

        // One apple grows at the start, the next after 30 s at level 1.
        Assert.Single(All("apple(Clone)"), a => a.transform.position.z < 0);
        Run("wait 30.1");
        Assert.Equal(2, All("apple(Clone)").Count(a => a.transform.position.z < 0));
    }

    [Fact]
    public void SnowMapTurnsWhiteWithSnowIceAndMoreStones()
    {
        Battle("Snow");
        Assert.Equal(Color.white, Find("map").GetComponent<SpriteRenderer>().color);
        Assert.NotNull(Find("SnowParticles"));
        Assert.True(Find("MapGenerator").GetComponent<NdMapGenerator>().snow_trail.gameObject.activeSelf);
        Assert.Equal(2001, Count("ice1") + Count("ice2") + Count("ice3"));
        Assert.Equal(301, Enumerable.Range(1, 5).Sum(i => Count("snowflake" + i)));
        Assert.Equal(331, Enumerable.Range(1, 4).Sum(i => Count("stone" + i)));
        Assert.Equal(331, All("snowcap").Length);
        Assert.Equal(61, Count("torch"));
        Assert.Equal(0, Count("grass1") + Count("leaf1") + Count("egg"));
    }

    [Fact]
    public void EachNewGameMarksOnlyItsOwnMap()
    {
        Battle();
        int first = Marked();
        Run("click Pause", "click Exit");
        Battle();
        Assert.InRange(Marked(), first * 0.9, first * 1.1);
    }

    [Fact]
    public void PlayerMovesDashesAndTheCameraFollowsInsideTheBorder()
    {
        Battle();
        var player = Find("player").transform;
        float x = player.position.x;
        Run("move 1 0", "wait 1");
        Assert.Equal(x + 10, player.position.x, 1);
        Assert.True(Find("PlayerEyes").activeSelf);

        x = player.position.x;
        Run("key Space", "wait 0.18");
        Assert.Equal(x + 20 * 0.2f, player.position.x, 1);
        var bar = Find("DashBar").GetComponent<RectTransform>();
        Run("wait 0.1");
        Assert.InRange(bar.sizeDelta.x, 0, 5);
        Run("wait 3");
        Assert.InRange(bar.sizeDelta.x, 40, 45);

        Run("move 0 1", "wait 0.1");
        Assert.True(Find("PlayerBack").activeSelf);
        Assert.Null(Find("PlayerEyes"));

        player.position = new Vector3(195, 0, 0);
        Run("move 1 0", "wait 0.1");
        Assert.Equal(189.75f, Find("Main Camera").transform.position.x);

        Run("key Slash");
        x = player.position.x;
        Run("wait 0.5");
        Assert.Equal(x, player.position.x);
    }

    [Fact]
    public void HudShowsBarsTextsStatsAndAttackIcons()
    {
        Battle();
        var screen = Run("wait 1", "show");
        foreach (var line in new[] { "Xp: Xp: 0/10", "Level: 1", "Hp: 100", "FPS: 50 fps", "OrbLevel: 1", "Stats: Speed: 10m/s" })
            Assert.Contains(line, screen);
        var player = Find("player").transform.position;
        Assert.Contains($"Coords: X: {System.Math.Round((decimal)player.x)}  Y: {System.Math.Round((decimal)player.y)}", screen);
        Assert.Contains("Time: 1", screen);
        Assert.DoesNotContain("DaggerLevel", screen);

        Movement.health = 50;
        Movement.xpcount = 5;
        Run("wait 0.02");
        Assert.InRange(Find("HpBar").transform.localScale.x, 0.5f, 0.52f);
        Assert.Equal(0.5f, Find("XpBar").transform.localScale.x);

        var panel = Find("StatsPanel").transform;
        float x = panel.position.x;
        Run("hover StatsPanel", "wait 0.5");
        Assert.Equal(x + 280 * Screen.width / 2560, panel.position.x, 2);
        Run("leave StatsPanel", "wait 0.5");
        Assert.Equal(x, panel.position.x, 2);
    }

    [Fact]
    public void PauseFreezesTimeAndShowsTheRun()
    {
        Battle();
        Run("wait 4.5", "click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Survived: High Score: 5 seconds and 0 waves", Run("wait 2", "show"));
        Assert.Equal("5", Text("Time"));
        Assert.True(Find("BackgroundBlack").activeSelf);

        Run("click Info");
        Assert.Contains("FullStatsText: Candy Bomb Damage: 20", Run("show"));
        Run("click Info");
        Assert.DoesNotContain("FullStatsText", Run("show"));

        Run("click Resume", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PauseMenu"));
        Assert.Equal("6", Text("Time"));

        Run("click Pause", "click Exit");
        Assert.Equal("Main Screen", Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DeathShowsTheMessageSavesTheBestAndReturnsToTheMenu()
    {
        Battle();
        PlayerPrefs.SetInt("hightime", 0);
        var tofu = Object.Instantiate(Find("EnemyManager").GetComponent<EnemyManager>().tofu, new Vector3(50, 50, 0), Quaternion.identity);
        tofu.SetActive(true);
        Run("wait 4.5");
        Movement.TakeDamage(1000);
        Run("wait 0.1");
        Assert.Equal("You died! Better luck next time.\nSurvived for: 0 waves", Text("Message"));
        Assert.Equal(new Vector3(0, -348, 0), Find("Main Camera").transform.position);
        Assert.True(tofu == null);
        Assert.Equal(5, PlayerPrefs.GetInt("hightime"));

        Run("wait 6.8");
        Assert.Equal("Battle1", Engine.SceneName);
        Run("wait 0.2");
        Assert.Equal("Main Screen", Engine.SceneName);
        Assert.Contains("HighScore: High Score:  5 seconds and 0 waves", Run("show"));
    }
}
