/*
 * Drives the whole program from text commands and checks the text each step prints. Every assert
 * reads a run's output by position: index 0 before the first command, index i after the i-th.
 * Start.Game runs are read four places higher, so the first command passed there is at index 5.
 * The checks match substrings of the printout, so changing its wording or number format breaks
 * them even where behaviour is unchanged.
 */
using System.IO;
using System.Linq;
using Xunit;

// One short test a job of the start (../shared/jobs.md), run as a user runs it. Seeds: 1 gives a
// crewmate with the mails (Player 4 the impostor of four, Player 2 of two), 2 the shredder, 3 the
// laptop, 8 the valve; 4 gives the impostor.
public class JobTests
{
    [Fact]
    public void ServerStartGivesSceneObjectsNetIds()
    {
        string[] s = Start.Run(1, "find GameManager", "find ServerManager", "find Door7");
        // The trailing comma keeps, say, netId = 12 from passing as 1.
        Assert.Contains("netId = 1,", s[1]);
        Assert.Contains("netId = 2,", s[2]);
        Assert.Contains("netId = 9,", s[3]);
    }

    [Fact]
    public void JoinRegistersPlayersInJoinOrder()
    {
        string[] s = Start.Run(1, "join 4", "frames 2", "show", "find \"Player 1\"", "find ServerManager", "find \"Player 4/Astronaut_Mesh\"", "key backspace", "wait 4");
        // join 4 is read at s[1], show at s[3] and the three finds at s[4] to s[6]; the last two
        // steps only feed the no-Exception check.
        Assert.Contains("Player 4 successfully registered!", s[1]);
        Assert.Contains("gui: Player 1 - Player 1 | Player 2 - Player 2 | Player 3 - Player 3 | Player 4 - Player 4", s[3]);
        Assert.Contains("player Player 1: tag Player, layer 0, at (0.00, 1.00, 0.00), local", s[3]);
        Assert.Contains("MasterPlayer = True", s[4]);
        Assert.Contains("PlayersNamesServer = [Player 1, Player 2, Player 3, Player 4]", s[5]);
        Assert.Contains("materials = [Yellow, Visor]", s[6]);
        Assert.DoesNotContain("Exception", string.Concat(s));
    }

    [Fact]
    public void SavedNameIsTheLocalPlayersAndSelectedNameToo()
    {
        // A fresh folder holds the config, so the second run with the same folder starts from the
        // name the first one saved.
        string config = Directory.CreateTempSubdirectory().FullName;
        string[] s = Start.Run(config, 1, "show", "type NameField Ann", "click SaveName", "find Connect", "wait 10", "find Connect", "join 2", "frames 2", "key backspace", "show");
        Assert.Contains("text Menu/NameField: Player", s[1]);
        // Connect is not interactable right after saving and is interactable after ten seconds of
        // waiting.
        Assert.Contains("interactable = False", s[4]);
        Assert.Contains("interactable = True", s[6]);
        Assert.Contains("player Ann: tag Player", s[10]);
        Assert.Contains("player Player 2: tag Player", s[10]);

        s = Start.Run(config, 1, "show", "join 2", "frames 2", "key backspace", "show");
        // Deleted before the asserts, so a failing assert still leaves no folder behind.
        Directory.Delete(config, true);
        Assert.Contains("text Menu/NameField: Ann", s[1]);
        Assert.Contains("player Ann: tag Player", s[5]);

        // With no config folder the field starts at its default; Zed is only selected, not saved,
        // and still names the local player.
        s = Start.Run(1, "join 2", "frames 2", "type NameField Zed", "click SelectName", "key backspace", "show");
        Assert.Contains("player Zed: tag Player", s[6]);
    }

    [Fact]
    public void PlayerWhoLeavesIsDroppedFromTheListAndTheGame()
    {
        string[] s = Start.Run(7, "join 3", "frames 2", "leave \"Player 2\"", "frames 2", "show", "find \"Player 2\"", "key backspace", "wait 4", "find Progress");
        // The newline expected right after Player 3 makes sure the list ends there.
        Assert.Contains("gui: Player 1 - Player 1 | Player 3 - Player 3\n", s[5]);
        Assert.Contains("? no object Player 2", s[6]);
        Assert.Contains("players = 2", s[9]);
    }

