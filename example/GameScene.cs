/*
 * Builds the game's objects for Program and the tests. It loads an empty scene called "Game",
 * creates each GameObject with its components and wires their public fields to one another. The
 * constructor keeps handles to the parts that callers drive or inspect. No Start or Update runs
 * here; they wait for the first PlayerLoop frame.
 */
using MilkShake;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's objects as the scenes hold them, with their public fields set as the scenes set them,
/// in a scene "Game" that starts empty.
/// </summary>
public class GameScene
{
    public GameObject player;
    public Rigidbody2D body;
    public HeroHealth health;
    public Collider2D playerCollider;
    public Collider2D ground;
    public AudioManager audio;
    public GameObject canvas;
    public TitleManager titles;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public TextChanger changer;
    public Animator overlay;
    public TeleportForest forest;
    public TeleportVillage village;
    public Animator balloon;
    public DialogueManager talker;
    public TriggerOfCharacters range;
    public SignTrigger sign;
    public SignManager panel;
    public TooHigh bars;
    public Shaker camera;
    public ShakePortal portal;
    public RotateRaycast ray;
    public Animator spike;
    public WholeLogo logo;
    public LessAudio less;
    public TheEnd end;
    public Bullet bullet;

    public GameScene()
    {
        // This comes first because loading a scene empties this program's object list, so anything
        // made earlier would drop out of frames and searches. Each new GameScene therefore
        // discards the previous one's objects.
        SceneManager.LoadScene("Game");

        // The player, the ground, the fire point and the sounds
        player = new GameObject("Hero");
        player.tag = "Player";
        body = player.AddComponent<Rigidbody2D>();
        health = player.AddComponent<HeroHealth>();
        // Program and the tests pass this collider by hand to Bullet.OnTriggerEnter2D as the
        // contact with the player, because the engine here runs no physics.
        playerCollider = player.AddComponent<Collider2D>();
        ground = Make<Collider2D>("GroundLayer");
        ground.transform.position = new Vector3(0, -6, 0);
        // No field keeps this object, so it can be reached only through its tag.
        new GameObject("FirePoint").tag = "FirePoint";
        audio = Make<AudioManager>("AudioManager");
        // The order matters: Program and the tests read sounds[0] as CampFire, sounds[1] as Cave
        // and sounds[2] as Sword. AudioManager.Find picks a source by its clip's name.
        audio.sounds = new[] { Sound("CampFire"), Sound("Cave"), Sound("Sword") };

        // The canvas with its titles and texts
        canvas = new GameObject("Canvas");
        // The tests expect "Welcome" to show as the title text and "The road goes on" as the
        // under-title text.
        canvas.AddComponent<TitleTrigger>().dialogue = new Dialogue { name = "Welcome", sentences = new[] { "The road goes on" } };
        titles = canvas.AddComponent<TitleManager>();
        titles.titleText = Make<TextMeshProUGUI>("Title");
        titles.underTitleText = Make<TextMeshProUGUI>("UnderTitle");
        // The dialogue manager and both travel sensors write to these same two text objects.
        nameText = Make<TextMeshProUGUI>("Name");
        dialogueText = Make<TextMeshProUGUI>("Dialogue");
        changer = canvas.AddComponent<TextChanger>();
        changer.village = Make<TextMeshProUGUI>("VillageLabel");
        changer.forest = Make<TextMeshProUGUI>("ForestLabel");

        // The two travel sensors and the overlay
        overlay = Make<Animator>("Overlay");
        // The sensors stand at x 5 and x -5. Moving the player to either x is expected to set the
        // overlay's toForest or toVillage flag on the next frame.
        forest = Make<TeleportForest>("ForestSensor");
        village = Make<TeleportVillage>("VillageSensor");
        forest.transform.position = new Vector3(5, 0, 0);
        village.transform.position = new Vector3(-5, 0, 0);
        forest.player = village.player = player;
        forest.sensor = forest.transform;
        village.sensor = village.transform;
        forest.anotherSensor = village.gameObject;
        village.anotherSensor = forest.gameObject;
        forest.canvas = village.canvas = canvas;
        forest.overlayAni = village.overlayAni = overlay;
        forest.name = village.name = nameText;
        forest.dialogue = village.dialogue = dialogueText;
        forest.village = village.village = changer.village;
        forest.forest = village.forest = changer.forest;
        changer.sensorForest = forest.gameObject;
        changer.sensorVillage = village.gameObject;

        // A character to talk to, with its balloon
        var character = new GameObject("Smith");
        // Smith stands at x 1. The tests expect talking to work with the player at x -1 (2 units
        // away) but not at x -1.1.
        character.transform.position = new Vector3(1, 0, 0);
        var characterBody = character.AddComponent<Rigidbody2D>();
        balloon = Make<Animator>("Balloon");
        balloon.gameObject.SetActive(false);
        var talk = character.AddComponent<DialogueTrigger>();
        talk.speakBalloon = balloon.gameObject;
        talk.dialogue = new Dialogue { name = "Smith", sentences = new[] { "Hello there", "Mind the spikes" } };
        talker = character.AddComponent<DialogueManager>();
        talker.speakBalloon = balloon.gameObject;
        talker.rb = characterBody;
        talker.nameText = nameText;
        talker.dialogueText = dialogueText;
        range = character.AddComponent<TriggerOfCharacters>();
        range.targetPoint = player.transform;
        range.character = character;
        range.rb = characterBody;
        // The animator starts disabled so that a call to FadeMadeBy can be seen to enable it.
        nameText.gameObject.AddComponent<Animator>().enabled = false;

        // A sign and its panel
        sign = Make<SignTrigger>("Sign");
        // The tests expect the panel to show these two lines in order and to close on the call
        // after the last one.
        sign.dialogue = new Dialogue { name = "Signpost", sentences = new[] { "Forest: east", "Village: west" } };
        panel = Make<SignManager>("SignPanel");
        panel.ani = panel.gameObject.AddComponent<Animator>();
        panel.nameText = Make<TextMeshProUGUI>("SignName");
        panel.messageText = Make<TextMeshProUGUI>("SignMessage");

        // The bars, the camera and its portal, the rotating ray, the spike and the logo
        bars = Make<TooHigh>("Bars");
        bars.healthAni = Make<Animator>("HealthBar");
        bars.staminaAni = Make<Animator>("StaminaBar");
        bars.player = player.transform;
        camera = Make<Shaker>("Camera");
        portal = camera.gameObject.AddComponent<ShakePortal>();
        portal.myShaker = camera;
        portal.shakePreset = new ShakePreset();
        portal.playerLoc = player.transform;
        // The portal point is at x 30, and the tests move the player there to make the camera
        // shake.
        portal.sensor = new GameObject("PortalPoint").transform;
        portal.sensor.position = new Vector3(30, 0, 0);
        portal.sensorPortal = new GameObject("PortalSensor");
        portal.sensorPortal.SetActive(false);
        ray = Make<RotateRaycast>("Ray");
        // The ray's origin sits far from the other objects, with a lone wall 3 units above it. In
        // this program's Physics2D the wall is a circle of radius 0.5, covering y 102.5 to 103.5
        // at x 100.
        ray.transform.position = new Vector3(100, 100, 0);
        Make<Collider2D>("Wall").transform.position = new Vector3(100, 103, 0);
        spike = Make<Animator>("Spike");
        spike.gameObject.AddComponent<Test>();
        logo = Make<WholeLogo>("Logo");
        logo.groundAni = Make<Animator>("Ground");
        logo.swordAni = Make<Animator>("Sword");

        // The title screen's fade, the end and an enemy's bullet
        less = Make<LessAudio>("TitleScreen");
        less.fadeOutAni = less.gameObject.AddComponent<Animator>();
        less.isLess = true;
        end = Make<TheEnd>("End");
        end.ani = end.gameObject.AddComponent<Animator>();
        end.canvas = canvas;
        bullet = Make<Bullet>("Bullet(Clone)");
        bullet.rb = bullet.gameObject.AddComponent<Rigidbody2D>();
        bullet.ani = bullet.gameObject.AddComponent<Animator>();
        bullet.trans = bullet.transform;
        // The tests override min and max: with both at 2 they expect the first frame to give scale
        // (2, 2, 1) and velocity (22, 4), and with both at -1 a heading that points upward.
        bullet.min = -3;
        bullet.max = 3;
        bullet.jumpHeight = 4;
    }

    /// <summary>
    /// Creates a GameObject, which joins the current scene at once, and returns the one component
    /// of type T added to it. The new() constraint matches AddComponent in this program's engine.
    /// </summary>
    public static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static AudioSource Sound(string clip)
    {
        // Each source gets its own object named after the clip, plus a clip with that name for
        // AudioManager.Play and FadeOut to match against.
        var source = Make<AudioSource>(clip);
        source.clip = new AudioClip { name = clip };
        return source;
    }
}
