using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests : Play
{
    static Transform Player => Find("player").transform;

    string Say(string command) => Run("key Slash", "type " + command, "key Return", "show");

    [Fact]
    public void ChatEchoesRunsTheHelpedCommandsAndFreezesThePlayer()
    {
        Battle();
        Assert.Contains("ChatText: * Type /help for help", Say("help"));
        Assert.Contains("ChatText: * hello", Run("key Return", "type hello", "key Return", "show"));
        float x = Player.position.x;
        Run("move 1 0", "wait 1");
        Assert.Equal(x, Player.position.x);
        Assert.DoesNotContain("ChatText", Run("wait 9", "show"));

        Assert.Contains("Coords: X: 10  Y: 20", Say("tp 10 20") + Run("wait 0.1", "show"));
        Say("spawn bigxp");
        Run("key Escape", "move 0 1", "wait 0.5");
        Assert.Equal(2, Movement.LevelCounter);
        Run("click Upgrade1", "move 0 0");

        Say("spawn tofu 3");
        var tofu = All("tofu(Clone)");
        Assert.Equal(3, tofu.Length);
        Assert.All(tofu, t => Assert.InRange(Vector3.Distance(t.transform.position, Player.position), 2.4f, 3.6f));
        Run("wait 0.5");
        Assert.All(tofu.Where(t => t != null), t => Assert.InRange(Vector3.Distance(t.transform.position, Player.position), 0.5f, 1.1f));
        Say("god true");
        Say("spawn carrot 10");
        Survive(10);
        Assert.False(Movement.Is_dead);
        Say("god false");
        Say("spawn carrot 10");
        Survive(20);
        Assert.True(Movement.Is_dead);

        Say("restart");
        Assert.Equal("Loading", Engine.SceneName);
        Run("wait 2");
        Assert.Equal("Battle1", Engine.SceneName);
        Assert.Equal(1, Movement.LevelCounter);
    }

    [Fact]
    public void RestartWhileTheCardsAreUpStartsARunThatLevelsUpAgain()
    {
        Battle();
        Say("spawn bigxp");
        Run("key Escape", "move 0 1", "wait 0.5", "move 0 0");
        Assert.True(Movement.IsUpgrading);
        Say("restart");
        Run("wait 3");
        Assert.Equal("Battle1", Engine.SceneName);
        Say("spawn bigxp");
        Run("key Escape", "move 0 1", "wait 0.5");
        Assert.Equal(2, Movement.LevelCounter);
        Assert.True(Movement.IsUpgrading);
    }

    [Fact]
    public void WrongCommandsAnswerWithAReasonAndChangeNothing()
    {
        Battle();
        var at = Player.position;
        foreach (var wrong in new[] { "spawn dragon", "spawn", "spawn tofu many", "spawn tofu 0", "god maybe", "tp 500 0", "tp 10", "fly" })
            Assert.Contains("ChatText: ! ", Say(wrong));
        Assert.Equal(at, Player.position);
        Assert.Empty(All("tofu(Clone)"));
        Movement.TakeDamage(30);
        Run("wait 0.02");
        Assert.InRange(Movement.health, 70, 71);
    }
}