    [Fact]
    public void StartGameSpawnsOpensDoorsAndGivesOneTask()
    {
        string[] s = Start.Run(1, "join 4", "frames 2", "key backspace", "frames 1", "show", "find Door1", "find Progress", "find Mail", "key backspace");
        Assert.Contains("player player: tag Player, layer 0, at (-3.00, 1.00, 0.00), local", s[5]);
        Assert.Contains("player Player 4: tag Player, layer 0, at (3.00, 1.00, 0.00)", s[5]);
        // One line under the progress panel means one task; the second backspace at s[9] prints
        // nothing.
        Assert.Single(s[5].Split('\n'), line => line.StartsWith("text UI/Progress/Canvas/Panel/"));
        Assert.Contains("text UI/Progress/Canvas/Panel/Text(Clone): Admin: read the mails", s[5]);
        // Door1 at y 3 is its open height; the sabotage test reads 1.5 when it is closed.
        Assert.Contains("at (-3.00, 3.00, 16.00)", s[6]);
        Assert.Contains("totalTasks = 1, finishedTasks = 0, players = 4", s[7]);
        Assert.Contains("Mail: active True", s[8]);
        Assert.Equal("", s[9].Trim());
    }

    [Fact]
    public void RoleIntroShowsForThreeSecondsWithTimeFrozen()
    {
        // crew[5] is the show right after the start, and crew[7] is the one after three seconds.
        string[] crew = Start.Run(1, "join 4", "frames 2", "key backspace", "frames 1", "show", "wait 3", "show", "find CrewmateUI");
        Assert.Contains("text OpeningScene/Canvas/CrewText/CrewInfoImpostors: There are 1 Impostors among us!", crew[5]);
        Assert.Contains("timeScale 0", crew[5]);
        Assert.DoesNotContain("OpeningScene", crew[7]);
        Assert.DoesNotContain("ImpostorUI", crew[7]);
        Assert.Contains("timeScale 1", crew[7]);
        Assert.Contains("Canvas: enabled = True", crew[8]);

        string[] impostor = Start.Run(4, "join 4", "frames 2", "key backspace", "frames 1", "show", "find Use");
        Assert.Contains("text OpeningScene/Canvas/ImpoText: Impostor", impostor[5]);
        Assert.Contains("text ImpostorUI/Report: Report", impostor[5]);
        Assert.Contains("Use: active False", impostor[6]);
    }

    [Fact]
    public void AxesMoveAndTurnThePlayerAndTheDebugCharacter()
    {
        string[] s = Start.Run(1, "join 1", "frames 2", "axis Vertical 1 60", "axis \"Mouse X\" 10 30", "axis \"Mouse Y\" -10 300",
            "find \"Player 1\"", "find \"Player 1/Camera\"", "find DebugCharacter", "find DebugCharacter/Camera");
        Assert.Contains("at (0.00, 1.00, 5.00), rotation (0.00, 250.00, 0.00)", s[6]);
        // Only the prefix 89.9 is matched, so any pitch from 89.90 to 89.99 passes.
        Assert.Contains("rotation (89.9", s[7]);
        Assert.Contains("at (-12.00, 1.00, -3.00), rotation (0.00, 250.00, 0.00)", s[8]);
        Assert.Contains("rotation (89.9", s[9]);
    }

    [Fact]
    public void SpaceTogglesTheMinimapAndTabTheSabotageMapForTheImpostorOnly()
    {
        // The first passed command is at index 5, so the shows are read at 6, 8 and 10.
        string[] crew = Start.Game(1, 4, "key space", "show", "key space", "show", "key tab", "show");
        Assert.Contains("text Minimap: Minimap", crew[6]);
        Assert.DoesNotContain("Minimap", crew[8]);
        Assert.DoesNotContain("SabotageMap", crew[10]);

        string[] impostor = Start.Game(4, 4, "key tab", "show", "key tab", "show");
        Assert.Contains("text SabotageMap/Canvas/RawImage/DoorsCafeteria", impostor[6]);
        // While the map is open the cursor is confined and visible; once it is closed the cursor
        // is locked again.
        Assert.Contains("cursor Confined visible", impostor[6]);
        Assert.DoesNotContain("SabotageMap", impostor[8]);
        Assert.Contains("cursor Locked", impostor[8]);
    }

