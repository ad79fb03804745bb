/*
 * Builds the game's scenes in code, as their scene files would hold them: the menu, "Level-1" and
 * "Level-2". Every object gets a name that the commands use, and every component is wired as its
 * fields and comments say. SceneManager.sceneLoaded calls Build for the scene that is loaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.AI;

public class Scenes
{
    /// <summary>
    /// Maps each name to the object that commands address. Add stores every object here, and a
    /// later Add with the same name replaces the earlier entry.
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    public void Build(string sceneName)
    {
        // Forgets the previous scene's names, so commands reach only objects of the scene just
        // loaded.
        Objects.Clear();
        if (sceneName == "Menu")
        {
            // The menu holds only the two buttons, reached as "click StartButton StartGame" or
            // "click QuitButton QuitGame".
            Add("StartButton", Vector3.zero, typeof(GameStarter));
            Add("QuitButton", Vector3.zero, typeof(GameQuitter));
            return;
        }
        // Any scene name other than "Menu" and "Level-1" builds the second level.
        bool level1 = sceneName == "Level-1";
        // The shared parts come first, since both level builders look up LevelManager, Camera,
        // InteractiveManager or Exit in Objects. The first level's win canvas gets GameContinuer
        // and the second's gets GameQuitter.
        BuildLevel(level1 ? typeof(Level1Manager) : typeof(Level2Manager), level1 ? typeof(GameContinuer) : typeof(GameQuitter));
        if (level1)
        {
            BuildLevel1();
        }
        else
        {
            BuildLevel2();
        }
    }

    public T Get<T>(string name)
    {
        // Throws KeyNotFoundException for a name not built in the current scene.
        return Objects[name].GetComponent<T>();
    }

    GameObject Add(string name, Vector3 position, params Type[] components)
    {
        GameObject gameObject = new GameObject(name);
        // The position is given in world space, before any parent is set.
        gameObject.transform.position = position;
        foreach (Type component in components)
        {
            gameObject.AddComponent(component);
        }
        Objects[name] = gameObject;
        return gameObject;
    }

    GameObject AddChild(string name, GameObject parent, Vector3 localPosition, params Type[] components)
    {
        // The child is made at the origin, parented with its local values kept, then placed
        // relative to the parent. Tail at local (0, 1, -3) under the player at (0, 1, 0) sits at
        // world (0, 2, -3), since the player is neither turned nor scaled.
        GameObject child = Add(name, Vector3.zero, components);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    GameObject AddBox(string name, Vector3 position, Vector3 scale, string tag, params Type[] components)
    {
        GameObject box = Add(name, position, components);
        // Every box gets a Collider after the listed components, then its scale and tag, so
        // contact commands can name it.
        box.AddComponent<Collider>();
        box.transform.localScale = scale;
        box.tag = tag;
        return box;
    }

    void BuildLevel(Type levelManagerType, Type winButtonType)
    {
        // The pause menu object carries GameStarter and GameQuitter, so "click CanvasMenu" with
        // one of their method names reaches their buttons.
        GameObject menu = Add("CanvasMenu", Vector3.zero, typeof(CanvasGroup), typeof(GameStarter), typeof(GameQuitter));
        // Both canvases start hidden, and Show reports PAUSED or YOU WIN only once a script raises
        // their alpha.
        CanvasGroup pauseMenu = Hide(menu.GetComponent<CanvasGroup>());
        CanvasGroup winCanvas = Hide(Add("WinCanvas", Vector3.zero, typeof(CanvasGroup), winButtonType).GetComponent<CanvasGroup>());

        // The objective manager writes to the separate ObjectiveText object, which Show prints as
        // the HUD, and it shares the pause canvas with the level manager.
        ObjectiveManagerController objectives = Add("HUD", Vector3.zero, typeof(ObjectiveManagerController)).GetComponent<ObjectiveManagerController>();
        objectives.ObjectiveText = Add("ObjectiveText", Vector3.zero, typeof(Text)).GetComponent<Text>();
        objectives.PauseCanvas = pauseMenu;
        HealthBar healthBar = Add("HealthBar", Vector3.zero, typeof(HealthBar)).GetComponent<HealthBar>();
        // The slider is an object of its own, so Show can read health from it by name.
        healthBar.slider = Add("HealthSlider", Vector3.zero, typeof(Slider)).GetComponent<Slider>();
        GameObject gameOverText = Add("GameOverText", Vector3.zero, typeof(Text));
        gameOverText.GetComponent<Text>().text = "Game Over";

        GameObject levelManagerObject = Add("LevelManager", Vector3.zero, levelManagerType);
        // GetComponent<LevelManager> has to find the Level1Manager or Level2Manager added just
        // before. Both are used here as LevelManager subclasses, or the next two lines would fail
        // on null.
        LevelManager levelManager = levelManagerObject.GetComponent<LevelManager>();
        levelManager.ObjectiveManager = objectives;
        levelManager.PauseMenu = pauseMenu;

        AudioEventManager audio = Add("AudioEventManager", Vector3.zero, typeof(AudioEventManager)).GetComponent<AudioEventManager>();
        // Sound events are given an EventSound3D template made through StandInLoop.MakePrefab.
        audio.eventSound3DPrefab = StandInLoop.MakePrefab(new GameObject("EventSound3D")).AddComponent<EventSound3D>();
        // Every public AudioClip field of AudioEventManager is filled by reflection and named
        // after its field, so the speaker's console line shows which field played. A new clip
        // field is covered with no change here.
        foreach (FieldInfo field in typeof(AudioEventManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                // Blank half-second clips stand in for the sound art.
                field.SetValue(audio, AudioClip.Create(field.Name, 22050, 1, 44100, false));
            }
        }

        GameObject floors = Add("Floors", Vector3.zero);
        // These are four faces of a 40-unit box room. The bottom at y 0 and the top at y 40 are
        // flat 40 by 40 slabs, and the west and east walls stand at x -20 and x 20, centred at y
        // 20.
        GameObject[] walkableFloors =
        {
            AddFloor("FloorBottom", floors, new Vector3(0, 0, 0), new Vector3(40, 1, 40), Floor.FloorIdentifier.Bottom),
            AddFloor("FloorWest", floors, new Vector3(-20, 20, 0), new Vector3(1, 40, 40), Floor.FloorIdentifier.West),
            AddFloor("FloorTop", floors, new Vector3(0, 40, 0), new Vector3(40, 1, 40), Floor.FloorIdentifier.Top),
            AddFloor("FloorEast", floors, new Vector3(20, 20, 0), new Vector3(1, 40, 40), Floor.FloorIdentifier.East),
        };
        // The floor manager gets both the parent of all floors and the walkable ones, in the order
        // bottom, west, top, east; the interactive manager then shares it.
        FloorManager floorManager = Add("FloorManager", Vector3.zero, typeof(FloorManager)).GetComponent<FloorManager>();
        floorManager.floors = floors;
        floorManager.walkableFloors = walkableFloors;
        InteractiveManager interactiveManager = Add("InteractiveManager", Vector3.zero, typeof(InteractiveManager)).GetComponent<InteractiveManager>();
        interactiveManager.floorManager = floorManager;

        // The player starts one unit above the bottom floor's centre. Its tag and layer are set
        // after all components are added.
        GameObject player = Add("Player", new Vector3(0, 1, 0), typeof(KaijuDinoController), typeof(KaijuScript), typeof(PlayerObject),
            typeof(PlayerVelocityReporter), typeof(PlayerInput), typeof(Collider));
        player.tag = "Player";
        // Describe tests the camera's culling mask against this layer.
        player.layer = LayerMask.NameToLayer("Player");
        // The camera starts 7 units above and 12 behind the player's start.
        GameObject camera = Add("Camera", new Vector3(0, 7, -12), typeof(Camera), typeof(CameraController));
        CameraController cameraController = camera.GetComponent<CameraController>();
        cameraController.player = player;
        cameraController.fm = floorManager;
        cameraController.PlayerCullingDistance = 3;

        KaijuDinoController dino = player.GetComponent<KaijuDinoController>();
        dino.myCamera = camera;
        dino.interactiveManager = interactiveManager;
        dino.LevelManager = levelManagerObject;
        dino.FloorManager = floorManager;
        // The tail collider sits 3 units behind and 1 above the player and starts inactive. Since
        // Contact requires active objects, tail contacts fail until a script turns it on.
        dino.TailCollider = AddChild("Tail", player, new Vector3(0, 1, -3), typeof(Collider), typeof(TailCollisionHandler));
        dino.TailCollider.SetActive(false);
        // All four bumpers share the same point, 4.16 units above the player.
        dino.LeftBumper = AddChild("LeftBumper", player, new Vector3(0, 4.16f, 0));
        dino.RightBumper = AddChild("RightBumper", player, new Vector3(0, 4.16f, 0));
        dino.FrontBumper = AddChild("FrontBumper", player, new Vector3(0, 4.16f, 0));
        dino.BackBumper = AddChild("BackBumper", player, new Vector3(0, 4.16f, 0));
        // The player's KaijuScript gets the health bar Show reads, the game-over text whose
        // activation Show reports, and the level manager object.
        KaijuScript health = player.GetComponent<KaijuScript>();
        health.healthBar = healthBar;
        health.GameOverTextObject = gameOverText;
        health.LevelManager = levelManagerObject;

        // There is one exit in both levels, a unit box at (0, 1, 18). The second level's coin
        // manager takes it from Objects, and its Win script holds the win canvas built above.
        GameObject exit = AddBox("Exit", new Vector3(0, 1, 18), Vector3.one, "Untagged", typeof(ExitController), typeof(Win));
        exit.GetComponent<Win>().WinCanvas = winCanvas;
    }

    static CanvasGroup Hide(CanvasGroup canvas)
    {
        // Zero alpha hides the canvas, and clearing interactable and blocksRaycasts keeps its
        // buttons from taking UI clicks. The canvas is returned so the call can be chained.
        canvas.alpha = 0;
        canvas.interactable = false;
        canvas.blocksRaycasts = false;
        return canvas;
    }

    GameObject AddFloor(string name, GameObject floors, Vector3 position, Vector3 scale, Floor.FloorIdentifier identifier)
    {
        GameObject floor = AddBox(name, position, scale, "Floor", typeof(Floor));
        // The floor keeps its world placement when parented. Floors sits at the origin, so the
        // given positions stand.
        floor.transform.SetParent(floors.transform, true);
        floor.GetComponent<Floor>().floorIdentifier = identifier;
        return floor;
    }

    void BuildLevel1()
    {
        // The triggers take the level manager's GameObject, not its component.
        GameObject levelManager = Objects["LevelManager"];
        Add("Greeter", Vector3.zero, typeof(Jalnevik), typeof(Jalvazo));
        Add("Environment", Vector3.zero, typeof(scr), typeof(RotateEnvironment), typeof(NavMeshBaker));

        // The hint box at (5, 1, 5) carries a hint text. The objective box at (-5, 1, 5) carries a
        // new objective with ClearExisting set.
        TriggerHint hint = AddBox("HintTrigger", new Vector3(5, 1, 5), Vector3.one, "Untagged", typeof(TriggerHint)).GetComponent<TriggerHint>();
        hint.LevelManager = levelManager;
        hint.Hint = "Turn the world to reach the ledge";
        TriggerObjective objective = AddBox("ObjectiveTrigger", new Vector3(-5, 1, 5), Vector3.one, "Untagged", typeof(TriggerObjective)).GetComponent<TriggerObjective>();
        objective.LevelManager = levelManager;
        objective.Objective = "Defeat the monster";
        objective.ClearExisting = true;

        // The flask is a child of its holder, which carries Destructor. The flask itself is tagged
        // HealthFlask and has its own collider.
        GameObject flaskHolder = Add("FlaskHolder", new Vector3(3, 1, 0), typeof(Destructor));
        GameObject flask = AddChild("Flask", flaskHolder, Vector3.zero, typeof(Collider), typeof(HealthFlaskController), typeof(Animation), typeof(FlaskRotator));
        flask.tag = "HealthFlask";

        AddBox("PickUp", new Vector3(10, 2, 0), Vector3.one, "PickUp", typeof(Rotator));
        GameObject wall = AddBox("Wall", new Vector3(15, 5, 0), new Vector3(1, 10, 40), "Untagged", typeof(Wall));
        // The wall goes on the Walls layer; the crate below gets no collider, so contact commands
        // cannot name it.
        wall.layer = LayerMask.NameToLayer("Walls");
        Add("Crate", new Vector3(-8, 1, 0), typeof(Lifter));

        // The monster is a 10-unit box tagged Monster, with a NavMeshAgent that its MonsterAI is
        // handed directly.
        GameObject monster = AddBox("Monster", new Vector3(10, 1, 10), new Vector3(10, 10, 10), "Monster", typeof(Animator), typeof(NavMeshAgent), typeof(MonsterAI));
        MonsterAI monsterAI = monster.GetComponent<MonsterAI>();
        monsterAI.navMeshAgent = monster.GetComponent<NavMeshAgent>();
        // The inner collider is a child at the monster's centre, and the sword is one unit up and
        // forward, tagged MonsterWeapon.
        monsterAI.innerColliderReporter = AddChild("MonsterInner", monster, Vector3.zero, typeof(Collider), typeof(InnerColliderReporter)).GetComponent<InnerColliderReporter>();
        GameObject sword = AddChild("Sword", monster, new Vector3(0, 1, 1), typeof(Collider), typeof(SwordCollisionReporter));
        sword.tag = "MonsterWeapon";
        monsterAI.swordCollisionReporter = sword.GetComponent<SwordCollisionReporter>();
        // The three checkpoints form an L: the first at the monster's start, the second 4 units
        // along x, the third 4 units further along z.
        monsterAI.currentCheckPoints = new[]
        {
            Add("CheckPoint1", new Vector3(10, 1, 10), typeof(MeshRenderer), typeof(MonsterCheckPoint)),
            Add("CheckPoint2", new Vector3(14, 1, 10), typeof(MeshRenderer), typeof(MonsterCheckPoint)),
            Add("CheckPoint3", new Vector3(14, 1, 14), typeof(MeshRenderer), typeof(MonsterCheckPoint)),
        };
        // The monster manager lists this monster only.
        Add("MonsterManager", Vector3.zero, typeof(MonsterManager)).GetComponent<MonsterManager>().monsters = new[] { monster };

        // The condor is tagged "Flying Monster", floats 5 units up and has no NavMeshAgent.
        GameObject condor = AddBox("Condor", new Vector3(-10, 5, 10), new Vector3(10, 10, 10), "Flying Monster", typeof(Animator), typeof(CondorAI));
        CondorAI condorAI = condor.GetComponent<CondorAI>();
        condorAI.innerColliderReporter = AddChild("CondorInner", condor, Vector3.zero, typeof(Collider), typeof(InnerColliderReporter)).GetComponent<InnerColliderReporter>();
        // Its two points are bare objects 4 units apart along x, the first at the condor's start.
        condorAI.currentCheckPoints = new[]
        {
            Add("CondorPoint1", new Vector3(-10, 5, 10)),
            Add("CondorPoint2", new Vector3(-14, 5, 10)),
        };
    }

    void BuildLevel2()
    {
        // The non-Level-1 branch added Level2Manager, so the component is read as that type. Its
        // counts match the three door buttons and three coins built below.
        Level2Manager levelManager = Get<Level2Manager>("LevelManager");
        levelManager.NumPhase2Buttons = 3;
        levelManager.NumPhase3Coins = 3;

        Material red = new Material { name = "Red", color = new Color(1, 0, 0) };
        Material green = new Material { name = "Green", color = Color.green };
        DoorButtonController[] buttons = new DoorButtonController[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Indices 0 to 2 become DoorButton1 to DoorButton3, and index 3 becomes HiddenButton.
            string name = i < 3 ? "DoorButton" + (i + 1) : "HiddenButton";
            // The buttons are spaced 10 apart along x, at -15, -5, 5 and 15, all at z 15.
            buttons[i] = AddBox(name, new Vector3(-15 + 10 * i, 0.5f, 15), Vector3.one, "Untagged", typeof(MeshRenderer), typeof(DoorButtonController)).GetComponent<DoorButtonController>();
            buttons[i].RedMaterial = red;
            buttons[i].GreenMaterial = green;
            // Every button starts red and also holds the green material.
            buttons[i].GetComponent<MeshRenderer>().material = red;
        }
        GameObject giantDoor = Add("GiantDoor", new Vector3(0, 5, 19), typeof(GiantDoorController));
        GiantDoorController giantDoorController = giantDoor.GetComponent<GiantDoorController>();
        // Both door leaves sit at the door's centre, each turned -90 degrees about z.
        giantDoorController.Door1 = AddChild("Door1", giantDoor, new Vector3(0, 0, 0));
        giantDoorController.Door2 = AddChild("Door2", giantDoor, new Vector3(0, 0, 0));
        giantDoorController.Door1.transform.localRotation = Quaternion.Euler(0, 0, -90);
        giantDoorController.Door2.transform.localRotation = Quaternion.Euler(0, 0, -90);
        DoorButtonManager doorButtonManager = Add("DoorButtonManager", Vector3.zero, typeof(DoorButtonManager)).GetComponent<DoorButtonManager>();
        // Only the three door buttons go to the manager; the hidden button is used by the hidden
        // door instead.
        doorButtonManager.DoorButtonControllers = new[] { buttons[0], buttons[1], buttons[2] };
        doorButtonManager.GiantDoor = giantDoorController;
        doorButtonManager.LevelManager = levelManager;

        // The hidden door's target lies 4 units from it along -z, and its spotlight is 6 units
        // above it.
        HiddenDoorController hiddenDoor = Add("HiddenDoor", new Vector3(-18, 2, -10), typeof(HiddenDoorController)).GetComponent<HiddenDoorController>();
        hiddenDoor.TriggerButton = buttons[3];
        hiddenDoor.SlideTarget = Add("HiddenDoorTarget", new Vector3(-18, 2, -14));
        hiddenDoor.Spotlight = Add("Spotlight", new Vector3(-18, 8, -10), typeof(Light)).GetComponent<Light>();

        CoinManager coinManager = Add("CoinManager", Vector3.zero, typeof(CoinManager)).GetComponent<CoinManager>();
        coinManager.Exit = Objects["Exit"];
        coinManager.LevelManager = levelManager;
        // Three coins tagged Coin stand at x -5, 0 and 5, all at z -5.
        coinManager.Coins = new CoinController[3];
        for (int i = 0; i < 3; i++)
        {
            coinManager.Coins[i] = AddBox("Coin" + (i + 1), new Vector3(-5 + 5 * i, 1, -5), Vector3.one, "Coin", typeof(CoinController), typeof(CoinRotator)).GetComponent<CoinController>();
        }
        AddBox("LightSwitch", new Vector3(10, 1, -15), Vector3.one, "Untagged", typeof(TurnLightsOn)).GetComponent<TurnLightsOn>().LevelManager = levelManager;

        // The cart is a box tagged Cart with a Rigidbody, 4 units along x from the stopper, with
        // the cart bumper between them at x -12.
        GameObject cart = AddBox("Cart", new Vector3(-10, 1, -5), Vector3.one, "Cart", typeof(Rigidbody));
        // The stopper's StopSlide is given the RotateLock on the Lock object, 2 units above it.
        AddBox("Stopper", new Vector3(-14, 1, -5), Vector3.one, "Untagged", typeof(StopSlide)).GetComponent<StopSlide>().LockRotator =
            Add("Lock", new Vector3(-14, 3, -5), typeof(RotateLock)).GetComponent<RotateLock>();
        Add("CartBumper", new Vector3(-12, 1, -5), typeof(CartBumper)).GetComponent<CartBumper>().Cart = cart;
        // The slider starts at y 10, above its two stops at y 5 and y 0.
        SliderControl slider = Add("Slider", new Vector3(12, 10, 5), typeof(SliderControl), typeof(SlidingDoorPlaySound)).GetComponent<SliderControl>();
        slider.Stop1 = Add("Stop1", new Vector3(12, 5, 5));
        slider.Stop2 = Add("Stop2", new Vector3(12, 0, 5));
        // The slide block at y 6 is anchored 5 units below it.
        Add("SlideBlock", new Vector3(16, 6, 5), typeof(slide)).GetComponent<slide>().anchor = Add("SlideAnchor", new Vector3(16, 1, 5));

        AddBox("Plug", new Vector3(8, 1, -10), Vector3.one, "Untagged", typeof(MeshRenderer), typeof(BlinkPlug), typeof(PlugPlaySound));
        AddBox("Plant", new Vector3(-3, 1, 8), Vector3.one, "Untagged", typeof(CollsionScript));

        // The extra controllers exist only in this level.
        BuildOtherPlayers();
    }

    /// <summary>
    /// The other player controllers stand beside the dino, each with its own PlayerInput; input
    /// commands reach one of them when they name it.
    /// </summary>
    void BuildOtherPlayers()
    {
        GameObject camera = Objects["Camera"];
        CameraController cameraController = camera.GetComponent<CameraController>();
        InteractiveManager interactiveManager = Get<InteractiveManager>("InteractiveManager");

        // MotionDino shares the camera, camera controller, interactive manager and level manager
        // with the dino. Its tail has only a Collider and starts active.
        GameObject motionDino = Add("MotionDino", new Vector3(-6, 1, 0), typeof(DinoMotionControllerScript), typeof(PlayerInput), typeof(Collider));
        DinoMotionControllerScript motion = motionDino.GetComponent<DinoMotionControllerScript>();
        motion.myCamera = camera;
        motion.CameraControl = cameraController;
        motion.interactiveManager = interactiveManager;
        motion.LevelManager = Objects["LevelManager"];
        motion.TailCollider = AddChild("MotionTail", motionDino, new Vector3(0, 1, -3), typeof(Collider));

        // The ball shares the same camera and interactive manager and moves with speed 10.
        GameObject ball = Add("Ball", new Vector3(6, 1, 0), typeof(Rigidbody), typeof(PlayerController), typeof(PlayerInput));
        PlayerController ballController = ball.GetComponent<PlayerController>();
        ballController.speed = 10;
        ballController.Camera = camera;
        ballController.CameraControl = cameraController;
        ballController.interactiveManager = interactiveManager;

        // PlaygroundDino gets no fields set, only a PlayerInput so that input can name it.
        Add("PlaygroundDino", new Vector3(0, 1, -6), typeof(AnimationPlayGroundScript), typeof(PlayerInput));
    }
}
