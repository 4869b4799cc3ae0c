/*
 * Each test drives the menu scenes through Play's command interpreter, then checks scene names,
 * printed screen text, component state and saved preferences. Several tests share static game
 * fields and the temp prefs file, so a test sets those values itself before it reads them. Restart
 * starts the program again on the same prefs to show what persists.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuGoesToItsScenesOpensLinksAndQuits()
    {
        Assert.Contains("Version: V0.1.0 Alpha", Run("show"));
        Run("click Customize");
        Assert.Equal("Customize", Engine.SceneName);
        Run("click Back", "click Credits");
        Assert.Equal("Credits", Engine.SceneName);
        Run("click Back", "click Play");
        Assert.Equal("NewGame", Engine.SceneName);
        Run("click Back");
        // Run returns only what the commands printed, so the Discord click must print exactly this
        // open line and nothing else; Trim drops the trailing newline.
        Assert.Equal("open https://discord.com/invite/example", Run("click Discord").Trim());
        // UpdateInfo works as a toggle, so the first click shows the notes and the second hides
        // them.
        Run("click UpdateInfo");
        Assert.Contains("UpdateNotes:", Run("show"));
        Run("click UpdateInfo");
        Assert.DoesNotContain("UpdateNotes:", Run("show"));
        Run("click Exit");
        Assert.False(host.Running);
    }

    [Fact]
    public void HighScoreLineShowsOnceAGameWasStarted()
    {
        // The plays count is static and outlives a Restart, so it is zeroed first; with no game
        // started, the high-score line stays hidden even though scores are saved.
        NewGameButtons.plays = 0;
        Restart();
        PlayerPrefs.SetInt("highscore", 2);
        PlayerPrefs.SetInt("hightime", 95);
        Assert.DoesNotContain("HighScore", Run("wait 0.1", "show"));
        // Plays is raised without restarting, and after the short wait the line appears, so the
        // screen must re-read plays and the prefs while it is open.
        NewGameButtons.plays = 1;
        Assert.Contains("HighScore: High Score:  95 seconds and 2 waves", Run("wait 0.1", "show"));
        PlayerPrefs.SetInt("highscore", 1);
        // A count of one must print the singular "wave"; removing \r lets the check pass with
        // either line ending.
        Assert.Contains("and 1 wave\n", Run("wait 0.1", "show").Replace("\r", ""));
    }

    [Fact]
    public void ResetBringsBackTheClassicSkinAndClearsTheScores()
    {
        Run("click Customize", "click Burned", "click Back");
        PlayerPrefs.SetInt("highscore", 7);
        // Reset must clear the saved scores and drop the Burned pick, so Customize shows the
        // classic name and a red body.
        Run("click Reset", "click Customize", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("Neutral Classic Mallow", Text("SkinName"));
        Assert.Equal(new Color(1, 0, 0), Find("Mallow").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void CustomizeSavesTheSkinAndShowsIt()
    {
        Run("click Customize", "click Happy", "click Frokified", "wait 0.1");
        Assert.Contains("SkinName: Happy Frokified Mallow", Run("show"));
        var green = new Color(0.4f, 0.8f, 0.3f);
        Assert.Equal(green, Find("SkinName").GetComponent<TMP_Text>().color);
        Assert.Equal(green, Find("Mallow").GetComponent<SpriteRenderer>().color);
        Assert.Equal("Happy", Find("MallowFace").GetComponent<SpriteRenderer>().sprite.name);
        // Raw sets the name colour back to white; after a Restart, the saved face and the Raw body
        // must load again.
        Run("click Raw", "wait 0.1");
        Assert.Equal(Color.white, Find("SkinName").GetComponent<TMP_Text>().color);

        Restart().Run("click Customize");
        Run("wait 0.1");
        Assert.Equal("Happy Raw Mallow", Text("SkinName"));
        Run("click Back");
        Assert.Equal("Main Screen", Engine.SceneName);
    }

    [Fact]
    public void NewGameSettingsMoveTheSelectorsAndStartResetsTheRun()
    {
        Run("click Play", "click Snow", "click Low", "click Fast");
        // Each selector moves to the x of the button picked in its row: Snow gives 60 and Grass
        // -40, Low gives -40, Fast 160, Medium 60 and Slow -40.
        Assert.Equal(new Vector2(60, -50), Find("MapSelector").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-40, -50), Find("QualitySelector").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(160, -50), Find("SpeedSelector").GetComponent<RectTransform>().anchoredPosition);
        Run("click Slow");
        // Slow sets 40 wave times, while Fast gives 20 in the battle.
        Assert.Equal(40, EnemyManager.wavetimes);
        Assert.Equal(new Vector2(-40, -50), Find("SpeedSelector").GetComponent<RectTransform>().anchoredPosition);
        Run("click Grass", "click High", "click Medium");
        Assert.Equal(new Vector2(-40, -50), Find("MapSelector").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(60, -50), Find("SpeedSelector").GetComponent<RectTransform>().anchoredPosition);

        Run("click Fast", "click Snow");
        // Start must zero the xp count left from an earlier run.
        Movement.xpcount = 8;
        Run("click Start");
        Assert.Equal("Loading", Engine.SceneName);
        Assert.Equal(0, Movement.xpcount);
        Run("wait 2");
        Assert.Equal("Battle1", Engine.SceneName);
        Assert.Equal(20, EnemyManager.wavetimes);
        Assert.Equal(1, NewGameButtons.map_type);
    }

    [Theory]
    [InlineData("High", 1.2, 1.8)]
    [InlineData("Low", 0.6, 1.2)]
    public void LoadingCyclesItsDotsThenOpensTheBattle(string quality, double earliest, double latest)
    {
        Run("click Play", "click " + quality, "click Start");
        Assert.Equal("Loading.", Text("Loading"));
        // Each wait must print nothing, so the empty output joined to the label equals the
        // expected dot count.
        Assert.Equal("Loading..", Run("wait 0.2") + Text("Loading"));
        Assert.Equal("Loading...", Run("wait 0.18") + Text("Loading"));
        Assert.Equal("Loading.", Run("wait 0.18") + Text("Loading"));
        double waited = 0.58;
        // The loop polls in 0.02 s steps up to 3 s, so a stuck Loading scene fails the assert
        // instead of hanging; the 0.05 slack covers the polling step.
        while (Engine.SceneName == "Loading" && waited < 3)
        {
            Run("wait 0.02");
            waited += 0.02;
        }
        Assert.Equal("Battle1", Engine.SceneName);
        Assert.InRange(waited, earliest, latest + 0.05);
    }

    [Fact]
    public void VolumeSlidersSetTheMixer()
    {
        // Each slider writes its value unchanged to the mixer parameter of the same name.
        Run("slide MasterVolume -20", "slide SoundFxVolume -5", "slide MusicVolume -42.5");
        Assert.True(MenuScenes.Mixer.GetFloat("MasterVolume", out var master) && master == -20);
        Assert.True(MenuScenes.Mixer.GetFloat("SoundFxVolume", out var fx) && fx == -5);
        Assert.True(MenuScenes.Mixer.GetFloat("MusicVolume", out var music) && music == -42.5f);
    }

    [Fact]
    public void ButtonsGrowUnderThePointerEvenWhilePaused()
    {
        var play = Find("Play").transform;
        Run("hover Play", "wait 0.2");
        Assert.Equal(1.15f, play.localScale.x, 3);
        Assert.Equal(1.15f, play.localScale.y, 3);
        Run("leave Play", "wait 0.2");
        Assert.Equal(1f, play.localScale.x, 3);

        Battle();
        // With timeScale at 0 in the pause menu, Resume still grows, so the hover scaling must not
        // depend on game time.
        Run("click Pause", "hover Resume", "wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1.15f, Find("Resume").transform.localScale.x, 3);
    }
}
