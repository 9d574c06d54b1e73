/*
 * Builds a headless copy of the game's single scene from plain GameObjects, sets the public fields
 * the scripts read, then loads it through Engine so every script's Awake runs. runCommand turns a
 * typed line into button presses or held axes and advances the simulated frame loop. describe
 * reads the menu, the HUD texts, the active objects and the counts of walls and projectiles back
 * into a text screen. The constructor builds in order: the engine is cleared first, and all cross
 * references are wired before Engine.Load. The static helpers share the work of making tagged
 * objects, positioned sprites, circle colliders, animators and inactive prefabs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game's one scene: builds its objects with the scripts and
/// wires their fields as the scene would, then drives them through Input and the frame loop.
/// Positions and sizes are plain numbers of the scene; there is no art.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Program prints this at start and after every line runCommand rejects; move takes two axis
    /// values and a time in seconds.
    /// </summary>
    public static readonly string USAGE = "Commands: Select | Enter | Talisman | MakeTalisman | move X Y SECONDS | wait SECONDS | quit";

    public MainControl myMainControl;
    public MenuUI myMenu;
    public GameControl myGameControl;
    public HudUI myHUD;
    public RoomInfoUI myRoomInfo;
    public PlayerUI myPlayer;
    public CaveUI myCave;

    /* Builds the scene and loads it, as Unity loads a scene: fields first, then Awake */
    public GameScene()
    {
        // This resets the engine's components, coroutines, contacts, frame count and input, so
        // each GameScene starts at frame 0 without the objects of a scene built before it.
        Engine.Clear();

        myGameControl = add<GameControl>("GameControl");
        // The source sits on GameControl's own object; describe reads its isPlaying for the game
        // music note.
        myGameControl.myAudioSource = myGameControl.gameObject.AddComponent<AudioSource>();

        myMenu = add<MenuUI>("MenuUI");
        myMenu.Menu = new GameObject("Menu");
        myMenu.EndScreenMessage = add<TextMeshProUGUI>("EndScreenCanvas");
        // The message text and the canvas are one object, so activating EndScreenCanvas is what
        // makes describe print the end screen line.
        myMenu.EndScreenCanvas = myMenu.EndScreenMessage.gameObject;
        myMenu.MenuMusic = add<AudioSource>("MenuMusic");

        myHUD = add<HudUI>("HUD");
        myHUD.displayTalismans = add<TextMeshProUGUI>("Talismans");
        myHUD.displayTurns = add<TextMeshProUGUI>("Turns");
        myHUD.displayScore = add<TextMeshProUGUI>("Essence");
        myHUD.displayRoomNumber = add<TextMeshProUGUI>("Room");
        myHUD.myScreenFader = add<ScreenFaderUI>("ScreenFader");
        // Both fader clips last 0.5 s and end in animationComplete; while either plays, describe
        // shows its trigger as the [Screen] line.
        myHUD.myScreenFader.myAnimator = animator(myHUD.myScreenFader.gameObject, "FadeToBlack", 0.5f, "animationComplete");
        myHUD.myScreenFader.myAnimator.AddClip("FadeToTransparent", 0.5f, "animationComplete");

        myRoomInfo = add<RoomInfoUI>("RoomInfo");
        myRoomInfo.roomText = add<TextMeshProUGUI>("RoomInfoPanel");
        // The panel is the text's own object, so showing or hiding the panel shows or hides the
        // room text.
        myRoomInfo.myPanel = myRoomInfo.roomText.gameObject;

        add<DialogueUI>("Dialogue");

        // The Rigidbody2D added next is what PlayerUI.Awake fetches and what moves the player in
        // the physics step; it also lets the player's overlaps with doors, coin and orb count,
        // since neither side of those pairs has a body of its own.
        myPlayer = add<PlayerUI>("Player", "Player");
        myPlayer.gameObject.AddComponent<Rigidbody2D>();
        collider(myPlayer.gameObject, 0.5f);
        // The player starts at (0, -6), before any script wakes.
        myPlayer.setPositionToCenter();

        myCave = add<CaveUI>("Cave");
        myCave.myPlayer = myPlayer.gameObject;
        myCave.myDoors = new DoorUI[6];
        // Row i is the door for (CaveDirection)i; for example, row 1 puts that door at (9, -3).
        float[,] doorPositions = { { 0, 0 }, { 9, -3 }, { 9, -9 }, { 0, -12 }, { -9, -9 }, { -9, -3 } };
        for (int i = 0; i < 6; i++)
        {
            DoorUI door = sprite("Door " + (CaveDirection)i, doorPositions[i, 0], doorPositions[i, 1], "Door").AddComponent<DoorUI>();
            door.myDoor = door.gameObject;
            // With the player's radius of 0.5, a door's radius of 1.2 starts a trigger once their
            // centres are closer than 1.7. describe lists only doors whose collider is enabled.
            door.myCollider = collider(door.gameObject, 1.2f);
            door.direction = (CaveDirection)i;
            myCave.myDoors[i] = door;
        }

        // The thrown clip is the entry state, played whenever the talisman shows; its events reach TalismanUI.
        myCave.myTalisman = sprite("Talisman", 0, 0).AddComponent<TalismanUI>();
        myCave.myTalisman.myTalisman = myCave.myTalisman.gameObject;
        // The MakeTalisman trigger plays a 1 s clip that ends in makeTalismanComplete;
        // SetEntryClip then starts the 1.6 s entry clip at once.
        myCave.myTalisman.myAnimator = animator(myCave.myTalisman.myTalisman, "MakeTalisman", 1f, "makeTalismanComplete");
        myCave.myTalisman.myAnimator.SetEntryClip(1.6f, "talismanComplete");

        myCave.myBat = add<BatUI>("BatUI");
        // The bat has no collider, so it never takes part in overlaps.
        myCave.myBat.myBat = sprite("Bat", 2, -7);

        myCave.myWumpusOrb = add<WumpusOrbUI>("WumpusOrbUI");
        myCave.myWumpusOrb.myWumpusOrb = sprite("WumpusOrb", -4, -6, "WumpusOrb");
        // The orb's 0.8 radius and the player's 0.5 start the orb trigger when their centres are
        // closer than 1.3.
        collider(myCave.myWumpusOrb.myWumpusOrb, 0.8f);
        myCave.myWumpusOrb.myWumpusOrbAnimator = myCave.myWumpusOrb.myWumpusOrb.AddComponent<Animator>();
        // Neither of these animators has a clip, so any trigger set on them changes nothing here.
        myCave.myWumpusOrb.myMagicCircleAnimator = myCave.myWumpusOrb.myWumpusOrb.AddComponent<Animator>();

        myCave.myWumpus = add<WumpusUI>("WumpusUI");
        GameObject wumpus = sprite("Wumpus", 0, -6, "Wumpus");
        wumpus.AddComponent<Rigidbody2D>();
        // While the system plays with emission on, each frame it reaches colliders whose centre
        // lies within 3 plus their radius; the player, at radius 0.5, is reached from up to 3.5
        // away.
        wumpus.AddComponent<ParticleSystem>().reach = 3f;
        collider(wumpus, 1f);
        myCave.myWumpus.myWumpus = wumpus;
        WSShootUI shoot = wumpus.AddComponent<WSShootUI>();
        myCave.myWumpus.wumpusStatesComponents = new Component[] { wumpus.AddComponent<WSEcholocationUI>(), shoot };
        shoot.myProjectile = wumpus.AddComponent<ProjectileInstantiatorUI>();
        // The prefab stays inactive, so it takes no part in overlaps and describe's projectile
        // count covers only the active copies.
        GameObject projectile = prefab("Projectile", "Projectile", 0.3f);
        projectile.AddComponent<Rigidbody2D>();
        ProjectileUI projectileUI = projectile.AddComponent<ProjectileUI>();
        // ProjectileUI sits on the prefab, so every copy carries it for PlayerUI's
        // destroyProjectile call.
        projectileUI.myProjectile = projectile;
        shoot.myProjectile.myProjectilePrefab = projectile;

        myCave.myMaze = add<MazeUI>("MazeUI");
        // Each wall prefab goes at its WallDirection index and stays inactive, so describe's count
        // of active objects named Wall leaves the prefabs out.
        myCave.myMaze.WallPrefabs[(int)WallDirection.South] = prefab("Wall South", "Untagged", 0.5f);
        myCave.myMaze.WallPrefabs[(int)WallDirection.West] = prefab("Wall West", "Untagged", 0.5f);

        myCave.myCoin = sprite("Coin", 7, -11, "RoomCoin");
        collider(myCave.myCoin, 0.5f);
        // The coin starts inactive, so it neither overlaps anything nor shows in describe until it
        // is activated.
        myCave.myCoin.SetActive(false);

        myCave.caveConnectionText = caveText("CaveConnections");
        // File.ReadAllText reads CaveConnections.txt and CaveMap1 to CaveMap5 relative to the
        // working directory, and it throws if a file is not there.
        myCave.caveMapsText = Enumerable.Range(1, 5).Select(i => caveText("CaveMap" + i)).ToArray();

        // Made last, so the other scripts have started when it pauses the game.
        myMainControl = add<MainControl>("MainControl");
        myMainControl.myGameControl = myGameControl;
        myMainControl.myMenu = myMenu;
        // GameControl and MainControl hold each other, so both directions must be set before Load.
        myGameControl.myMainControl = myMainControl;
        myGameControl.myPlayer = myPlayer;
        myGameControl.myCave = myCave;
        myGameControl.myHUD = myHUD;
        myGameControl.myRoomInfo = myRoomInfo;

        // Load runs Awake on each component; Start waits for the first Step, which Program runs
        // right after this constructor.
        Engine.Load();
    }

    /* Runs one typed command; false when it can't be read */
    public bool runCommand(string line)
    {
        // Runs of spaces give no empty words. Slot 0 of numbers stays 0, so numbers[i] lines up
        // with words[i].
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        for (int i = 1; i < words.Length; i++)
        {
            // Any word after the name that is not a number rejects the whole line.
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
            {
                return false;
            }
        }
        // The command's name with its count of numbers picks what it does.
        switch (words.Length == 0 ? "" : words[0] + " " + (words.Length - 1))
        {
            case "Select 0":
            case "Enter 0":
            case "Talisman 0":
            case "MakeTalisman 0":
                // Pressed for one frame; the next frame lets the game act on it.
                Input.PressButton(words[0]);
                Engine.Step();
                Engine.Step();
                return true;
            case "move 3":
                Input.SetAxis("Horizontal", numbers[1]);
                Input.SetAxis("Vertical", numbers[2]);
                // Run makes seconds/0.02 frames, so "move 1 0 2" runs 100 frames. Because physics
                // moves before Update sets the velocity, the first of these frames does not move;
                // the Step below applies the last velocity and lets Update zero it. That gives 100
                // moving frames of 0.1, which is 10 units along x.
                Engine.Run(numbers[3]);
                Input.SetAxis("Horizontal", 0);
                Input.SetAxis("Vertical", 0);
                Engine.Step();
                return true;
            case "wait 1":
                // The frame count is rounded to even, so "wait 0.01" (0.5 frames) runs no frame
                // and "wait 0.03" (1.5 frames) runs two.
                Engine.Run(numbers[1]);
                return true;
        }
        return false;
    }

    /* What the screen shows, read from the scene's objects */
    public string describe()
    {
        string fade = myHUD.myScreenFader.myAnimator.playingTrigger;
        string screen = fade != null ? "[Screen] " + fade + "\n" : "";
        // While the menu is active, only the menu and end screen lines are shown, and the HUD and
        // room are skipped.
        if (myMenu.Menu.activeInHierarchy)
        {
            screen += "[Menu] Press Select" + (myMenu.MenuMusic.isPlaying ? " (menu music playing)" : "") + "\n";
            if (myMenu.EndScreenCanvas.activeInHierarchy)
            {
                screen += "[End screen] " + myMenu.EndScreenMessage.text.Replace("\n", " / ") + "\n";
            }
            return screen;
        }
        screen += myHUD.displayTalismans.text + " | " + myHUD.displayTurns.text + " | " + myHUD.displayScore.text
            + " | " + myHUD.displayRoomNumber.text + (myGameControl.myAudioSource.isPlaying ? " (game music playing)" : "") + "\n";
        if (myRoomInfo.myPanel.activeInHierarchy)
        {
            // Trailing newlines are trimmed first, so the joined lines do not end in a stray
            // comma.
            screen += "Room info: " + myRoomInfo.roomText.text.TrimEnd('\n').Replace("\n", ", ") + "\n";
        }
        screen += "Doors:" + string.Concat(myCave.myDoors.Where(d => d.myCollider.enabled)
            .Select(d => " " + d.getDirection() + " " + (Vector2)d.getFrontCoordinates())) + "\n";
        foreach (GameObject shown in new[] { myCave.myCoin, myCave.myBat.myBat, myCave.myWumpus.myWumpus,
            myCave.myWumpusOrb.myWumpusOrb, myCave.myTalisman.myTalisman })
        {
            if (shown.activeInHierarchy)
            {
                screen += shown.name + " at " + (Vector2)shown.transform.position + "\n";
            }
        }
        // Engine.objects reaches objects through their Transforms, so inactive objects are listed
        // too, and the activeInHierarchy test filters them out.
        int walls = Engine.objects.Count(o => o.activeInHierarchy && o.name.StartsWith("Wall"));
        int projectiles = Engine.objects.Count(o => o.activeInHierarchy && o.tag == "Projectile");
        screen += (walls > 0 ? "Maze walls: " + walls + "\n" : "") + (projectiles > 0 ? "Projectiles: " + projectiles + "\n" : "");
        return screen + "Player at " + (Vector2)myPlayer.transform.position + "\n";
    }

    private static T add<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        // The tag is set before AddComponent, so the component is added to an object that already
        // carries its tag.
        return new GameObject(name) { tag = tag }.AddComponent<T>();
    }

    private static GameObject sprite(string name, float x, float y, string tag = "Untagged")
    {
        GameObject shown = add<SpriteRenderer>(name, tag).gameObject;
        shown.transform.position = new Vector3(x, y, 0);
        return shown;
    }

    private static CircleCollider2D collider(GameObject owner, float radius)
    {
        CircleCollider2D collider = owner.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        return collider;
    }

    private static Animator animator(GameObject owner, string trigger, float length, string animationEvent)
    {
        Animator animator = owner.AddComponent<Animator>();
        animator.AddClip(trigger, length, animationEvent);
        return animator;
    }

    /* A prefab stays out of the scene, inactive; its copies are active */
    private static GameObject prefab(string name, string tag, float radius)
    {
        // The prefab is an ordinary sprite at the origin with a collider; SetActive(false) keeps
        // it out of overlaps and counts.
        GameObject original = sprite(name, 0, 0, tag);
        collider(original, radius);
        original.SetActive(false);
        return original;
    }

    private static TextAsset caveText(string name)
    {
        return new TextAsset(File.ReadAllText("Assets/Scripts/CaveTexts/" + name + ".txt"));
    }
}
