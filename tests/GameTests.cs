/*
 * Drives the game through Program's commands and direct engine frames, checking which objects are
 * shown and what their texts and sliders read, from the menu through the intro, play, the end
 * screen and escape. Each test begins with Program.Start, which rebuilds the start menu, because
 * engine state is static. Sip sets the meter, presses space and runs one zero-length frame, so
 * scripts see the key while engine time stays put.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static Vacuum Play(bool typed = true)
    {
        Program.Start();
        Program.Do("Menu OnNewGameButtonPressed");
        Program.Do("Intro OnSkipButtonPressed");
        if (typed)
        {
            // Ten seconds outlasts the intro panel, which the typing test finds gone in under
            // nine.
            Program.Do("wait 10");
        }
        return Program.Find("Vacuum").GetComponent<Vacuum>();
    }

    static void Sip(Vacuum vacuum, float strength)
    {
        vacuum.VacuumSlider.value = strength;
        Input.KeysDown.Add(KeyCode.Space);
        Engine.Frame(0);
    }

    static bool Shown(string name) => Program.Find(name) != null;

    [Fact]
    public void MenuOpensAndClosesCreditsQuitsAndStartsTheGame()
    {
        Program.Start();
        Program.Do("Menu OnCreditsButtonPressed");
        Assert.True(Shown("CreditsText"));
        Program.Do("escape");
        Assert.False(Shown("Credits"));
        Program.Do("Menu OnQuitButtonPressed");
        Assert.True(Application.Quitting);
        // Quitting stays set, but only Main's loop reads it, so commands still run.
        Program.Do("Menu OnNewGameButtonPressed");
        Assert.Equal("MainMenuScene", SceneManager.Loaded);
    }

    [Theory]
    [InlineData("Intro OnSkipButtonPressed")]
    [InlineData("wait 0.2")]
    public void IntroEndsBySkipOrAfter44Seconds(string line)
    {
        Program.Start();
        Program.Do("Menu OnNewGameButtonPressed");
        // 878 frames leave the video just short of 44 seconds, and "wait 0.2" adds 4 more frames
        // and passes it.
        Program.Do("wait 43.9");
        Assert.True(Shown("Video"));
        Program.Do(line);
        Assert.Equal(new[] { false, false, true, true }, new[] { "Video", "Skip", "Game", "IntroPanel" }.Select(Shown));
    }

    [Fact]
    public void IntroTextTypesLetterByLetterThenPlayBegins()
    {
        var vacuum = Play(false);
        var text = Program.Find("IntroText").GetComponent<Text>();
        Assert.Equal("H", text.text);
        Program.Do("wait 0.3");
        Assert.Equal("He", text.text);
        // A space while the intro types leaves the milk untouched.
        Program.Do("space");
        Assert.Equal(100, vacuum.Glass.MilkAmount);
        Program.Do("wait 8");
        Assert.False(Shown("IntroPanel"));
        Program.Do("space");
        Assert.True(vacuum.Glass.MilkAmount < 100);
    }

    [Fact]
    public void MeterRisesFasterPastThreeQuartersAndTurnsAtBothEnds()
    {
        var meter = Play(false).VacuumSlider;
        meter.value = 0;
        // Starting from 0 at 0.25 s a frame, the 11th and 12th readings show the meter at 10
        // turning down, and the last two show it at 0 turning up.
        var seen = Enumerable.Range(0, 32).Select(i =>
        {
            Engine.Frame(0.25f);
            return meter.value;
        }).ToList();
        Assert.Equal(new[] { 0.5f, 1, 2 }, seen.Take(3));
        Assert.Equal(new[] { 10, 9.5f }, seen.Skip(10).Take(2));
        Assert.Equal(new[] { 0, 0.5f }, seen.Skip(30));
    }

    [Fact]
    public void SipTakesStrengthFromMilkAndTheRestFromSediment()
    {
        var vacuum = Play();
        var sediment = vacuum.Glass.ParticleAmount;
        Sip(vacuum, 3);
        Assert.Equal("97%", vacuum.MilkText.text);
        // The meter's other 7 comes from the sediment, shown as a percent of the glass's starting
        // amount.
        Assert.Equal(100 * (sediment - 7) / sediment + "%", vacuum.ParticleText.text);
    }

    [Fact]
    public void EmptyingEitherScoresAndAfterTenLevelsTheEndScreenTypesTheTotal()
    {
        var vacuum = Play();
        Sip(vacuum, 3);
        // With 6 left, this sip's 7 empties the sediment, which scores, raises the level and
        // refills the glass.
        vacuum.Glass.ParticleAmount = 6;
        Sip(vacuum, 3);
        Assert.Equal("score: 3", vacuum.ScoreText.text);
        Assert.Equal("level 2", vacuum.LevelText.text);
        Assert.Equal(100, vacuum.Glass.MilkAmount);
        // Emptying the milk next must add 100 less the new glass's sediment to the score of 3.
        var total = 103 - (int)vacuum.Glass.ParticleAmount;
        vacuum.Glass.MilkAmount = 2;
        Sip(vacuum, 3);
        Assert.Equal("score: " + total, vacuum.ScoreText.text);
        // Eight more emptied glasses reach the end screen, and the total checked later shows they
        // add nothing.
        for (var level = 3; level <= 10; level++)
        {
            Assert.False(Shown("EndOfGame"));
            vacuum.Glass.ParticleAmount = 0;
            Sip(vacuum, 3);
        }
        Assert.True(Shown("EndOfGame"));
        // Six seconds lets the end text type the total, and two more return to the start menu.
        Program.Do("wait 6");
        Assert.Equal("Total score: " + total, vacuum.EndText.text);
        Program.Do("wait 2");
        Assert.Equal("StartMenu", SceneManager.Loaded);
    }

    [Fact]
    public void EscapeDuringPlayGoesBackToTheMenu()
    {
        Play();
        Program.Do("escape");
        Assert.Equal("StartMenu", SceneManager.Loaded);
    }

    [Fact]
    public void ClickingTheCatTogglesItsEyes()
    {
        Play(false);
        Program.Do("Cat OnMouseDown");
        Assert.False(Shown("OpenEyes"));
        Program.Do("Cat OnMouseDown");
        Assert.True(Shown("OpenEyes"));
    }

    [Theory]
    [InlineData(0, 90)]
    [InlineData(9, 0)]
    public void RefilledGlassHoldsTheSedimentOfItsDifficulty(int difficulty, int least)
    {
        var glass = Play(false).Glass;
        glass.level.Difficulty = difficulty;
        // Difficulty 0 keeps every refill's sediment within 90 to 100, and difficulty 9 keeps it
        // within 0 to 10; 50 refills give the random amount room to stray.
        for (var i = 0; i < 50; i++)
        {
            glass.SetAmounts();
            Assert.Equal(100, glass.MilkAmount);
            Assert.InRange(glass.ParticleAmount, least, least + 10);
        }
    }
}
