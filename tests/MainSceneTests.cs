/*
 * Drives the main scene through commands typed with the Play helpers and checks the printed look
 * dumps and StaticData. Each test starts from zeroed static data, because the Play constructor
 * resets it. The tests cover the paused first load, the countdown and overtime, the help box,
 * music and mute, the keypad and hint cards, and the machine and fight codes. The fight codes
 * depend on the run type that an earlier fight set.
 */
using UnityEngine;
using Xunit;

public class MainSceneTests : Play
{
    [Fact]
    public void FirstLoadSeedsAPausedRunThatPlayStartsAndQuitEnds()
    {
        // Splitting on the scene header gives the text before the first header plus one piece per
        // header. Three pieces therefore mean only two of the three looks printed a MainScene
        // dump, and the one after ApplicationQuit printed none.
        string[] looks = Start("MainScene", "look", "StartBox SetActive false", "Menu SwitchPausePlay", "wait 5", "look",
            "Menu ApplicationQuit", "look").Split("[MainScene]");
        Assert.Equal(3, looks.Length);
        Assert.Contains("StartBox", looks[1]);
        // At first load the run is paused: the clock reads a full hour, the button offers play and
        // the fade sits at 0.9 alpha.
        Assert.Contains("Clock \"60:00\"", looks[1]);
        Assert.Contains("PausePlay sprite PlayIcon", looks[1]);
        Assert.Contains("Fade RGBA(0.000, 0.000, 0.000, 0.900)", looks[1]);
        Assert.DoesNotContain("HintsMenu", looks[1]);
        Assert.Contains("Clock \"59:54\"", looks[2]);
        Assert.Contains("PausePlay sprite PauseIcon", looks[2]);
        Assert.Contains("Fade RGBA(0.000, 0.000, 0.000, 0.000)", looks[2]);
        Assert.DoesNotContain("StartBox", looks[2]);
    }

    [Fact]
    public void LaterLoadKeepsTheRunAndHidesTheStartBox()
    {
        Start("MainScene");
        // The run is unpaused, penalised once, sent to Runes with code 4242 and brought back to
        // the title, so the test can check that the second load keeps all of that.
        string seen = Type("StartBox SetActive false", "Menu SwitchPausePlay", "Menu Penalty", "MachineMenu SetActive true",
            Code(4242, "Machine"), "Runes ReturnToTitleScreen", "look");
        Assert.Contains("[MainScene]", seen);
        Assert.DoesNotContain("StartBox", seen);
        Assert.Contains("PausePlay sprite PauseIcon", seen);
        Assert.Equal(1, StaticData.nbPenalty);
        // GameTime lies between 3599 and 3599.8, so the penalty and the round trip through Runes
        // together cost the clock less than one second.
        Assert.InRange(StaticData.GameTime, 3599, 3599.8f);
    }

    [Fact]
    public void DecreaseTimeStopsAtZeroAndOvertimeShowsInRed()
    {
        Start("MainScene");
        // Taking 4000 s from a 3600 s clock stops at 00:00 instead of going straight into
        // overtime.
        string seen = Type("StartBox SetActive false", "Menu DecreaseTime 4000", "look");
        Assert.Contains("Clock \"00:00\"", seen);
        // Once the clock is unpaused at zero, 65 s of play shows as +01:05 in the red overtime
        // colour.
        seen = Type("Menu SwitchPausePlay", "wait 65", "look");
        Assert.Contains("Clock \"+01:05\" RGBA(0.800, 0.100, 0.100, 1.000)", seen);
        // A decrease during overtime adds to the shown overtime, so 01:05 plus 10 s reads 01:15.
        Assert.Contains("Clock \"+01:15\"", Type("Menu DecreaseTime 10", "look"));
    }

    [Fact]
    public void HelpBoxOpensOnlyOnce()
    {
        Start("MainScene");
        Assert.Contains("MachineHelp", Type("StartBox SetActive false", "MachineMenu SetActive true", "Menu OpenMachineHelpBox", "look"));
        // After the help box is closed, a second OpenMachineHelpBox leaves it shut.
        Assert.DoesNotContain("MachineHelp", Type("MachineHelp SetActive false", "Menu OpenMachineHelpBox", "look"));
    }

