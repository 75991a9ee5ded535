/*
 * Builds the game's scene graph by hand in Build, which Program calls once before the first frame.
 * It makes the networked managers and doors first, then the UI, task objects, books, prefabs, menu
 * and debug objects, and last fills GameManager's saved fields. Make places each object under a
 * named parent, so the paths and names that scripts and Program.Find look up exist. Saved fields
 * are filled by the Set calls chained on each component. Order matters: netIds follow scene order,
 * and GameManager's setup reads the player prefab that BuildPrefabs gives to NetworkManager.
 */
using System;
using System.Collections.Generic;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's scene and prefabs hold, as Unity's scene load would: only the objects the
/// scripts look up, by their names, with the saved values they read. There is no art.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Both are set by Build; Program.Join uses them to add players and to give the local player's
    /// PlayerSetup to the menu.
    /// </summary>
    public static NetworkManager NetworkManager;
    public static CustomizeCharacter Customize;

    /// <summary>
    /// The console text for the laptop task, passed to LaptopMining as its text field.
    /// </summary>
    const string LaptopText = "> miner v2.1 starting  INF loading wallet 0x7f3a...c21e  > connecting to pool eu-west  "
        + "INF pool accepted worker rig-04  > fetching block template  > target 00000000ffff0000  > hashing nonce range 0-65535  "
        + "ERR share rejected: stale job  > refreshing template  > hashing nonce range 65536-131071  INF share accepted 1/1  "
        + "> temperature 71C fan 64%  > hashing nonce range 131072-196607  ERR gpu1 hashrate drop, restarting kernel  "
        + "> kernel restarted  INF share accepted 2/2  > hashing nonce range 196608-262143  > block candidate found  "
        + "> submitting block  INF block accepted, reward 0.0042  > payout queued  > miner idle  > shutting down  ";

    /// <summary>
    /// Components are added when the object is made. A null parent leaves it at the root, and x, y
    /// and z are local to the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Adds a collider of type T with the given radius and returns it, so callers can set more on
    /// it, such as isTrigger.
    /// </summary>
    static T Solid<T>(GameObject go, float radius) where T : Collider
    {
        T collider = go.AddComponent<T>();
        collider.radius = radius;
        return collider;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static TMP_Text Tmp(string name, GameObject parent, string text = "")
    {
        TMP_Text label = Make(name, parent).AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    static Button Click(string name, GameObject parent, UnityAction action)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static GameObject TaskCamera(GameObject parent)
    {
        // Each task gets its own camera one unit in front of it, inactive from the start.
        GameObject camera = Make("TaskCamera", parent, 0, 0, 1, typeof(Camera), typeof(AudioListener));
        camera.SetActive(false);
        return camera;
    }

    public static void Build()
    {
        // With GameManager and ServerManager, the seven doors hold netIds 1 to 9, so the first
        // player gets netId 10, which the scripts' offsets read as "Player 1".
        GameObject gameManagerObject = Make("GameManager", null, 0, 0, 0, typeof(NetworkIdentity), typeof(GameManager));
        Make("ServerManager", null, 0, 0, 0, typeof(NetworkIdentity), typeof(ServerManager));
        // The calls are evaluated from the outside in, giving the path
        // _Environment/_Cafeteria/_InteractableObjects/_Doors.
        GameObject doors = Make("_Doors", Make("_InteractableObjects", Make("_Cafeteria", Make("_Environment"))));
        for (int i = 1; i <= 7; i++)
        {
            // i - 4 spreads the seven doors from x -3 to x 3 along z 16.
            GameObject door = Make("Door" + i, doors, i - 4, 1.5f, 16, typeof(NetworkIdentity));
            door.AddComponent<Door>().Set("collision", Solid<BoxCollider>(door, 0.4f));
        }
        NetworkManager = Make("NetworkManager", null, 0, 0, 0, typeof(NetworkManager), typeof(AutoServerStart)).GetComponent<NetworkManager>();

        GameObject ui = Make("UI");
        GameObject progress = Make("Progress", ui);
        GameObject progressCanvas = Make("Canvas", progress);
        Make("Panel", progressCanvas);
        // Program's show command prints this object's x scale as the progress fill.
        GameObject fill = Make("Fill", progressCanvas, 0, 0, 0, typeof(RectTransform));
        ProgressBar progressBar = progress.AddComponent<ProgressBar>().Set("progressFill", fill);

        GameObject meetingObject = Make("Meeting", ui);
        GameObject meetingCanvas = Make("Canvas", meetingObject);
        GameObject chat = Make("_Chat", meetingCanvas);
        // Gives the chat the path _Chat/Scroll View/Viewport/Content.
        Make("Content", Make("Viewport", Make("Scroll View", chat)));
        Make("ChatInput", chat).AddComponent<TMP_InputField>();
        Meeting meeting = meetingObject.AddComponent<Meeting>();
        var panels = new GameObject[4];
        var toggles = new Toggle[4];
        for (int i = 0; i < 4; i++)
        {
            panels[i] = Make("PlayerPanel" + (i + 1), meetingCanvas);
            Label("Name", panels[i]);
            toggles[i] = Make("Vote" + (i + 1), panels[i], 0, 0, 0, typeof(Vote)).AddComponent<Toggle>();
            Toggle toggle = toggles[i];
            // Only turning a toggle on casts a vote, for the panel's Vote object; turning it off
            // does nothing.
            toggle.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    meeting.VoteForPlayer(toggle.gameObject);
                }
            });
        }
        Button skip = Click("Skip", meetingCanvas, meeting.SkipVoting);
        Click("ChatButton", meetingCanvas, meeting.OpenChat);
        // Meeting gets the panels and toggles as parallel arrays: index i belongs to PlayerPanel(i
        // + 1).
        meeting.Set("GameManager", gameManagerObject.GetComponent<GameManager>()).Set("playerPanels", panels)
            .Set("voteOutToggles", toggles).Set("chat", chat).Set("skipVoting", skip);

        GameObject impostorsWin = Make("ImpostorsWin", ui);
        Label("Status", impostorsWin);
        Label("Impostors", impostorsWin);
        GameObject crewmatesWin = Make("CrewmatesWin", ui);
        Label("Status", crewmatesWin);
        Label("Crewmates", crewmatesWin);

        // ImpostorUI is a Canvas, so Program's show command hides its Use and Report labels
        // whenever that canvas is disabled.
        GameObject impostorUI = Make("ImpostorUI", null, 0, 0, 0, typeof(Canvas));
        Label("Use", impostorUI, "Use");
        Label("Report", impostorUI, "Report");
        Make("CrewmateUI", null, 0, 0, 0, typeof(Canvas));
        Make("Kill", null, 0, 0, 0, typeof(Button));

        GameObject openingCanvas = Make("Canvas", Make("OpeningScene"));
        // CrewInfoImpostors sits under CrewText and is found later by name for GameManager's
        // crewTextImpoInfo, so the name must stay unique.
        Tmp("CrewInfoImpostors", Tmp("CrewText", openingCanvas, "Crewmate").gameObject);
        Tmp("ImpoText", openingCanvas, "Impostor");

        Label("Minimap", null, "Minimap: the ship from above");
        // The cafeteria doors label also carries a Button, so it can be clicked.
        Label("DoorsCafeteria", Make("RawImage", Make("Canvas", Make("SabotageMap"))), "Sabotage: cafeteria doors").gameObject.AddComponent<Button>();

        // Tagged "EmergencyButton", with a 0.6 collider at (0, 1.5, 6).
        GameObject emergencyButton = Make("EmergencyButton", null, 0, 1.5f, 6, typeof(Outline));
        emergencyButton.tag = "EmergencyButton";
        Solid<BoxCollider>(emergencyButton, 0.6f);
        var spawnPoints = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // i * 2 - 3 puts the four spawn points at x -3, -1, 1 and 3.
            spawnPoints[i] = Make("SpawnPoint" + (i + 1), null, i * 2 - 3, 1, 0);
        }

        // This order becomes GameManager's AllTasks: mail, laptop, valve, shredder.
        Task[] tasks = { BuildMail(), BuildLaptop(), BuildValve(), BuildShredder() };
        BuildBooks();
        BuildPrefabs();

        GameObject nameField = Make("NameField", Make("Menu"), 0, 0, 0, typeof(InputField));
        // Menu is made as the NameField's parent, so both exist before the buttons below are added
        // to Menu.
        GameObject menu = nameField.transform.parent.gameObject;
        SetPlayerName setPlayerName = nameField.AddComponent<SetPlayerName>().Set("connectButton", Make("Connect", menu).AddComponent<Button>());
        // Program's type command fires onEndEdit on this field, which runs SetName.
        nameField.GetComponent<InputField>().onEndEdit.AddListener(setPlayerName.SetName);
        Click("SaveName", menu, setPlayerName.SaveName);
        Click("Quit", menu, Make("QuitGame", menu).AddComponent<Quit>().QuitGame);
        // Kept static for Program.Join, which hands it the local player's PlayerSetup.
        Customize = Make("Customize", menu).AddComponent<CustomizeCharacter>().Set("nameInput", nameField.GetComponent<InputField>());
        Click("SelectName", menu, Customize.SelectName);
        Make("LanMultiplayerButton", menu, 0, 0, 0, typeof(Button), typeof(LanMultiplayerButton));
        Make("DebugObjects", null, 0, 0, 0, typeof(DebugObjects));

        GameObject debugCharacter = Make("DebugCharacter", null, -12, 1, -8);
        Transform debugCamera = Make("Camera", debugCharacter, 0, 0.5f, 0).transform;
        // The debug character stands apart at (-12, 1, -8), with its camera half a unit above.
        debugCharacter.AddComponent<DebugCharacterController>().Set("controller", Solid<CharacterController>(debugCharacter, 1))
            .Set("speed", 5).Set("camera", debugCamera).Set("mouseSpeed", 50);

        // GameManager is filled last because it needs the player prefab that BuildPrefabs put on
        // NetworkManager and CrewInfoImpostors made above. The vote lists start empty.
        gameManagerObject.GetComponent<GameManager>().Set("materials", new[] { new Material("Red"), new Material("Blue"), new Material("Green"), new Material("Yellow") })
            .Set("AllTasks", tasks).Set("spawnPoints", spawnPoints).Set("progressBar", progressBar)
            .Set("playerManager", NetworkManager.playerPrefab.GetComponent<PlayerManager>()).Set("meetingObject", meetingObject)
            .Set("crewTextImpoInfo", GameObject.Find("CrewInfoImpostors").GetComponent<TMP_Text>())
            .Set("votedForPlayerGameManager", new List<GameObject>()).Set("playersThatSkippedGameManager", new List<GameObject>());
    }

    static Task Given(string name, string description, params GameObject[] objects)
    {
        // A task's objects start inactive; every task has a length of 1.
        foreach (GameObject o in objects)
        {
            o.SetActive(false);
        }
        return new Task { TaskName = name, TaskDescription = description, TaskLength = 1, AllObjects = objects };
    }

    static Task BuildMail()
    {
        GameObject mailObject = Make("Mail", null, 8, 1.5f, 0, typeof(Outline));
        Solid<BoxCollider>(mailObject, 0.6f);
        Mail mail = mailObject.AddComponent<Mail>();
        GameObject canvas = Make("Canvas", mailObject);
        // fields[i] holds the From, Preview, Title and Message texts of mail i + 1. The ConvertAll
        // calls below split them by column, so nameFields[i] is mail i + 1's From.
        var fields = new TMP_Text[4][];
        for (int i = 0; i < 4; i++)
        {
            GameObject inbox = Make("Inbox" + (i + 1), canvas);
            GameObject open = Make("Mail" + (i + 1) + "Body", canvas);
            fields[i] = new[] { Tmp("From", inbox), Tmp("Preview", inbox), Tmp("Title", open), Tmp("Message", open) };
        }
        // The method names are passed as the Mail class declares them.
        UnityAction[] shows = { mail.Show1, mail.Schow2, mail.Schow3, mail.Show4 };
        for (int i = 0; i < 4; i++)
        {
            Click("Mail" + (i + 1), canvas, shows[i]);
        }
        Click("MailFinish", canvas, mail.FinishTask);
        mail.Set("nameFields", Array.ConvertAll(fields, f => f[0])).Set("shortMessageFields", Array.ConvertAll(fields, f => f[1]))
            .Set("titleFields", Array.ConvertAll(fields, f => f[2])).Set("messageFields", Array.ConvertAll(fields, f => f[3]))
            .Set("names", new[] { "Captain Reyes", "Navigation", "Medbay", "Cafeteria", "Security" })
            .Set("shortMessage", new[] { "Course check", "Asteroid field ahead", "Scan schedule", "Lunch menu", "Camera 3 is down" })
            .Set("title", new[] { "Course check at 0800", "Asteroids", "Your medical scan", "Today's menu", "Camera fault" })
            .Set("message", new[] { "Please confirm the heading before the morning shift.", "Shields up: we cross the field in two hours.",
                "Report to medbay for your weekly scan.", "Soup and bread, as every day.", "Camera 3 in the hallway shows only static." })
            .Set("camera", TaskCamera(mailObject));
        return Given("ReadMails", "Admin: read the mails", mailObject);
    }

    static Task BuildLaptop()
    {
        GameObject laptop = Make("LaptopMining", null, 8, 1.5f, 4, typeof(Outline));
        Solid<BoxCollider>(laptop, 0.6f);
        TMP_Text console = Tmp("Console", laptop);
        // The console starts inactive, apart from the laptop's own activation.
        console.gameObject.SetActive(false);
        laptop.AddComponent<LaptopMining>().Set("text", LaptopText).Set("hackerConosole", console).Set("camera", TaskCamera(laptop));
        return Given("MineBitcoins", "Office: mine bitcoins on the laptop", laptop);
    }

    static Task BuildValve()
    {
        GameObject valve = Make("Valve", null, 8, 1.5f, 8, typeof(Outline));
        valve.tag = "ValveTask";
        Solid<BoxCollider>(valve, 0.6f);
        // The needle is a separate root object, so Given deactivates it along with the valve.
        GameObject needle = Make("ValveNeedle", null, 8, 2.5f, 8);
        valve.AddComponent<Valve>().Set("dialNeedle", needle.transform);
        return Given("AdjustValve", "Engine: adjust the valve", valve, needle);
    }

    static Task BuildShredder()
    {
        // The shredding slot lies below camera level, so a book held level above it falls in when
        // dropped.
        GameObject shredder = Make("Shredder", null, -8, 0.9f, 2, typeof(Outline), typeof(Animator));
        shredder.tag = "Shredder";
        // The small trigger collider reports entries, such as a dropped book, without blocking
        // them.
        Solid<BoxCollider>(shredder, 0.25f).isTrigger = true;
        shredder.AddComponent<Shredder>().Set("animator", shredder.GetComponent<Animator>()).Set("booksToSchredder", 2);
        return Given("ShredderBooks", "Library: shred two books", shredder);
    }

    static void BuildBooks()
    {
        for (int i = 0; i < 4; i++)
        {
            // Books stand at x -8, -6.5, -5 and -3.5 on z 5. They are not part of any task's
            // objects, so they stay active from the start.
            GameObject book = Make("Book" + (i + 1), null, -8 + i * 1.5f, 0.2f, 5, typeof(Rigidbody));
            book.tag = "Portable";
            Solid<BoxCollider>(book, 0.2f);
            MeshRenderer renderer = book.AddComponent<MeshRenderer>();
            renderer.materials = new[] { new Material("Paper") };
            book.AddComponent<Book>().Set("materials", new[] { new Material("RedCover"), new Material("BlueCover"), new Material("LeatherCover") })
                .Set("titles", new[] { "Ship Manual", "Star Charts", "Reactor Basics", "Cooking in Orbit" })
                .Set("subTitles", new[] { "Volume I", "Second Edition", "For Crewmates", "Abridged" })
                .Set("renderer", renderer).Set("titleText", Tmp("Title", book)).Set("subTitleText", Tmp("SubTitle", book));
        }
    }

    static void BuildPrefabs()
    {
        GameObject textPrefab = Make("Text", null, 0, 0, 0, typeof(Text));
        EngineLoop.MakePrefab(textPrefab);

        GameObject deadBody = Make("DeadBody", null, 0, 0, 0, typeof(MeshRenderer), typeof(ParticleSystem), typeof(Rigidbody));
        deadBody.tag = "DeadBody";
        // Layer 9 matches Report's deadLayer mask below, 1 << 9 = 512, so the report check finds
        // dead bodies.
        deadBody.layer = 9;
        deadBody.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material("Body") };
        Solid<CapsuleCollider>(deadBody, 0.1f);
        deadBody.AddComponent<DeadCharacter>().Set("ps", deadBody.GetComponent<ParticleSystem>());
        EngineLoop.MakePrefab(deadBody);

        GameObject player = Make("Character_V2", null, 0, 1, 0, typeof(NetworkIdentity), typeof(Player), typeof(PlayerSetup), typeof(InputManager),
            typeof(PlayerManager), typeof(PlayerController), typeof(Role), typeof(Report), typeof(TaskPlayer), typeof(EmergencyMeeting),
            typeof(ShowGame), typeof(Hightlight), typeof(CharacterController), typeof(Animator));
        player.tag = "Player";
        player.GetComponent<CharacterController>().radius = 1;
        // The hitbox that the kill ray and the report check find: remote copies turn their
        // CharacterController off.
        Solid<CapsuleCollider>(player, 1);
        GameObject camera = Make("Camera", player, 0, 0.5f, 0, typeof(Camera), typeof(MouseLook), typeof(AudioListener), typeof(Carry));
        Make("Minimap", player, 0, 0, 0, typeof(SpriteRenderer));
        Make("Astronaut_Mesh", player, 0, 0, 0, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().materials = new[] { new Material("Suit"), new Material("Visor") };
        camera.GetComponent<MouseLook>().Set("Player", player.transform);
        camera.GetComponent<Carry>().Set("camera", camera.transform);
        PlayerController controller = player.GetComponent<PlayerController>().Set("controller", player.GetComponent<CharacterController>())
            .Set("speed", 5).Set("otherNetIDs", 9);
        player.GetComponent<PlayerManager>().Set("textPrefab", textPrefab).Set("deadPlayerPrefab", deadBody).Set("otherNetIDs", 9);
        player.GetComponent<Report>().Set("centerOfPlayer", player.transform).Set("deadLayer", (LayerMask)(1 << 9));
        player.GetComponent<TaskPlayer>().Set("camera", camera).Set("playerController", controller).Set("mouseLook", camera.GetComponent<MouseLook>())
            .Set("textPrefab", textPrefab).Set("partiallyFinishedColor", new Color(1, 1, 0)).Set("finishedColor", new Color(0, 1, 0));
        // What serves the local player only, reads input or looks through the camera is turned off on remote copies.
        player.GetComponent<PlayerSetup>().Set("componentsToDisable", new Behaviour[] { controller, player.GetComponent<TaskPlayer>(),
            player.GetComponent<ShowGame>(), camera.GetComponent<MouseLook>(), camera.GetComponent<Carry>(), camera.GetComponent<Camera>(), camera.GetComponent<AudioListener>() });
        EngineLoop.MakePrefab(player);
        // This must run before Build's final GameManager setup, which reads the PlayerManager from
        // this prefab.
        NetworkManager.playerPrefab = player;
    }
}
