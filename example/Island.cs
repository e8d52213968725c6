/*
 * Builds the whole island scene in code: each object is made through Make, given the game's
 * components, and has its public fields wired. One private field is set through reflection. Build
 * starts a fresh host scene, seeds the random generator and installs PlayController as the
 * animation hook, then BuildScene runs BuildHud, BuildPlayer, BuildThings and BuildEnemies in that
 * order, because later steps read objects made by earlier ones (the HUD bars, CanvasUI's
 * PlayerStates, Actions, Sun, Log). Hold and Press turn key names into held buttons and axis
 * values for a driver such as Program. IdleAttackLoop runs timed attack cycles for enemies that
 * have no script of their own to trigger them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The host's part that Unity plays for the game: builds the island scene from the game's classes,
/// wired as their lookups expect, plays the animation controllers' part and turns held keys into
/// axes. The example and the tests both build the scene here.
/// </summary>
public class Island
{
    /// <summary>
    /// Handles to the built objects, used by callers to act on the scene and report it; all are
    /// null until BuildScene has run.
    /// </summary>
    public GameObject PlayerRoot, MainCamera, CanvasUI, Damage, StatesUI, Notification, PausePanel, InventoryPanel,
        Indicators, RingMenu, BtnCancel, BtnBuild, HudElements, SunObject, Rock, Herb, Bottle, Meat, Log, Tree, Box,
        Rabbit, TerrainTree, WaterCollector, Shelter, Door, DoorLeaf, CaveStart, CaveExit, Rain, Storm, Leaves, Snow,
        UnderWater, Bubbles, Zombie, Kill, NightMonster, LizardMan, LizardCollision, Propeller, Music;
    public Player Player;
    public PlayerActions Actions;
    public FirstPersonController Controller;
    public Inventory Inventory;
    public BuildingSystem Building;
    public GameManager GameManager;
    public CycleDayNight Sun;
    public EnemyGenerator Generator;
    public ForestGenerator Forest;
    public Toggle Toggle;
    public Slot[] Slots;

    /// <summary>
    /// One Texture per icon name, so every request for the same name returns the same instance; for
    /// example, all six slots share one "Empty" texture.
    /// </summary>
    readonly Dictionary<string, Texture> icons = new Dictionary<string, Texture>();

    /// <summary>Begins a fresh scene and builds the island in it.</summary>
    public static Island Build(int seed = 1)
    {
        Host.NewScene();
        // Seeds UnityEngine.Random, so a given seed repeats the same random draws in the new
        // scene.
        Random.InitState(seed);
        // Installed before anything is built, so every Animator trigger in this scene is routed to
        // PlayController.
        Animator.Controller = PlayController;
        var island = new Island();
        island.BuildScene();
        return island;
    }

    /// <summary>The input manager's part: W/S, A/D and N/M held move their axes.</summary>
    public static void Hold(string name, bool held = true)
    {
        if (held)
            Input.Hold(name);
        else
            Input.Release(name);
        // All three axes are recomputed from the buttons currently held, not only the changed one,
        // so releasing D while A is still held leaves Horizontal at -1.
        Input.SetAxis("Vertical", Axis("S", "W"));
        Input.SetAxis("Horizontal", Axis("A", "D"));
        Input.SetAxis("LeftRight", Axis("N", "M"));
    }

    /// <summary>
    /// Gives 1, -1 or 0; with both keys of a pair held it gives 1 - 1 = 0.
    /// </summary>
    static float Axis(string negative, string positive) => (Input.GetButton(positive) ? 1 : 0) - (Input.GetButton(negative) ? 1 : 0);

    /// <summary>Presses a key or button for one frame.</summary>
    public static void Press(string name)
    {
        // One frame runs with the button down so a down-this-frame check can see it, then a second
        // frame runs after release so the next command starts with the button up.
        Hold(name);
        Host.Step();
        Hold(name, false);
        Host.Step();
    }

    /// <summary>
    /// The animation controllers: a trigger plays the clip the controller would, and the clip's
    /// event method is called as Unity's animation events do.
    /// </summary>
    static void PlayController(Animator animator, string trigger)
    {
        var go = animator.gameObject;
        // Branches are tried in order, and the first component found decides; an Animator on an
        // object with none of these components (the rabbit, the lizard man) has nothing played
        // here.
        if (go.GetComponent<AttackCollisionNotification>() is AttackCollisionNotification notification)
        {
            // A trigger that arrives while an attack clip is still playing is dropped; "Attack"
            // plays "attack", which contains "attack", so repeats within its 0.8 s are ignored.
            if (trigger.StartsWith("Attack") && !animator.CurrentState.Contains("attack"))
            {
                animator.Play(trigger.ToLower(), 0.8f);
                // The hit is notified as soon as the clip starts, not at a point within it.
                notification.Notify();
            }
        }
        else if (go.GetComponent<MutantAttack>() is MutantAttack mutantAttack && trigger == "Attack2")
        {
            // The mutant reacts only to "Attack2", with a 2.7 s clip, and hits the player at once.
            animator.Play("Attack2", 2.7f);
            mutantAttack.AttackPlayer();
        }
        else if (go.GetComponent<NightMonsterAttack>() is NightMonsterAttack monsterAttack && trigger.StartsWith("Attack"))
        {
            animator.Play(trigger, 1.5f);
            monsterAttack.AttackPlayer();
        }
        else if (go.GetComponent<EnemyZombieAnimator>() != null)
        {
            // Maps zombie triggers to clip names; any trigger not listed gives null and plays
            // nothing.
            string clip = trigger switch
            {
                "Attack" => "ZombieAttack", "Attack2" => "ZombieAttack2", "Jump" => "Jump", "HitCenter" => "ReactionHit", _ => null
            };
            if (clip != null)
                animator.Play(clip, 1.5f);
        }
    }

    /// <summary>
    /// SetParent with false keeps local coordinates, so position is relative to the parent, or to
    /// the world when parent is null; activation is set last, after tag and placement.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds a box-sized collider of x by y by z; trigger colliders report overlaps instead of
    /// blocking.
    /// </summary>
    static Collider Collide(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var c = go.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Each source gets its own clip, named after the object, with the given length (1 by default).
    /// </summary>
    static AudioSource Sound(GameObject go, float length = 1f)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(go.name + " sound", length);
        return source;
    }

    /// <summary>
    /// A UI element is an object at its parent's origin with one component of type T added.
    /// </summary>
    static T Widget<T>(string name, Transform parent, bool active = true) where T : Component, new() =>
        Make(name, Vector3.zero, parent, active: active).AddComponent<T>();

    /// <summary>
    /// On a miss the new Texture is stored and returned by the same expression.
    /// </summary>
    Texture Icon(string name) => icons.TryGetValue(name, out var t) ? t : icons[name] = new Texture(name);

    /// <summary>A pickup tagged "Item", with its icon, trigger and hidden prompt.</summary>
    GameObject Pickup<T>(string name, string icon, Vector3 position, System.Action<T, GameObject> setPrompt) where T : Component, new()
    {
        var go = Make(name, position, tag: "Item");
        Collide(go, 2, 2, 2, true);
        go.AddComponent<Item>().Texture = Icon(icon);
        setPrompt(go.AddComponent<T>(), Make("Prompt", Vector3.up, go.transform, active: false));
        return go;
    }

    /// <summary>
    /// Writes a non-public instance field by name; if no such field exists, GetField returns null
    /// and the SetValue call throws.
    /// </summary>
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    void BuildScene()
    {
        // The ground box is 40 high and centred at y = -20, so its top is at y = -20 + 40 / 2 = 0.
        Collide(Make("TerrainIsland", new Vector3(0, -20, 0)), 2000, 40, 2000);
        // The sun object, tagged "Sun", carries the Light, the day-night cycle and GameActions.
        SunObject = Make("Sun", new Vector3(0, 100, 0), tag: "Sun");
        SunObject.AddComponent<Light>();
        Sun = SunObject.AddComponent<CycleDayNight>();
        SunObject.AddComponent<GameActions>();
        // The order matters: the player reads the HUD and the game manager, the things read
        // Actions and Sun, and the enemies read Damage.
        BuildHud();
        BuildPlayer();
        BuildThings();
        BuildEnemies();
    }

    void BuildHud()
    {
        // Most panels start inactive; HudElements and Indicators start shown.
        CanvasUI = Make("CanvasUI", Vector3.zero, tag: "CanvasUI");
        var canvas = CanvasUI.transform;
        HudElements = Make("HudElements", Vector3.zero, canvas);
        StatesUI = Widget<Image>("StatesUI", canvas, false).gameObject;
        Notification = Make("Notification", Vector3.zero, canvas, active: false);
        PausePanel = Make("PausePanel", Vector3.zero, canvas, active: false);
        InventoryPanel = Make("Inventory", Vector3.zero, canvas, active: false);
        Damage = Make("Damage", Vector3.zero, canvas, active: false);
        Indicators = Make("Indicators", Vector3.zero, canvas);
        RingMenu = Make("RingMenu", Vector3.zero, canvas, active: false);
        RingMenu.AddComponent<MenuScript>();
        BtnCancel = Make("BtnCancel", Vector3.zero, canvas, active: false);
        BtnBuild = Make("BtnBuild", Vector3.zero, canvas, active: false);
        // PlayerStates lives on the canvas; BuildPlayer later looks it up there for the player.
        CanvasUI.AddComponent<PlayerStates>().StatesUI = StatesUI;

        var manager = Make("GameManager", Vector3.zero, tag: "GameManager");
        GameManager = manager.AddComponent<GameManager>();
        GameManager.Damage = Damage;
        GameManager.PausePanel = PausePanel;
        GameManager.NotificationPanel = Notification;
        // The text is a child of the notification panel, so it is hidden and shown with it.
        GameManager.NotificationText = Widget<Text>("Text", Notification.transform);
    }

    void BuildPlayer()
    {
        // The player starts at y = 1, above the ground top at y = 0.
        PlayerRoot = Make("Player", new Vector3(0, 1, 0), tag: "Player");
        var controller = PlayerRoot.AddComponent<CharacterController>();
        controller.size = new Vector3(1, 2, 1);
        var body = PlayerRoot.AddComponent<Rigidbody>();
        // Kinematic and without gravity, so the physics body does not move the player.
        body.isKinematic = true;
        body.useGravity = false;
        Controller = PlayerRoot.AddComponent<FirstPersonController>();
        Inventory = PlayerRoot.AddComponent<Inventory>();
        Building = PlayerRoot.AddComponent<BuildingSystem>();
        var underwater = PlayerRoot.AddComponent<PlayerUnderwater>();
        var navigation = PlayerRoot.AddComponent<NavigatiosScenes>();

        // The camera is a child of the player root, 0.8 up. The player's stats, actions, build UI
        // and attack notification sit on it, so PlayController's first branch handles this
        // Animator.
        MainCamera = Make("MainCamera", new Vector3(0, 0.8f, 0), PlayerRoot.transform, "MainCamera");
        Bubbles = Make("Bubbles", Vector3.zero, PlayerRoot.transform, active: false);
        MainCamera.AddComponent<Camera>();
        MainCamera.AddComponent<BlurOptimized>().enabled = false;
        var arms = MainCamera.AddComponent<Animator>();
        Player = MainCamera.AddComponent<Player>();
        Actions = MainCamera.AddComponent<PlayerActions>();
        var buildUI = MainCamera.AddComponent<BuildUIController>();
        var notification = MainCamera.AddComponent<AttackCollisionNotification>();
        notification.Player = Player;
        notification.PlayerActions = Actions;

        // Chained assignment sets all three maxima to 100.
        Player.maxHealth = Player.maxThirst = Player.maxHunger = 100;
        // Energy starts full at its maximum of 1.
        Player.maxEnergy = Player.energy = 1;
        Player.thirstIncreaseRate = 0.5f;
        Player.hungerIncreaseRate = 0.3f;
        Player.energyIncreaseRate = 0.02f;
        Player.sliderHealth = Widget<Slider>("HealthBar", HudElements.transform);
        Player.sliderThirst = Widget<Slider>("ThirstBar", HudElements.transform);
        Player.sliderHunger = Widget<Slider>("HungerBar", HudElements.transform);
        Player.ImageHealth = Player.sliderHealth.gameObject.AddComponent<Image>();
        Player.ImageThirst = Player.sliderThirst.gameObject.AddComponent<Image>();
        Player.ImageHunger = Player.sliderHunger.gameObject.AddComponent<Image>();
        Player.ImageEnergy = Widget<Image>("EnergyBar", HudElements.transform);
        Player.ImageEnergy.color = new Color32(83, 255, 0, 255);
        Player.PlayerController = Controller;
        Player.Chew = Sound(MainCamera);
        Player.Swallow = Sound(MainCamera);
        Player.Hurt = Sound(MainCamera);
        Player.gameManager = GameManager;
        Player.PlayerStatesController = CanvasUI.GetComponent<PlayerStates>();

        Actions.m_PlayerAnimator = MainCamera;
        Actions.inventory = InventoryPanel;
        Actions.ringMenu = RingMenu;
        // Four weapon objects under the camera; only the one whose index equals activeWeapon
        // starts active.
        Actions.Weapons = new[] { "1-Piedra", "2-Hacha", "3-Cuchillo", "4-Lanza" }
            .Select((n, i) => Make(n, Vector3.zero, MainCamera.transform, active: i == Actions.activeWeapon)).ToArray();
        Actions.AttackPoint = Make("AttackPoint", Vector3.forward, MainCamera.transform).transform;
        // -1 has every bit set, so the mask covers all layers.
        Actions.hitLayers = -1;
        Actions.Bloods = new[] { Sound(MainCamera), Sound(MainCamera), Sound(MainCamera) };
        Actions.BloodParticles = Make("BloodParticles", Vector3.forward, MainCamera.transform, active: false);
        Actions.SawdustParticles = Make("SawdustParticles", Vector3.forward, MainCamera.transform, active: false);
        Actions.HitThing = Sound(MainCamera);
        Actions.BrokeBox = Sound(MainCamera);
        Actions.swings = new[] { Sound(MainCamera), Sound(MainCamera) };
        Actions.Fatigue = Sound(MainCamera);
        buildUI.UIBtnCancel = BtnCancel;
        buildUI.UIBtnBuild = BtnBuild;
        buildUI.OtherElements = HudElements;

        var slotHolder = Make("SlotHolder", Vector3.zero, InventoryPanel.transform);
        // Six slots under one holder. Each slot's RawImage texture, itemEmpty and itemIcon are all
        // set to the same "Empty" texture through chained assignment.
        Slots = Enumerable.Range(0, 6).Select(i =>
        {
            var slot = Widget<Slot>("Slot" + i, slotHolder.transform);
            slot.gameObject.AddComponent<RawImage>().texture = slot.itemEmpty = slot.itemIcon = Icon("Empty");
            slot.cantItemText = Widget<Text>("Count", slot.transform);
            slot.Player = Player;
            return slot;
        }).ToArray();
        Inventory.inventory = InventoryPanel;
        Inventory.slotHolder = slotHolder;
        Inventory.Indicators = Indicators;
        // A root object marked as a prefab, used as the template for item indicators.
        Inventory.IndicatorItem = Make("Indicator", Vector3.zero);
        Inventory.IndicatorItem.isPrefab = true;
        Inventory.IndicatorItem.AddComponent<RawImage>();
        Inventory.IndicatorItem.AddComponent<Animator>();

        Building.BuildUIController = buildUI;
        // Eight entries, but only 4 to 7 are filled below: Campfire at 4 costs 2 logs and 2 rocks,
        // and Storage at 7 costs 3 logs and 1 rock. Entries 0 to 3 stay null with zero cost.
        Building.Buildings = new GameObject[8];
        Building.LogsCost = new int[8];
        Building.RocksCost = new int[8];
        var buildings = new[] { ("Campfire", 2, 2), ("Bed", 3, 0), ("Wall", 4, 0), ("Storage", 3, 1) };
        for (int i = 0; i < buildings.Length; i++)
        {
            Building.Buildings[4 + i] = Make(buildings[i].Item1, Vector3.zero);
            Building.Buildings[4 + i].isPrefab = true;
            Building.LogsCost[4 + i] = buildings[i].Item2;
            Building.RocksCost[4 + i] = buildings[i].Item3;
        }

        underwater.player = PlayerRoot;
        underwater.PlayerRigidBody = body;
        underwater.PlayerAnimator = arms;
        // characterController is not public, so it is set through reflection.
        Serialize(underwater, "characterController", controller);

        CaveStart = Make("CaveStartPoint", new Vector3(200, 1, 0));
        CaveExit = Make("CaveExitPoint", new Vector3(50, 1, -6));
        // Rain starts active and Storm inactive; both are given to the weather component in that
        // order.
        var weather = Make("Weather", Vector3.zero).AddComponent<Wheater>();
        Rain = Make("Rain", Vector3.zero, weather.transform);
        Storm = Make("Storm", Vector3.zero, weather.transform, active: false);
        weather.Rains = new[] { Rain, Storm };
        navigation.CaveStart = CaveStart;
        navigation.CaveExit = CaveExit;
        navigation.CycleDayNight = Sun;
        navigation.Wheater = weather;
    }

    /// <summary>
    /// A tree is a solid 1×4×1 collider with a kinematic body, two sounds (3 and 1 units long) and
    /// 30 health. It drops Log, so Log must exist before any tree is made.
    /// </summary>
    GameObject ChoppableTree(string name, Vector3 position)
    {
        var tree = Make(name, position, tag: "Tree");
        Collide(tree, 1, 4, 1);
        tree.AddComponent<Rigidbody>().isKinematic = true;
        Sound(tree, 3f);
        Sound(tree);
        var script = tree.AddComponent<Tree>();
        script.Health = 30;
        script.log = Log;
        return tree;
    }

    void BuildThings()
    {
        // Pickups are placed at z = 6, three units apart along x.
        Rock = Pickup<Rock>("Rock", "Rock_B", new Vector3(0, 0.5f, 6), (r, p) => r.r1Btn = p);
        Herb = Pickup<HerbMedicine>("Herb", "Herb_A", new Vector3(3, 0.5f, 6), (r, p) => r.r1Btn = p);
        Bottle = Pickup<BottleWater>("Bottle", "Bottle_A", new Vector3(6, 0.5f, 6), (r, p) => r.r1Btn = p);
        Meat = Pickup<Meat>("Meat", "Meat_B", new Vector3(9, 0.5f, 6), (r, p) => r.r1Btn = p);
        // The log reuses the Rock component and differs only by its "Log_B" icon. BuildingSystem
        // spends logs and rocks by matching the icon names "Log_B" and "Rock_B".
        Log = Pickup<Rock>("Log", "Log_B", Vector3.zero, (r, p) => r.r1Btn = p);
        Log.AddComponent<Rigidbody>();
        // Marked as a prefab, because the log is the template a felled tree drops, not an object
        // in the world.
        Log.isPrefab = true;

        Tree = ChoppableTree("Tree", new Vector3(-6, 2, 6));
        Box = Make("Box", new Vector3(-9, 0.5f, 6), tag: "Object");
        Collide(Box, 1, 1, 1);
        Box.AddComponent<Box>();
        Rabbit = Make("Rabbit", new Vector3(-12, 0.5f, 6), tag: "Animal");
        Collide(Rabbit, 1, 1, 1);
        Rabbit.AddComponent<Animator>();
        Rabbit.AddComponent<Animal>();

        var treesManager = Make("TreesManager", Vector3.zero).AddComponent<TreesManager>();
        // A second tree, marked as a prefab, is the template TreesManager uses.
        treesManager.TreePrefab = ChoppableTree("ChoppableTree", Vector3.zero);
        treesManager.TreePrefab.isPrefab = true;
        Actions.treesManager = treesManager;
        var treeZone = Make("TreeZone", new Vector3(-20, 0, 20)).AddComponent<TreeZone>();
        TerrainTree = Make("TerrainTree", new Vector3(-20, 2, 24), tag: "TreeCollider");
        // The terrain tree's collider starts disabled. The 10×10 player zone centred at (-20, 1,
        // 20) spans z 15 to 25, so it covers this tree at z = 24.
        treeZone.TreesColliders = new[] { Collide(TerrainTree, 1, 4, 1) };
        treeZone.TreesColliders[0].enabled = false;
        var zone = Make("TreePlayerZone", new Vector3(-20, 1, 20));
        Collide(zone, 10, 4, 10, true);
        zone.AddComponent<TreePlayerZone>().treeZone = treeZone;

        WaterCollector = Make("WaterCollector", new Vector3(-10, 1, -10));
        Collide(WaterCollector, 1, 2, 1);
        WaterCollector.AddComponent<WaterCollectorController>();

        Shelter = Make("Shelter", new Vector3(20, 1, 20));
        Collide(Shelter, 4, 4, 4, true);
        Make("SleepPrompt", Vector3.up, Shelter.transform).AddComponent<SpriteRenderer>();
        Shelter.AddComponent<BtnShelterSleep>();

        Door = Make("DoorHouse", new Vector3(20, 1, 30));
        Collide(Door, 3, 4, 3, true);
        var door = Door.AddComponent<DoorHouse>();
        door.r1Btn = Make("Prompt", Vector3.up, Door.transform, active: false);
        door.Door = DoorLeaf = Make("Door", Vector3.zero, Door.transform);

        // Gates are laid out by i / 4 and i % 4: GoToBeach at (40, 1, 0) up to GoToCave at (40, 1,
        // 30), then CaveAEntrace at (50, 1, 0), near the cave exit point at (50, 1, -6).
        string[] gates = { "GoToBeach", "GoToForest", "GoToHills", "GoToCave", "CaveAEntrace" };
        for (int i = 0; i < gates.Length; i++)
            Collide(Make(gates[i], new Vector3(40 + (i / 4) * 10, 1, (i % 4) * 10)), 2, 2, 2, true);
        // The cave's exit gate sits at z = 10, next to the cave start point at (200, 1, 0).
        Collide(Make("CaveExit", new Vector3(200, 1, 10)), 2, 2, 2, true);

        // Each call returns the zone's hidden effect child, not the zone itself.
        Leaves = Zone("LeavesZone", 60, true);
        Snow = Zone("SnowZone", 80, false);

        UnderWater = Make("UnderWaterCol", new Vector3(100, 16, 100));
        // Centred at y = 16 and 32 high, the water volume spans y 0 to 32.
        Collide(UnderWater, 20, 32, 20, true);
        Sound(UnderWater, 5f);
        Sound(UnderWater);

        Forest = Make("ForestGenerator", new Vector3(300, 0, 300)).AddComponent<ForestGenerator>();
        Forest.forestSize = 10;
        Forest.elementSpacing = 4;
        // Each forest element is a prefab with a DestroyTree component and a TreePlace child half
        // a unit up.
        Forest.elements = new[] { "ForestTreeA", "ForestTreeB" }.Select(n =>
        {
            var prefab = Make(n, Vector3.zero);
            prefab.isPrefab = true;
            prefab.AddComponent<DestroyTree>();
            Make("TreePlace", new Vector3(0, 0.5f, 0), prefab.transform).AddComponent<TreePlace>();
            return new Element { prefab = prefab };
        }).ToArray();

        Propeller = Make("Propeller", new Vector3(0, 5, -20));
        Propeller.AddComponent<Proppeler>();
        Make("TreeLookAt", new Vector3(5, 2, -20)).AddComponent<TreeLookAt>();

        // Music starts inactive; the toggle's on and off events turn it on and off.
        Music = Make("Music", Vector3.zero, active: false);
        var toggleObject = Make("MusicToggle", Vector3.zero, CanvasUI.transform);
        Toggle = toggleObject.AddComponent<Toggle>();
        var toggleEvent = toggleObject.AddComponent<ToggleEvent>();
        toggleEvent.toggleOn = new UnityEvent();
        toggleEvent.toggleOff = new UnityEvent();
        toggleEvent.toggleOn.AddListener(() => Music.SetActive(true));
        toggleEvent.toggleOff.AddListener(() => Music.SetActive(false));
    }

    GameObject Zone(string name, float x, bool leaves)
    {
        var zone = Make(name, new Vector3(x, 1, 40));
        Collide(zone, 6, 4, 6, true);
        var particles = zone.AddComponent<ParticlesZone>();
        particles.CycleDayNightSC = Sun;
        var effect = Make(leaves ? "Leaves" : "Snow", Vector3.up, zone.transform, active: false);
        particles.isLeaves = leaves;
        particles.isSnow = !leaves;
        // The same effect object is stored in both fields, so either flag finds it.
        particles.leaves = particles.snow = effect;
        return effect;
    }

    void BuildEnemies()
    {
        Zombie = Make("Zombie", new Vector3(-60, 1, -60), tag: "Enemy");
        Sound(Zombie);
        var zombieBody = Zombie.AddComponent<CharacterController>();
        zombieBody.size = new Vector3(1, 2, 1);
        // The zombie's character controller starts disabled; its 3×2×3 trigger is added next to
        // it.
        zombieBody.enabled = false;
        Collide(Zombie, 3, 2, 3, true);
        Zombie.AddComponent<Animator>();
        Zombie.AddComponent<NavMeshAgent>();
        Zombie.AddComponent<EnemyZombie>();
        // EnemyZombieAnimator is what routes this Animator to PlayController's zombie branch.
        Zombie.AddComponent<EnemyZombieAnimator>();
        var zombieController = Zombie.AddComponent<EnemyZombieController>();
        zombieController.Kill = Kill = Make("Kill", Vector3.up, Zombie.transform, active: false);
        var zombieAttack = Zombie.AddComponent<EnemyZombieAttack>();
        zombieAttack.AttackPoint = Make("AttackPoint", new Vector3(0, 0, 1), Zombie.transform).transform;
        zombieAttack.playerLayers = -1;
        zombieAttack.punchs = new[] { Sound(Zombie), Sound(Zombie) };
        zombieAttack.bite = Sound(Zombie);

        var mutant = Make("Mutant", Vector3.zero, tag: "Enemy");
        // The mutant is only a template; EnemyGenerator spawns copies within 3 units of (-60, 1,
        // 60).
        mutant.isPrefab = true;
        Collide(mutant, 16, 4, 16, true);
        mutant.AddComponent<Animator>();
        mutant.AddComponent<NavMeshAgent>();
        mutant.AddComponent<Mutant>();
        mutant.AddComponent<MutantAnimations>();
        mutant.AddComponent<MutantController>();
        var mutantAttack = mutant.AddComponent<MutantAttack>();
        mutantAttack.MutantAttackPoint = Make("AttackPoint", new Vector3(0, 0, 2.5f), mutant.transform);
        mutantAttack.PlayerLayer = -1;
        Generator = Make("EnemyGenerator", new Vector3(-60, 1, 60)).AddComponent<EnemyGenerator>();
        Generator.EnemyPrefab = mutant;
        Generator.SpawnRadius = 3f;

        NightMonster = Make("NightMonster", new Vector3(-30, 1, 60), tag: "Enemy");
        Collide(NightMonster, 1, 2, 1);
        NightMonster.AddComponent<Animator>();
        NightMonster.AddComponent<NightMonster>();
        NightMonster.AddComponent<NightMonsterAnimations>();
        var monsterAttack = NightMonster.AddComponent<NightMonsterAttack>();
        monsterAttack.NightMonsterAttackPoint = Make("AttackPoint", new Vector3(0, 0, 1.5f), NightMonster.transform);
        monsterAttack.PlayerLayer = -1;
        // The loop attacks every 3 + 1.5 = 4.5 s, starting 3 s after Start, and calls AttackPlayer
        // directly at each attack.
        var monsterLoop = NightMonster.AddComponent<IdleAttackLoop>();
        monsterLoop.Attack = "Attack";
        monsterLoop.IdleSeconds = 3f;
        monsterLoop.AttackEvent = monsterAttack.AttackPlayer;

        LizardMan = Make("LizardMan", new Vector3(30, 1, -30));
        var lizardAnimations = LizardMan.AddComponent<Animator>();
        // With the default timings, the lizard man plays "Attack1" every 3 s, starting 1.5 s after
        // Start; it has no attack event.
        LizardMan.AddComponent<IdleAttackLoop>().Attack = "Attack1";
        LizardCollision = Make("LizardManCollision", new Vector3(0, 0, 1), LizardMan.transform);
        Collide(LizardCollision, 1, 1, 1, true);
        // The lizard's hit comes from a separate 1×1×1 trigger one unit in front, which holds the
        // lizard's Animator and the damage overlay.
        var lizardAttack = LizardCollision.AddComponent<EnemyAttack>();
        lizardAttack.LizardManAnimations = lizardAnimations;
        lizardAttack.Damage = Damage;
    }
}

/// <summary>
/// An animation controller that plays by itself: Idle, then its attack clip, in turn, and calls the
/// clip's event, if any, as the clip starts.
/// </summary>
public class IdleAttackLoop : MonoBehaviour
{
    public string Attack;
    public float IdleSeconds = 1.5f, AttackSeconds = 1.5f;
    public System.Action AttackEvent;
    float attackAt;

    /// <summary>
    /// The first attack comes IdleSeconds after the loop starts.
    /// </summary>
    void Start() => attackAt = Time.time + IdleSeconds;

    void Update()
    {
        if (Time.time < attackAt)
            return;
        // Plays the attack clip for AttackSeconds, then calls the event at the same moment, as the
        // clip starts.
        GetComponent<Animator>().Play(Attack, AttackSeconds);
        AttackEvent?.Invoke();
        // The next time is stepped from the previous one, not from Time.time, so a late frame does
        // not shift the rhythm. With 3 and 1.5, attacks fall at 3, 7.5 and 12 s after Start.
        attackAt += IdleSeconds + AttackSeconds;
    }
}