    [Fact]
    public void AmbienceFollowsPauseAndMuteSilencesEverySource()
    {
        Start("MainScene");
        // While the run is still paused, the ambience source plays StopMusic; after unpausing it
        // plays DungeonMusic.
        Assert.Contains("Ambience playing StopMusic", Type("look"));
        string seen = Type("StartBox SetActive false", "Menu SwitchPausePlay", "Sounds MakeSound KeyClick",
            "Sounds MakeSoundWithButton KeyClick", "look");
        Assert.Contains("Ambience playing DungeonMusic", seen);
        Assert.Contains("Effects playing KeyClick", seen);
        Assert.Contains("ButtonSound playing KeyClick", seen);
        seen = Type("Menu MuteSound", "look");
        // Four pieces mean the muted marker appears three times, matching the three sources that
        // printed as playing above; a second MuteSound removes every marker and the bar.
        Assert.Equal(4, seen.Split("(muted)").Length);
        Assert.Contains("NoSoundBar", seen);
        seen = Type("Menu MuteSound", "look");
        Assert.DoesNotContain("(muted)", seen);
        Assert.DoesNotContain("NoSoundBar", seen);
    }

    [Fact]
    public void KeypadKeepsMaxLengthDigitsAndSendsOnlyACode()
    {
        Start("MainScene");
        // Sending with nothing typed shows neither a hint box nor an error.
        string seen = Type("StartBox SetActive false", "HintsMenu SetActive true", "Keypad SendNumber Hints", "look");
        Assert.DoesNotContain("HintBox", seen);
        Assert.DoesNotContain("Error", seen);
        // The fifth digit is dropped, so the code display keeps at most four digits.
        Assert.Contains("Code \"1234\"", Type("Keypad AddNumber 1", "Keypad AddNumber 2", "Keypad AddNumber 3", "Keypad AddNumber 4", "Keypad AddNumber 5", "look"));
        Assert.Contains("Code \"123\"", Type("Keypad UndoText", "look"));
        // Two undos leave 12, and sending it fills the card number text with 12.
        seen = Type("Keypad UndoText", "Keypad SendNumber Hints", "look");
        Assert.Contains("CardNumber \"Indice de la carte: 12\"", seen);
    }

    [Fact]
    public void CardNumberShowsItsHintAndAnUnknownOneIsInvalid()
    {
        Start("MainScene");
        string seen = Type("StartBox SetActive false", "HintsMenu SetActive true", Code(43, "Hints"), "look");
        Assert.Contains("CardNumber \"Indice de la carte: 43\"", seen);
        Assert.Contains("CardSolution \"Lisez les runes de droite à gauche.\"", seen);
        // A number with no hint shows the invalid text in the card number field.
        Assert.Contains("CardNumber \"Numéro invalide\"", Type(Code(99, "Hints"), "look"));
    }

    [Fact]
    public void MachineCodeLoadsItsSceneAndAWrongOneShowsTheBox()
    {
        Start("MainScene");
        Assert.Contains("MachineWrongCode", Type("StartBox SetActive false", "MachineMenu SetActive true", Code(1111, "Machine"), "look"));
        Assert.Contains("[StartDoor]", Type(Code(1357, "Machine"), "look"));
    }

    [Fact]
    public void MachineWithUnequalArraysOnlyLogs()
    {
        Start("MainScene");
        Type("StartBox SetActive false", "MachineMenu SetActive true");
        // Shortening targetScenes to one entry makes it unequal in length to the machine's other
        // list. Sending 4242 then only logs the error, the scene stays loaded and no wrong-code
        // box appears.
        Find<Machine>("Machine").targetScenes = new[] { "Runes" };
        string seen = Type(Code(4242, "Machine"), "look");
        Assert.Contains("Error: You didn't enter the same number", seen);
        Assert.Contains("[MainScene]", seen);
        Assert.DoesNotContain("MachineWrongCode", seen);
    }

    [Fact]
    public void FinalCodeWorksOnlyForTheRunTypeThatAFightSet()
    {
        Start("MainScene");
        Assert.Contains("FightWrongCode", Type("StartBox SetActive false", "FightMenu SetActive true", Code(999, "Fights"), "look"));
        Assert.Contains("[DwarfFight]", Type(Code(314, "Fights"), "look"));
        // Code 999 is refused both before and after the dwarf fight. Code 666 opens ZangdarFight
        // once 314 has run DwarfFight.
        string seen = Type("Baston ReturnToTitleScreen", "FightMenu SetActive true", Code(999, "Fights"), "look");
        Assert.Contains("FightWrongCode", seen);
        Assert.Contains("[ZangdarFight]", Type("FightWrongCode SetActive false", Code(666, "Fights"), "look"));
        Assert.Equal("ZangdarFight", Engine.SceneName);
    }
}
