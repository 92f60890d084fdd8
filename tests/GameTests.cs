// The showcase, played through the example's levels and commands as a user plays it. One class:
// the engine stand-in is one game, so the tests run one after another.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor reloads the game before each one.
/// PlayerPrefs is not cleared by it, so any check on it relies on the path each test plays.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The second screen line on choose page 1, compared after Buttons has stripped the turn
    /// angles.
    /// </summary>
    const string Page1 = "buttons: ak_47_choose deagle_choose super90_choose m40_choose next_choose menu_choose";
    /// <summary>
    /// Collects every console line the game prints, such as sound lines, so Count can check them.
    /// Screens are not in it because Play returns them without printing.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Redirected before Start, so anything printed while the loading level runs lands in this
        // test's writer.
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// Runs commands through the same parser the console loop uses, then renders the screen once at
    /// the end, not after each command.
    /// </summary>
    static string Play(params string[] commands)
    {
        foreach (var command in commands)
            Program.Do(command);
        return Program.Screen();
    }

    static string Choose(string path)
    {
        // Each tag becomes a click, and each click is a press frame and a release frame of 0.01 s;
        // "weapons ak_47_choose" plays "click weapons" then "click ak_47_choose".
        return Play(path.Split(' ').Select(tag => "click " + tag).ToArray());
    }

    // A wait command as the example reads it, whatever this machine's culture.
    static string Wait(float seconds)
    {
        // With a comma-decimal culture, 0.16f would print as "0,16". Program.Do's invariant parse
        // without thousands separators rejects that, so the command would only print the help
        // line.
        return "wait " + seconds.ToString(CultureInfo.InvariantCulture);
    }

    static string Buttons(string screen)
    {
        // Takes line index 1, the buttons line, and drops each rotation suffix, so "ak_47_choose
        // (turned 1 deg)" compares as "ak_47_choose".
        return Regex.Replace(screen.Split(Environment.NewLine)[1], @" \(turned \d+ deg\)", "");
    }

    int Count(string line)
    {
        // Counts whole lines equal to the given one among everything printed since this test's
        // constructor ran.
        return output.ToString().Split(Environment.NewLine).Count(l => l == line);
    }

    [Fact]
    public void Start_LoadsProjectAndShowsTheMenu()
    {
        // With no animation or muzzle in play, the two HUD text lines close the screen with empty
        // texts.
        Assert.Equal(string.Join(Environment.NewLine, "background: background_menu", "buttons: weapons", "gunname: ", "shell: "), Program.Screen());
    }

    [Fact]
    public void Weapons_OpensChoosePage1()
    {
        var screen = Play("click weapons");
        Assert.Contains("background: background_choose_1" + Environment.NewLine, screen);
        Assert.Equal(Page1, Buttons(screen));
    }

    [Fact]
    public void Pages_NextPrecedingMenuAndBack()
    {
        var screen = Play("click weapons", "click next_choose");
        Assert.Contains("background: background_choose_2" + Environment.NewLine, screen);
        Assert.Equal("buttons: mp5_choose m14_choose miniuzi_choose p90_choose preceding_choose menu_choose", Buttons(screen));
        screen = Play("click preceding_choose");
        Assert.Contains("background: background_choose_1" + Environment.NewLine, screen);
        Assert.Equal(Page1, Buttons(screen));
        // Only the first two lines are checked; the HUD texts follow them.
        Assert.StartsWith("background: background_menu" + Environment.NewLine + "buttons: weapons" + Environment.NewLine, Play("click menu_choose"));
        screen = Play("click weapons", "click ak_47_choose", "click back_choose");
        Assert.Contains("background: background_choose_1" + Environment.NewLine, screen);
        Assert.Equal(Page1, Buttons(screen));
        // The empty HUD texts end the screen only when no animation or muzzle line follows them.
        Assert.EndsWith("gunname: " + Environment.NewLine + "shell: ", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("gun"));
    }

    [Theory]
    [InlineData("weapons ak_47_choose", 1, "ak47", "AK-47", 30)]
    [InlineData("weapons deagle_choose", 2, "deagle", "Desert Eagle", 7)]
    [InlineData("weapons super90_choose", 3, "super90", "Benelli Super 90", 4)]
    [InlineData("weapons m40_choose", 4, "m40", "M40", 5)]
    [InlineData("weapons next_choose mp5_choose", 5, "mp5", "MP5", 30)]
    [InlineData("weapons next_choose m14_choose", 6, "m14", "M14", 30)]
    [InlineData("weapons next_choose miniuzi_choose", 7, "miniuzi", "Mini-Uzi", 32)]
    [InlineData("weapons next_choose p90_choose", 8, "p90", "P90", 50)]
    public void ChoosingAGun_ShowsItsScreenNameAndRounds(string path, int number, string gun, string name, int rounds)
    {
        var screen = Choose(path);
        // Screen lists backgrounds, buttons, HUD texts, then animations, so the gun's animation
        // line comes right after the shell line.
        Assert.StartsWith(string.Join(Environment.NewLine, "background: background_ak47", "buttons: fire reload back_choose",
            "gunname: " + name, "shell: " + rounds + " / " + rounds, gun + ": still"), screen);
        Assert.Contains("muzzle_" + gun + "_position: off", screen);
        Assert.Equal(number, PlayerPrefs.GetInt("gun"));
    }

    [Theory]
    [InlineData("weapons ak_47_choose", "ak47", 0.15, 30, 1)]
    [InlineData("weapons next_choose mp5_choose", "mp5", 0.1, 30, 1)]
    [InlineData("weapons next_choose miniuzi_choose", "miniuzi", 0.1, 32, 2)]
    [InlineData("weapons next_choose p90_choose", "p90", 0.1, 50, 2)]
    public void AutomaticFire_SpendsRoundsWhileHeldStopsEmptyAndReloads(string path, string gun, float interval, int rounds, float reloadSeconds)
    {
        Choose(path);
        // Five intervals plus one frame, e.g. 5 * 0.15 + 0.01 = 0.76 s, which Wait rounds to 76
        // frames.
        var fiveRounds = Wait(5 * interval + Program.Frame);
        // The press itself is one more frame before the wait starts.
        var screen = Play("press fire", fiveRounds);
        Assert.Contains("shell: " + (rounds - 5) + " / " + rounds, screen);
        Assert.Contains(gun + ": shooting_" + gun, screen);
        Assert.Contains("muzzle_" + gun + "_position: on", screen);
        Assert.Equal(5, Count("sound: fire_" + gun));
        screen = Play("release", "wait 1");
        Assert.Contains("shell: " + (rounds - 5) + " / " + rounds, screen);
        Assert.Contains(gun + ": still", screen);

        // The hold lasts longer than a full magazine takes. The second press checks that an empty
        // gun shows no shooting animation. Count covers every fire sound since the test began, the
        // first five included.
        screen = Play("press fire", Wait(rounds * interval + 0.5f), "release", "press fire", "wait 0.5");
        Assert.Contains("shell: 0 / " + rounds, screen);
        Assert.Contains(gun + ": still", screen);
        Assert.Equal(rounds + 1, Count("sound: fire_" + gun));

        screen = Play("release", "click reload");
        Assert.Contains("shell: " + rounds + " / " + rounds, screen);
        Assert.Contains(gun + ": reload", screen);
        Assert.Equal(1, Count("sound: reload_" + gun));
        // Fire held during the reload spends nothing and leaves the reload animation playing.
        screen = Play("press fire", "wait 0.3", "release");
        Assert.Contains("shell: " + rounds + " / " + rounds, screen);
        Assert.Contains(gun + ": reload", screen);

        screen = Play(Wait(reloadSeconds), "press fire", fiveRounds);
        Assert.Contains("shell: " + (rounds - 5) + " / " + rounds, screen);
    }

    [Theory]
    [InlineData("weapons deagle_choose", "deagle", 7, 1, 0, "deagle: reload")]
    [InlineData("weapons next_choose m14_choose", "m14", 30, 0.25, 1, "m14: reloading_m14")]
    [InlineData("weapons m40_choose", "m40", 5, 1, 0.1, "m40: shooting_m40")]
    [InlineData("weapons super90_choose", "super90", 4, 1, 4, "bala_super90: reload")]
    public void SingleShot_SpendsOneRoundAClickAndReloadsInItsTime(string path, string gun, int rounds, float cooldown, float reloadSeconds, string reloading)
    {
        Choose(path);
        var screen = Play("click fire");
        Assert.Contains("shell: " + (rounds - 1) + " / " + rounds, screen);
        Assert.Contains(gun + ": shooting_" + gun, screen);
        Assert.Contains("muzzle_" + gun + "_position: on", screen);
        Assert.Contains("shell: " + (rounds - 1) + " / " + rounds, Play("click fire"));
        // The same two-command array is repeated rounds times and flattened; for the deagle, 7
        // rounds with a 1 s cooldown give 14 commands.
        var shots = Enumerable.Repeat(new[] { Wait(cooldown), "click fire" }, rounds).SelectMany(command => command);
        Assert.Contains("shell: 0 / " + rounds, Play(shots.ToArray()));
        Assert.Equal(rounds, Count("sound: fire_" + gun));

        screen = Play("click reload", "click fire");
        Assert.Contains(reloading, screen);
        // A reload time of 0 means the magazine is full at once, "shell: 7 / 7" for the deagle;
        // otherwise it stays at 0 until the wait below.
        Assert.Contains("shell: " + (reloadSeconds == 0 ? rounds : 0) + " / " + rounds, screen);
        Assert.Equal(rounds, Count("sound: fire_" + gun));
        Assert.Equal(1, Count("sound: reload_" + gun));
        // For a reload time of 0 this becomes "wait 0", which steps no frames.
        screen = Play(Wait(reloadSeconds));
        Assert.Contains("shell: " + rounds + " / " + rounds, screen);
        if (gun == "super90")
            Assert.Contains("bala_super90: still", screen);
    }

    [Fact]
    public void Ak47MuzzleFlash_AppearsWithEachRoundAndGoes005sLater()
    {
        Choose("weapons ak_47_choose");
        // The "(Clone)" name marks an instantiated flash; it must be gone 0.05 s later and back
        // with a later round.
        Assert.Contains("muzzle_ak47(Clone): on", Play("press fire", "wait 0.16"));
        Assert.DoesNotContain("muzzle_ak47(Clone)", Play("wait 0.05"));
        Assert.Contains("muzzle_ak47(Clone): on", Play("wait 0.1"));
    }

    [Fact]
    public void GunPreviews_TurnAt100DegreesASecond()
    {
        Assert.Contains("ak_47_choose (turned 1 deg)", Play("click weapons"));
        // "wait 0.5" adds 50 frames of 0.01 s, 50 degrees at 100 a second, on top of the 1 degree
        // the click leaves, as on page 1.
        Assert.Contains("p90_choose (turned 51 deg)", Play("click next_choose", "wait 0.5"));
    }

    [Fact]
    public void Reload_IsRefusedWhileFiring()
    {
        Choose("weapons ak_47_choose");
        // Reload is pressed while fire is still held down; fire is never released.
        var screen = Play("press fire", "wait 0.31", "press reload");
        Assert.Contains("shell: 28 / 30", screen);
        Assert.Contains("ak47: shooting_ak47", screen);
        Assert.Equal(0, Count("sound: reload_ak47"));
    }

    [Fact]
    public void ClickOnNothing_ChangesNothing()
    {
        var menu = Program.Screen();
        // Calls the player directly and skips Program.Press's tag lookup, so the press lands on a
        // screen point with no button. No release follows.
        Player.Press(new Vector3(50, 50, 0));
        Player.Step(Program.Frame);
        Assert.Equal(menu, Program.Screen());
    }
}