    [Fact]
    public void SabotageClosesTheCafeteriaDoorsForSevenSeconds()
    {
        string[] s = Start.Game(4, 2, "key tab", "click DoorsCafeteria", "find Door1", "wait 7", "find Door1");
        // Door1, read after the click, is lowered to y 1.5 with its collider on; seven seconds
        // later it is back up with the collider off.
        Assert.Contains("at (-3.00, 1.50, 16.00)", s[7]);
        Assert.Contains("BoxCollider: enabled = True", s[7]);
        Assert.Contains("at (-3.00, 3.00, 16.00)", s[9]);
        Assert.Contains("BoxCollider: enabled = False", s[9]);
    }

    [Fact]
    public void KillLeavesABodyAndTheImpostorWinsAtParity()
    {
        string[] s = Start.Game(4, 2, "key q", "goto \"Player 2\"", "key q", "find DeadBody(Clone)", "show");
        // The first q, with nobody near, must not throw.
        Assert.DoesNotContain("Exception", s[5]);
        Assert.Contains("DeadBody(Clone): active True (in hierarchy True), at (-1.00, 0.10, 0.00)", s[8]);
        Assert.Contains("materials = [Blue]", s[8]);
        // With two players one kill leaves no crewmate, so the impostors win; the expected \\n is
        // a backslash and an n in the printout, not a newline.
        Assert.Contains("player Player 2: tag Dead, layer 9", s[9]);
        Assert.Contains("text UI/ImpostorsWin/Status: Success", s[9]);
        Assert.Contains("text UI/ImpostorsWin/Impostors: All Impostors:\\n, player", s[9]);
    }

    [Fact]
    public void ReportNearABodyStartsAMeetingThatClearsIt()
    {
        string[] s = Start.Game(4, 4, "key r", "show", "goto \"Player 2\"", "key q", "wait 3.1", "key r", "show", "find DeadBody(Clone)");
        // The first r, away from any body, opens no meeting; after the kill and just over three
        // seconds, r opens one and the body is cleared.
        Assert.DoesNotContain("UI/Meeting", s[6]);
        Assert.Contains("text UI/Meeting/Canvas/PlayerPanel2/Name: Player 2", s[11]);
        Assert.Contains("? no object DeadBody(Clone)", s[12]);
    }

    [Fact]
    public void EmergencyButtonStartsAMeeting()
    {
        string[] s = Start.Game(1, 4, "key e", "goto EmergencyButton", "key e", "show");
        // Pressing e away from the button must not throw; the meeting opened at the button freezes
        // time.
        Assert.DoesNotContain("Exception", s[5]);
        Assert.Contains("text UI/Meeting/Canvas/PlayerPanel4/Name: Player 4", s[8]);
        Assert.Contains("timeScale 0", s[8]);
    }

    [Fact]
    public void MeetingChatsVotesAndEjectsTheImpostor()
    {
        string[] s = Start.Game(1, 2, "goto EmergencyButton", "key e", "show", "click Vote2", "click ChatButton", "type ChatInput hi", "key return",
            "show", "click ChatButton", "wait 10", "click Vote2", "click ChatButton", "click ChatButton", "click Skip", "wait 5", "show");
        // Voting is refused at first (s[8]) and accepted after ten seconds (s[15] prints nothing);
        // once a vote is cast, Skip is refused. Ejecting the impostor in a two-player game leaves
        // the crewmates as winners.
        Assert.Contains("text UI/Meeting/Canvas/PlayerPanel1/Name: player", s[7]);
        Assert.Contains("(Vote2 is not interactable)", s[8]);
        Assert.Contains("Content/Text(Clone): player: hi", s[12]);
        Assert.Equal("", s[15].Trim());
        Assert.Contains("(Skip is not interactable)", s[18]);
        Assert.Contains("player Player 2: tag Dead, layer 9", s[20]);
        Assert.Contains("player player: tag Player, layer 0, at (-3.00, 1.00, 0.00), local", s[20]);
        Assert.Contains("text UI/CrewmatesWin/Status: Success", s[20]);
        Assert.Contains("text UI/CrewmatesWin/Crewmates: All Crewmates:\\n, player", s[20]);
        Assert.DoesNotContain("ImpostorsWin", s[20]);
    }

