/*
 * Checks game rules two ways. It drives the example game through Start's standard-input commands
 * for voting, killing and name saving. It also builds components directly to check task part ends,
 * the laptop task's finish and the progress fill.
 */
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on: voting out, killing, task parts, saving the name, the progress fill.
public class RuleTests
{
    // Seed 1, four players: the local player is a crewmate, Player 4 the impostor. Each meeting's
    // votes are given once the vote toggles open; the last line is what the screen shows after it.
    static string[] Meetings(params string[][] votes)
    {
        // Each meeting is three setup commands, its votes, a wait and a show. For example, a first
        // meeting with two votes puts its show at index 6.
        var commands = new List<string>();
        foreach (string[] meeting in votes)
        {
            commands.AddRange(new[] { "goto EmergencyButton", "key e", "wait 10" }.Concat(meeting).Concat(new[] { "wait 5", "show" }));
        }
        string[] s = Start.Game(1, 4, commands.ToArray());
        // Game prepends four commands, and section 0 is the loading output, so command i prints
        // into section i + 5. The index-6 show therefore reads s[11].
        return commands.Select((command, i) => command == "show" ? s[i + 5] : null).Where(shown => shown != null).ToArray();
    }

    [Fact]
    public void VoteOutEjectsOnlyAClearTopAndImpostorsWinAtParity()
    {
        // In order: a 1–1 tie between Player 2 and Player 3, a 1–1 tie between skip and Player 2,
        // skip winning 2–1, no votes, Player 2 alone with two votes, and Player 3 with two votes.
        // Only the last two have a clear top.
        string[] shown = Meetings(
            new[] { "click Vote2", "remote \"Player 3\" vote \"Player 3\"" },
            new[] { "click Skip", "remote \"Player 3\" vote \"Player 2\"" },
            new[] { "remote \"Player 2\" skip", "remote \"Player 3\" skip", "remote \"Player 4\" vote \"Player 2\"" },
            new string[0],
            new[] { "remote \"Player 3\" vote \"Player 2\"", "remote \"Player 4\" vote \"Player 2\"" },
            new[] { "click Vote3", "remote \"Player 4\" vote \"Player 3\"" });
        for (int i = 0; i < 4; i++)
        {
            Assert.DoesNotContain("tag Dead", shown[i]);
        }
        Assert.Contains("timeScale 1", shown[3]);
        Assert.Contains("player Player 2: tag Dead", shown[4]);
        Assert.DoesNotContain("Win", shown[4]);
        Assert.Contains("player Player 3: tag Dead", shown[5]);
        Assert.Contains("text UI/ImpostorsWin/Status: Defeat", shown[5]);
        // The doubled backslash matches a printed backslash followed by n, not a line break.
        Assert.Contains("text UI/ImpostorsWin/Impostors: All Impostors:\\n, Player 4", shown[5]);
    }

    [Fact]
    public void KillNeedsReachAPlayerAndTheCooldownOver()
    {
        // Counting from 5, the kills at commands 7 and 9 come after walking away and at the
        // button, and the find at 10 shows no body. Command 12 kills Player 2. Command 14 fails on
        // Player 3 before the wait, and command 18 succeeds after it.
        string[] s = Start.Game(4, 4, "goto \"Player 2\"", "axis Vertical -1 40", "key q", "goto EmergencyButton", "key q", "find DeadBody(Clone)",
            "goto \"Player 2\"", "key q", "goto \"Player 3\"", "key q", "show", "wait 5", "goto \"Player 3\"", "key q", "show");
        Assert.Contains("? no object DeadBody(Clone)", s[10]);
        Assert.Contains("player Player 2: tag Dead", s[15]);
        Assert.Contains("player Player 3: tag Player", s[15]);
        Assert.Contains("player Player 3: tag Dead", s[19]);
        Assert.Contains("text UI/ImpostorsWin/Status: Success", s[19]);
    }

    [Fact]
    public void SavingTheSpawnedPlayersNameSavesPlayer()
    {
        // Commands 1–4 save two names in turn, the second being the spawned character object's
        // name. Command 8 then shows the joined player.
        string[] s = Start.Run(1, "type NameField Ann", "click SaveName", "type NameField Character_V2(Clone)", "click SaveName", "join 1", "frames 2", "key backspace", "show");
        Assert.Contains("player player: tag", s[8]);
    }
}

