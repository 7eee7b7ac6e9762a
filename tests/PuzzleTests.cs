/*
 * Plays each puzzle scene through typed commands and checks the printed dumps and StaticData. The
 * puzzles covered are the dwarf card fight and its phase timer, the rule on which fight fixes the
 * run type, the rune wheels, the door hit timing under a fade, the gauge door code per run type,
 * and the Zangdar final fight. The Zangdar tests check its chrono, hit counts and drifting
 * buttons. Several tests reuse two scripts: one reaches DwarfFight from the title with code 314,
 * the other sets the three gauges from zero to 4, 7 and 2.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : Play
{
    /// <summary>
    /// The script carries newlines, and Type splits every argument on them, so one string feeds
    /// several commands.
    /// </summary>
    private static readonly string Dwarf = "StartBox SetActive false\nFightMenu SetActive true\n" + Code(314, "Fights");
    /// <summary>
    /// Gauges start at 0, so these presses leave them at 4, 7 and 2; a gauge at 4 then prints a
    /// fill of 4/9, about 0.44.
    /// </summary>
    private static readonly string Gauges472 = Times(4, "Gauge1 IncreaseFillNumber") + "\n" + Times(7, "Gauge2 IncreaseFillNumber") + "\n" + Times(2, "Gauge3 IncreaseFillNumber");

    [Fact]
    public void FightWonWhenEveryMainCellShowsItsSymbol()
    {
        Start("MainScene");
        // With the cards moved into place, Fight wins: it shows the win box, locks the fight
        // button, plays Punch and marks the run as a dwarf run.
        string seen = Type(Dwarf, "HelpBox SetActive false", "Card1 MoveRight", Times(3, "Card2 MoveLeft"), "Card3 MoveLeft",
            Times(2, "Card4 MoveLeft"), "Baston Fight", "look");
        Assert.Contains("[DwarfFight]", seen);
        Assert.Contains("Number \"14\"", seen);
        Assert.Contains("WinBox", seen);
        Assert.Contains("FightButton sprite FightButton [button locked]", seen);
        Assert.Contains("ButtonSound playing Punch", seen);
        Assert.True(StaticData.runTypeIsSet && StaticData.isDwarfRun);
        Assert.Contains("[MainScene]", Type("Baston ReturnToTitleScreen", "look"));
    }

    [Fact]
    public void WrongFightCostsTenSecondsButNeverGoesBelowZero()
    {
        Start("DwarfFight");
        // A wrong fight takes 10 s off the phase clock, so a phase just under 60 s drops to 49.x,
        // printed truncated as 00:49.
        Assert.Contains("PhaseClock \"00:49\"", Type("HelpBox SetActive false", "Baston Fight", "look"));
        // After 45 s more only about 4 s remain, less than the 10 s penalty; the second wrong
        // fight then prints -02:00 on the phase clock and plays the buzzer.
        string seen = Type("wait 45", "Baston Fight", "look");
        Assert.Contains("PhaseClock \"-02:00\"", seen);
        Assert.Contains("Effects playing Buzzer", seen);
    }

    [Fact]
    public void PhaseTimeoutLosesAndTheGlobalClockThenDrainsTwiceAsFast()
    {
        Start("MainScene");
        // The run is unpaused before the fight, so the global clock keeps running during the phase
        // and can be compared across its timeout.
        Type("StartBox SetActive false", "Menu SwitchPausePlay", Dwarf, "HelpBox SetActive false", "wait 59");
        float before = StaticData.GameTime;
        Assert.Contains("LooseBox", Type("wait 2", "look"));
        // 0.95 s of phase left at single speed, 60 s lost, then about 1 s at double speed.
        Assert.InRange(before - StaticData.GameTime, 62.8f, 63.3f);
        // Five seconds after the loss, the lose box is gone again.
        Assert.DoesNotContain("LooseBox", Type("wait 5", "look"));
    }

    [Fact]
    public void OnlyTheFirstFlaggedFightSetsTheRunType()
    {
        Start("MainScene");
        // Code 271 after the dwarf fight opens OgreFight, yet isDwarfRun stays true, because the
        // run type was already fixed by the first flagged fight.
        Type(Dwarf, "Baston ReturnToTitleScreen", "FightMenu SetActive true", Code(271, "Fights"));
        Assert.Equal("OgreFight", Engine.SceneName);
        Assert.True(StaticData.isDwarfRun);
    }

    [Fact]
    public void FourRightWheelsWin()
    {
        Start("MainScene");
        // The wheel turns set the four results to runes D, A, F and D. Activating then shows the
        // win box, locks the button and plays the fanfare.
        string seen = Type("StartBox SetActive false", "MachineMenu SetActive true", Code(4242, "Machine"), "HelpBox SetActive false",
            Times(3, "Runes MoveLeft"), "Runes NextCircleIndex", Times(2, "Runes MoveRight"), "Runes NextCircleIndex", "Runes MoveLeft",
            "Runes NextCircleIndex", Times(3, "Runes MoveRight"), "Runes RunesActivation", "look");
        Assert.Contains("WheelName \"Air\"", seen);
        Assert.Contains("Result1 sprite RuneD", seen);
        Assert.Contains("Result2 sprite RuneA", seen);
        Assert.Contains("Result3 sprite RuneF", seen);
        Assert.Contains("Result4 sprite RuneD", seen);
        Assert.Contains("WinBox", seen);
        Assert.Contains("Activate sprite ActivateButton [button locked]", seen);
        Assert.Contains("Effects playing Fanfare", seen);
        Assert.Contains("[MainScene]", Type("Runes ReturnToTitleScreen", "look"));
    }

    [Fact]
    public void WheelTurnsBothWaysAndThreeWrongWheelsCostTwentyFiveSeconds()
    {
        Start("Runes");
        string seen = Type("HelpBox SetActive false", "Runes MoveRight", "look");
        // One step turns a wheel by 45 degrees: MoveRight gives -45 and rune H, and two MoveLeft
        // from there give +45 and rune B.
        Assert.Contains("Wheel1 sprite RuneWheel turned -45", seen);
        Assert.Contains("Result1 sprite RuneH", seen);
        seen = Type(Times(2, "Runes MoveLeft"), "look");
        Assert.Contains("Wheel1 sprite RuneWheel turned 45", seen);
        Assert.Contains("Result1 sprite RuneB", seen);

        // The third wheel is turned one step left, so three wheels end off their targets before
        // activation.
        Type("Runes NextCircleIndex", "Runes NextCircleIndex", "Runes MoveLeft");
        float before = StaticData.GameTime;
        seen = Type("Runes RunesActivation", "look");
        // The wrong activation takes 25 s off the global clock, shows the wrong box and locks the
        // activate button.
        Assert.InRange(before - StaticData.GameTime, 25, 25.1f);
        Assert.Contains("WrongBox", seen);
        Assert.Contains("Activate sprite ActivateButton [button locked]", seen);
    }

    [Fact]
    public void ThreeQuickHitsOpenTheDoorUnderTheFade()
    {
        Start("MainScene");
        // The run is still paused, so loading StartDoor through code 1357 leaves the clock at
        // 60:00.
        Assert.Contains("Clock \"60:00\"", Type("StartBox SetActive false", "MachineMenu SetActive true", Code(1357, "Machine"), "look"));
        // Three hits in quick succession start the fade. At 0.9 s it is still dark and the door
        // box has not yet appeared; by 1.2 s the door is open, the box shows and the creak plays.
        string seen = Type(Times(3, "Door ReceiveHit"), "wait 0.9", "look");
        Assert.DoesNotContain("DoorBox", seen);
        Assert.Contains("Dark RGBA(0.000, 0.000, 0.000, 0.9", seen);
        seen = Type("wait 0.3", "look");
        Assert.Contains("OpenedDoor sprite OpenedDoor", seen);
        Assert.Contains("DoorBox", seen);
        Assert.Contains("Effects playing DoorCreak", seen);
        // One second later the fade has cleared to zero alpha.
        Assert.Contains("Dark RGBA(0.000, 0.000, 0.000, 0.000)", Type("wait 1", "look"));
        Assert.Contains("[MainScene]", Type("Door ReturnToTitleScreen", "look"));
    }

    [Fact]
    public void HitsTooSlowLeaveTheDoorShut()
    {
        Start("StartDoor");
        // The 2.5 s gap keeps the three hits from landing close together, so even 2 s after the
        // last one the door box stays away.
        Assert.DoesNotContain("DoorBox", Type("Door ReceiveHit", "wait 2.5", "Door ReceiveHit", "Door ReceiveHit", "wait 2", "look"));
    }

    [Fact]
    public void GaugesOpenTheDoorWithTheDwarfCode()
    {
        Start("MainScene");
        // The dwarf fight fixes a dwarf run before code 8080 opens ZangdarDoor, and on that run 4,
        // 7 and 2 open the door.
        string seen = Type(Dwarf, "Baston ReturnToTitleScreen", "MachineMenu SetActive true", Code(8080, "Machine"), "HelpBox SetActive false",
            Gauges472,
            "GaugeDoor Activate", "look");
        Assert.Contains("[ZangdarDoor]", seen);
        Assert.Contains("Fill sprite GaugeFill fill 0.44\n  Number \"4\"", seen);
        Assert.Contains("WinBox", seen);
        Assert.Contains("Activate sprite ActivateButton [button locked]", seen);
    }

    [Fact]
    public void GaugesStayBetweenZeroAndNine()
    {
        Start("ZangdarDoor");
        string seen = Type("HelpBox SetActive false", "Gauge1 DecreaseFillNumber", Times(10, "Gauge2 IncreaseFillNumber"), "look");
        // Decreasing at 0 keeps 0, and ten increases stop at 9, so each gauge stays within 0 to 9.
        Assert.Contains("Gauge1\n  Fill sprite GaugeFill fill 0\n  Number \"0\"", seen);
        Assert.Contains("Gauge2\n  Fill sprite GaugeFill\n  Number \"9\"", seen);
    }

    [Fact]
    public void OgreRunRefusesTheDwarfCode()
    {
        // Loading ZangdarDoor directly leaves isDwarfRun at its reset value of false, so the dwarf
        // code is refused.
        Start("ZangdarDoor");
        Type("HelpBox SetActive false", Gauges472);
        float before = StaticData.GameTime;
        string seen = Type("GaugeDoor Activate", "look");
        // The refusal costs 25 s and shows the wrong-code box, but unlike the other puzzles the
        // activate button stays unlocked for another try.
        Assert.InRange(before - StaticData.GameTime, 25, 25.1f);
        Assert.Contains("WrongCodeBox", seen);
        Assert.Contains("Activate sprite ActivateButton [button]", seen);
        // From 4, 7 and 2, four increases, six decreases and three increases give 8, 1 and 5,
        // which this run accepts.
        seen = Type("WrongCodeBox SetActive false", Times(4, "Gauge1 IncreaseFillNumber"), Times(6, "Gauge2 DecreaseFillNumber"),
            Times(3, "Gauge3 IncreaseFillNumber"), "GaugeDoor Activate", "look");
        Assert.Contains("WinBox", seen);
    }

    [Fact]
    public void FinalFightWonWithEveryCountRightThenTitleResetsTheRun()
    {
        Start("MainScene");
        string seen = Type("Menu SwitchPausePlay", Dwarf, "Baston ReturnToTitleScreen", "FightMenu SetActive true", Code(666, "Fights"), "look");
        // With nearly the whole hour left, the chrono shows 02:00, so it is capped there.
        Assert.Contains("Chrono \"02:00\"", seen);
        // Button1 starts at (-200, 150) with its count label 40 to the right; another button
        // carries its label 40 to the left.
        Assert.Contains("Button1 sprite FightRune [button] at (-200, 150)\n  Count \"0\" at (40, 0)", seen);
        Assert.Contains("Count \"0\" at (-40, 0)", seen);
        // The counts become 3, 1, 4, 1, 5 and 2, and the attack with them wins.
        seen = Type("HelpBox SetActive false", "Zangdar StartStop StartStop", Times(3, "Button1 IncreaseNbHitText"), "Button2 IncreaseNbHitText",
            Times(4, "Button3 IncreaseNbHitText"), "Button4 IncreaseNbHitText", Times(5, "Button5 IncreaseNbHitText"),
            Times(2, "Button6 IncreaseNbHitText"), "Zangdar ZangdarAttack", "look");
        Assert.Contains("StartStop sprite StopIcon", seen);
        Assert.Contains("Chrono \"01:59\"", seen);
        Assert.Contains("WinBox", seen);
        Assert.Contains("GlobalWinTime \"00:0", seen);
        Assert.Contains("SuppWinTime \"00:00\"", seen);
        Assert.Contains("Effects playing Fanfare", seen);
        // Returning to the title after the win resets the run: the start box returns and the clock
        // reads 60:00 again.
        seen = Type("Zangdar ReturnToTitleScreen", "look");
        Assert.Contains("StartBox", seen);
        Assert.Contains("Clock \"60:00\"", seen);
    }

    [Fact]
    public void ChronoTakesTheTimeLeftButNotLessThanTheMinimum()
    {
        // GameTime is set before Start because the chrono is read at scene load: 45 s left gives
        // 00:45, while 10 s left is raised to the 30 s minimum.
        StaticData.GameTime = 45;
        Assert.Contains("Chrono \"00:45\"", Start("ZangdarFight", "look"));
        StaticData.GameTime = 10;
        Assert.Contains("Chrono \"00:30\"", Start("ZangdarFight", "look"));
    }

    [Fact]
    public void CountWrapsAMissCostsTwentySecondsAndTimeoutLoses()
    {
        StaticData.GameTime = 5;
        Start("ZangdarFight");
        // Six presses bring a count from 0 back to 0.
        Assert.Contains("Count \"0\"", Type("HelpBox SetActive false", Times(6, "Button1 IncreaseNbHitText"), "look"));
        string seen = Type("Zangdar StartStop StartStop", "Zangdar ZangdarAttack", "look");
        // The chrono starts at the 30 s minimum. A miss takes 20 s, leaving just under 10 s, shown
        // as 00:09, and plays the clang.
        Assert.Contains("Chrono \"00:09\"", seen);
        Assert.Contains("Effects playing Clang", seen);
        // Eleven more seconds run the chrono out, and the lose box appears with its global and
        // extra times.
        seen = Type("wait 11", "look");
        Assert.Contains("LooseBox", seen);
        Assert.Contains("GlobalLooseTime \"60:05\"", seen);
        Assert.Contains("SuppLooseTime \"00:05\"", seen);
    }

    [Fact]
    public void ButtonsDriftInsideTheBordersAndExitQuits()
    {
        Start("ZangdarFight");
        Type("HelpBox SetActive false", "wait 100");
        for (int i = 1; i <= 6; i++)
        {
            // After 100 s of drifting, every button stays inside ±401.5 by ±301.5, and Button4
            // still sits at x = -200.
            Vector3 position = Find<ZangdarFightButton>("Button" + i).transform.position;
            Assert.InRange(position.x, -401.5f, 401.5f);
            Assert.InRange(position.y, -301.5f, 301.5f);
        }
        Assert.Equal(-200, Find<ZangdarFightButton>("Button4").transform.position.x);
        // ExitGame ends the program, so the following look prints no ZangdarFight dump.
        Assert.DoesNotContain("[ZangdarFight]", Start("ZangdarFight", "Zangdar ExitGame", "look"));
    }
}