    [Fact]
    public void MailShowsTheChosenMailAndFinishes()
    {
        string[] s = Start.Game(1, 4, "goto Mail", "key e", "click Mail3", "show", "key escape", "show", "key e", "click MailFinish", "find Panel/Text(Clone)", "key e", "show");
        Assert.Contains("text Mail/Canvas/Mail3Body/Title", s[8]);
        Assert.DoesNotContain("Mail1Body", s[8]);
        Assert.DoesNotContain("Inbox", s[10]);
        Assert.DoesNotContain("Body", s[10]);
        // A finished task's line turns pure green; pressing e again opens no inbox, and the bar
        // shows 1 finished of 1 task × 4 players, 0.25.
        Assert.Contains("color = RGBA(0.00, 1.00, 0.00, 1.00)", s[13]);
        Assert.DoesNotContain("Exception", s[14]);
        Assert.DoesNotContain("Inbox", s[15]);
        Assert.Contains("progress fill 0.25", s[15]);
    }

    [Fact]
    public void LaptopShowsLettersAndWholeLinesAndFinishesAtLetter490()
    {
        string[] s = Start.Game(3, 4, "goto LaptopMining", "key e", "key a 23", "find Console", "key escape", "key e", "key a 302", "find LaptopMining", "key a", "find Panel/Text(Clone)", "key e", "key a 400", "show");
        Assert.Contains("text = > miner v2.1 starting\\nINF loading wallet 0x7f3a...c21e,", s[8]);
        // The laptop is still active after 23 + 302 presses, and one more a finishes it; the 400
        // presses after that leave the fill at one task of four.
        Assert.Contains("Active = True", s[12]);
        Assert.Contains("color = RGBA(0.00, 1.00, 0.00, 1.00)", s[14]);
        Assert.Contains("progress fill 0.25", s[17]);
    }

    [Fact]
    public void ValveCanBeLeftAndStartedAgainAndFinishesInItsWindow()
    {
        string[] s = Start.Game(8, 4, "goto Valve", "key e", "key escape", "key e", "axis \"Mouse X\" -30 80", "find Valve", "find Panel/Text(Clone)");
        // Escape then e leaves and reopens the valve before Mouse X turns it for 80 frames.
        Assert.Contains("Valve: Active = False, Finished = True", s[10]);
        Assert.Contains("color = RGBA(0.00, 1.00, 0.00, 1.00)", s[11]);
    }

    [Fact]
    public void ShredderShredsTwoBooksDroppedIn()
    {
        string[] s = Start.Game(2, 4, "goto Shredder", "axis \"Mouse Y\" -1 20", "key e",
            "goto Book1", "axis \"Mouse Y\" -2 20", "key q", "frames 30", "goto Shredder", "frames 30", "key q", "frames 120", "find Book1",
            "goto Book2", "axis \"Mouse Y\" -2 20", "key q", "frames 30", "goto Shredder", "frames 30", "key q", "frames 120", "find Panel/Text(Clone)");
        // Each book takes the same eight steps: goto, look down, q to pick up, 30 frames, goto
        // Shredder, 30 frames, q to drop, 120 frames.
        Assert.Contains("? no object Book1", s[16]);
        Assert.Contains("Task Finished", s[24]);
        Assert.Contains("color = RGBA(0.00, 1.00, 0.00, 1.00)", s[25]);
    }