[Collection("Scene")]
public class ScriptRuleTests
{
    [Fact]
    public void EndTaskColoursEachPartAndCountsProgressOnceTheTaskIsWhole()
    {
        var task = new Task { TaskName = "ShredderBooks", TaskLength = 2 };
        GameManager.activeTasks = new[] { task };
        GameManager gameManager = new GameObject("GameManager", typeof(NetworkIdentity)).AddComponent<GameManager>();
        ProgressBar bar = new GameObject("Progress").AddComponent<ProgressBar>();
        Shredder shredder = new GameObject("Shredder").AddComponent<Shredder>();
        Valve valve = new GameObject("Valve").AddComponent<Valve>();
        Text line = new GameObject("Line").AddComponent<Text>();
        GameObject player = new GameObject("Player", typeof(NetworkIdentity), typeof(PlayerManager));
        player.GetComponent<PlayerManager>().Set("progressBar", bar);
        TaskPlayer taskPlayer = player.AddComponent<TaskPlayer>().Set("GameManager", gameManager).Set("shredder", shredder.gameObject).Set("taskObject", valve.gameObject)
            .Set("taskTexts", new Dictionary<string, Text> { ["ShredderBooks"] = line })
            .Set("partiallyFinishedColor", new Color(1, 1, 0)).Set("finishedColor", new Color(0, 1, 0));
        shredder.Active = true;

        // A task left before: the shredder's end reaches the shredder.
        taskPlayer.EndTask(false, null);
        // With TaskLength 2, the first part only makes the task partial and yellow and leaves
        // finishedTasks at 0.
        taskPlayer.EndTask(true, "ShredderBooks");
        Assert.False(shredder.Active);
        Assert.Equal((true, false, new Color(1, 1, 0), 0f), (task.PartiallyFinished, task.CompletelyFinished, line.color, bar.finishedTasks));
        // The second part completes the task, turns the line green and counts one finished task.
        taskPlayer.EndTask(true, "ShredderBooks");
        Assert.Equal((false, true, new Color(0, 1, 0), 1f), (task.PartiallyFinished, task.CompletelyFinished, line.color, bar.finishedTasks));
        // An end without completion afterwards leaves the count at 1.
        taskPlayer.EndTask(false, "ShredderBooks");
        Assert.Equal(1f, bar.finishedTasks);

        foreach (GameObject o in new[] { gameManager.gameObject, bar.gameObject, shredder.gameObject, valve.gameObject, line.gameObject, player })
        {
            o.SetActive(false);
        }
    }

    [Fact]
    public void LaptopFinishesWhenAWholeLineJumpsPastLetter490()
    {
        GameObject player = new GameObject("Player");
        // The object is inactive before TaskPlayer is added, so Unity does not call that
        // component's Awake.
        player.SetActive(false);
        TaskPlayer taskPlayer = player.AddComponent<TaskPlayer>();
        taskPlayer.camera = new GameObject("Camera", typeof(AudioListener));
        // The INF line takes letters 486 to 503 in one key press, the line break the next, and the
        // letter after it finishes the task.
        LaptopMining laptop = new GameObject("LaptopMining").AddComponent<LaptopMining>().Set("text", new string('a', 486) + "INF share accepted  done")
            .Set("hackerConosole", new GameObject("Console").AddComponent<TMPro.TMP_Text>()).Set("camera", new GameObject("TaskCamera", typeof(AudioListener)));
        laptop.StartTask(taskPlayer);
        // 486 single-letter presses, one for the INF line, one for the next step and one for the
        // letter after make 489.
        for (int i = 0; i < 489; i++)
        {
            Input.Press("a");
            EngineLoop.Step();
        }
        Assert.True(laptop.Finished);
        laptop.gameObject.SetActive(false);
    }

    [Fact]
    public void ProgressFillIsFinishedOverTasksTimesPlayersWithZeroTotalsRaisedToOne()
    {
        var fill = new GameObject("Fill", typeof(RectTransform));
        ProgressBar bar = new GameObject("Progress").AddComponent<ProgressBar>().Set("progressFill", fill);
        // With totalTasks and players both 0, each is raised to 1, so the fill is 1 / (1 × 1) = 1.
        bar.finishedTasks = 1;
        EngineLoop.Step();
        Assert.Equal(1f, fill.transform.localScale.x);
        bar.totalTasks = 3;
        bar.players = 4;
        // Here the fill is 6 / (3 × 4) = 0.5.
        bar.finishedTasks = 6;
        EngineLoop.Step();
        Assert.Equal(0.5f, fill.transform.localScale.x);
        bar.gameObject.SetActive(false);
    }
}