    [Fact]
    public void CarriedBookFollowsTheCameraUntilDropped()
    {
        string[] s = Start.Run(1, "join 1", "frames 2", "goto Book1", "axis \"Mouse Y\" -2 20", "key q", "frames 60", "find Book1",
            "axis \"Mouse X\" 2 30", "frames 60", "find Book1", "key q", "frames 60", "find Book1");
        // Looking 33 degrees down from (-8, 1.5, 7): 1.8 units before the camera.
        float[] held = Printed.At(s[7]);
        // Worked: 1.5 − 1.8 × sin 33° ≈ 0.52 and 7 − 1.8 × cos 33° ≈ 5.49, so the camera faces −z.
        Assert.InRange(held[1], 0.45f, 0.55f);
        Assert.InRange(held[2], 5.45f, 5.55f);
        // Turning away faster than it follows, it is still held.
        Assert.InRange(Printed.At(s[10])[1], 0.45f, 0.55f);
        // After the drop and 60 frames the book is at y 0.2, compared to two decimal places.
        Assert.Equal(0.2f, Printed.At(s[13])[1], 2);
    }

    [Fact]
    public void LookedAtObjectIsOutlined()
    {
        string[] s = Start.Game(8, 4, "goto Valve", "find Valve", "goto \"Player 2\"", "find Valve", "goto EmergencyButton", "find EmergencyButton",
            "goto Valve", "find EmergencyButton");
        // Each find follows a goto: width 5 on the object just reached, 0 on the one left behind.
        Assert.Contains("OutlineWidth = 5", s[6]);
        Assert.Contains("OutlineWidth = 0", s[8]);
        Assert.Contains("OutlineWidth = 5", s[10]);
        Assert.Contains("OutlineWidth = 0", s[12]);
    }

    [Fact]
    public void BooksGetACoverTitleSubtitleAndSize()
    {
        string[] s = Start.Run(1, "find Book1", "find Book1/Title", "find Book1/SubTitle");
        Assert.Matches(@"MeshRenderer: materials = \[(RedCover|BlueCover|LeatherCover)\]", s[1]);
        // The y scale is checked as negative, between -0.7 and -0.5.
        float[] scale = Printed.At(s[1], "localScale =");
        Assert.True(scale[0] >= 0.5f && scale[0] <= 0.7f && scale[1] >= -0.7f && scale[1] <= -0.5f && scale[2] >= 0.1f && scale[2] <= 0.3f);
        Assert.Matches("text = (Ship Manual|Star Charts|Reactor Basics|Cooking in Orbit),", s[2]);
        Assert.Matches("text = (Volume I|Second Edition|For Crewmates|Abridged),", s[3]);
    }

    [Fact]
    public void DeadBodyPlaysParticlesAndLosesItsPhysicsAfterThreeSeconds()
    {
        string[] s = Start.Game(4, 2, "goto \"Player 2\"", "key q", "frames 1", "find DeadBody(Clone)", "wait 3", "find DeadBody(Clone)");
        // One frame after the kill the body plays particles and has a capsule collider; three
        // seconds later its Rigidbody and collider are gone.
        Assert.Contains("isPlaying = True", s[8]);
        Assert.Contains("CapsuleCollider:", s[8]);
        Assert.DoesNotContain("Rigidbody:", s[10]);
        Assert.DoesNotContain("CapsuleCollider:", s[10]);
    }

    [Fact]
    public void ProgressBarFillsByFinishedTasksOverTasksTimesPlayers()
    {
        string[] s = Start.Game(1, 2, "goto Mail", "key e", "click MailFinish", "frames 1", "show");
        // Worked: 1 finished over 1 task × 2 players is 0.5; the comma stops 0.55 from passing.
        Assert.Contains("progress fill 0.5,", s[9]);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // Only index 0 and the Quit click come back, so the show after it never runs.
        Assert.Equal(2, Start.Run(1, "click Quit", "show").Length);
    }

    [Fact]
    public void DebugObjectsHoldsThePlayerTaggedObjectsAtItsStart()
    {
        // Read before any join, the list is empty.
        Assert.Contains("playerTaggedObjects = []", Start.Run(1, "find DebugObjects")[1]);
    }
}
