/*
 * xUnit tests that play the engine's part on the example scene: they run frames, hold keys and
 * call handlers by hand, then assert on animator flags, texts, volumes, positions and console
 * output. xUnit makes a new JobTests for each test, so the readonly scene field rebuilds the
 * scene, and loading it empties the shared object list. The frame count, clock and key state are
 * static and shared, so the assembly attribute turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene, built anew in an empty scene, and plays the engine's part.
public class JobTests
{
    /// <summary>
    /// This value (6) freezes rotation and vertical position. The tests expect it for a bullet
    /// stopped on the ground and for the player during the village trip.
    /// </summary>
    const RigidbodyConstraints2D Locked = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;

    readonly GameScene scene = new GameScene();

    static void Frame()
    {
        PlayerLoop.Frame(0.02f);
    }

    static void Press(KeyCode key)
    {
        Input.Hold(key);
        Frame();
        Input.Release(key);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs and returns what was written.
    /// Debug.Log writes to the console in this program, so its messages are captured too.
    /// </summary>
    static string Log(System.Action action)
    {
        var writer = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(writer);
        action();
        System.Console.SetOut(console);
        return writer.ToString();
    }

    [Fact]
    public void BulletHurtsThePlayerAndFreezesLowOnTheGround()
    {
        var bullet = scene.bullet;
        // With both bounds at 2, the first frame is expected to give scale (2, 2, 1), velocity
        // (22, 4) and a heading whose y is -0.342 to 3 decimals.
        bullet.min = bullet.max = 2;
        Frame();
        Assert.Equal((new Vector3(2, 2, 1), new Vector2(22, 4)), (bullet.transform.localScale, bullet.rb.velocity));
        Assert.Equal(-0.342, bullet.transform.right.y, 3);
        bullet.OnTriggerEnter2D(scene.playerCollider);
        Assert.Equal((95, true), (scene.health.health, bullet.ani.GetBool("splash")));
        // A ground contact at y -4 is expected to stop the bullet at once, and one frame at y -12
        // to remove it from the scene.
        bullet.transform.position = new Vector3(0, -4, 0);
        bullet.OnTriggerEnter2D(scene.ground);
        Assert.Equal((Locked, true), (bullet.rb.constraints, bullet.ani.GetBool("end")));
        bullet.transform.position = new Vector3(0, -12, 0);
        Frame();
        Assert.Null(Object.FindObjectOfType<Bullet>());
    }

    [Fact]
    public void BulletIgnoresPickupsAndFreezesHighOnlyOnceTheTimerRunsOut()
    {
        var bullet = scene.bullet;
        bullet.min = bullet.max = -1;
        Frame();
        Assert.True(bullet.transform.right.y > 0);
        var pickup = GameScene.Make<Collider2D>("Pickup");
        pickup.gameObject.tag = "ItemPickup";
        // None of these should start a splash: the name "Bullet(Clone)", the name "ItemPickUp" or
        // the tag "ItemPickup".
        foreach (var collider in new[] { GameScene.Make<Collider2D>("Bullet(Clone)"), GameScene.Make<Collider2D>("ItemPickUp"), pickup })
        {
            bullet.OnTriggerEnter2D(collider);
        }
        PlayerLoop.Run(1);
        Assert.Equal((2f, false), (bullet.timer, bullet.ani.GetBool("splash")));
        // At y -3.9, unlike at y -4 above, a ground contact is expected to set splash but to
        // freeze the bullet only once the timer runs out. The constraints are still None 1.9 s
        // later and Locked at 2.1 s.
        bullet.transform.position = new Vector3(0, -3.9f, 0);
        bullet.OnTriggerEnter2D(scene.ground);
        PlayerLoop.Run(1.9f);
        bullet.OnTriggerEnter2D(scene.ground);
        Assert.Equal((RigidbodyConstraints2D.None, true), (bullet.rb.constraints, bullet.ani.GetBool("splash")));
        PlayerLoop.Run(0.2f);
        bullet.OnTriggerEnter2D(scene.ground);
        Assert.Equal(Locked, bullet.rb.constraints);
        bullet.Destroy();
        Assert.Null(Object.FindObjectOfType<Bullet>());
    }

    [Fact]
    public void TalkingToACharacterWithinTwoUnits()
    {
        // Smith is at x 1, so x -1.1 is 2.1 units away and too far, while x -1 is exactly 2 units
        // away and near enough.
        scene.player.transform.position = new Vector3(-1.1f, 0, 0);
        Press(KeyCode.T);
        Assert.False(scene.range.isOpen || scene.balloon.gameObject.activeSelf);
        scene.player.transform.position = new Vector3(-1, 0, 0);
        Press(KeyCode.T);
        Assert.Equal((true, true, "Smith", "H"), (scene.balloon.gameObject.activeSelf, scene.balloon.GetBool("Talking"), scene.nameText.text, scene.dialogueText.text));
        Frame();
        Assert.Equal("He", scene.dialogueText.text);
        Press(KeyCode.T);
        PlayerLoop.Run(0.5f);
        Assert.Equal("Mind the spikes", scene.dialogueText.text);
        Press(KeyCode.T);
        Assert.Equal((false, false), (scene.range.isOpen, scene.balloon.GetBool("Talking")));
        Press(KeyCode.T);
        Assert.Equal("H", scene.dialogueText.text);
    }

    [Fact]
    public void CreditsNameFadeEnablesTheNameAnimator()
    {
        scene.talker.FadeMadeBy();
        Assert.True(scene.nameText.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void ReadingASignAgainStartsFromTheFirstLine()
    {
        var panel = scene.panel;
        Frame();
        scene.sign.TriggerDialogue();
        scene.sign.TriggerDialogue();
        Assert.Equal((true, "Signpost", "Forest: east"), (panel.ani.GetBool("isOpen"), panel.nameText.text, panel.messageText.text));
        panel.DisplaySignText();
        Assert.Equal("Village: west", panel.messageText.text);
        panel.DisplaySignText();
        Assert.False(panel.ani.GetBool("isOpen"));
    }

    [Fact]
    public void AreaTitlesTypeWithCampFirePlaying()
    {
        var titles = scene.titles;
        Frame();
        Assert.True(scene.audio.sounds[0].isPlaying);
        scene.canvas.GetComponent<TitleTrigger>().TriggerTitle();
        // 5 frames after the trigger the title reads "We", and 2 frames after DisplayUnderTitle
        // the under-title reads "Th".
        PlayerLoop.Run(0.1f);
        Assert.Equal("We", titles.titleText.text);
        titles.DisplayUnderTitle();
        PlayerLoop.Run(0.04f);
        Assert.Equal("Th", titles.underTitleText.text);
        PlayerLoop.Run(1);
        // Once the under-title is fully typed, another call only logs that the sentences are used
        // up and leaves the text as it is.
        Assert.Contains("End of all sentences", Log(titles.DisplayUnderTitle));
        Assert.Equal("The road goes on", titles.underTitleText.text);
    }

    [Fact]
    public void TravelToTheForest()
    {
        scene.nameText.text = "Smith";
        scene.player.transform.position = new Vector3(5, 0, 0);
        Frame();
        Assert.True(scene.overlay.GetBool("toForest"));
        PlayerLoop.Run(0.3f);
        // 0.3 s into the forest trip the player is frozen completely, whereas the village trip
        // freezes only rotation and height.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, scene.body.constraints);
        PlayerLoop.Run(3.3f);
        Assert.Equal("Forest", scene.changer.forest.text);
        PlayerLoop.Run(2.8f);
        // After about 6.4 s in all, the player is at (11, -4.17), the title reads "Welcome" in
        // full, and only rotation stays frozen.
        Assert.Equal((new Vector3(11, -4.17f, 0), "Welcome"), (scene.player.transform.position, scene.titles.titleText.text));
        Assert.Equal((true, false), (scene.overlay.GetBool("doneForest"), scene.village.inVillage));
        Assert.Equal((null, null, RigidbodyConstraints2D.FreezeRotation), (scene.changer.forest.text, scene.nameText.text, scene.body.constraints));
        scene.overlay.SetBool("toForest", false);
        Frame();
        Assert.False(scene.overlay.GetBool("toForest"));
    }

    [Fact]
    public void TravelToTheVillage()
    {
        scene.forest.inForest = true;
        scene.village.inVillage = false;
        scene.player.transform.position = new Vector3(-5, 0, 0);
        Frame();
        Assert.True(scene.overlay.GetBool("toVillage"));
        PlayerLoop.Run(0.3f);
        Assert.Equal(Locked, scene.body.constraints);
        PlayerLoop.Run(3.3f);
        Assert.Equal("Village", scene.changer.village.text);
        PlayerLoop.Run(2.8f);
        Assert.Equal((new Vector3(-20, -4.17f, 0), true, false), (scene.player.transform.position, scene.overlay.GetBool("doneVillage"), scene.forest.inForest));
        Assert.Equal((null, RigidbodyConstraints2D.FreezeRotation), (scene.changer.village.text, scene.body.constraints));
    }

    [Fact]
    public void AreaLabelFollowsTheSensorsWithTheForestFirst()
    {
        var labels = scene.changer;
        scene.forest.inForest = true;
        Frame();
        Assert.Equal((true, false), (labels.forest.enabled, labels.village.enabled));
        scene.forest.inForest = false;
        Frame();
        Assert.Equal((false, true), (labels.forest.enabled, labels.village.enabled));
    }

    [Fact]
    public void TheEndFadesTitlesAndLoadsTheNextScene()
    {
        var end = scene.end;
        Frame();
        // After End, FadeIn is set at once. After 0.8 s the Cave volume is 0 and the title starts
        // with "W"; at 4.3 s the scene is still Game, and by 6.05 s it is TransferScene.
        end.End();
        Assert.True(end.ani.GetBool("FadeIn"));
        PlayerLoop.Run(0.8f);
        Assert.Equal((0f, "W"), (scene.audio.sounds[1].volume, scene.titles.titleText.text));
        PlayerLoop.Run(2.5f);
        Assert.Equal("T", scene.titles.underTitleText.text.Substring(0, 1));
        PlayerLoop.Run(1);
        Assert.Equal((true, "Game"), (end.ani.GetBool("FadeOut"), SceneManager.GetActiveScene().name));
        PlayerLoop.Run(1.75f);
        Assert.Equal("TransferScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LeavingTheTitleScreen()
    {
        var less = scene.less;
        var campFire = scene.audio.sounds[0];
        Press(KeyCode.Escape);
        Assert.True(less.fadeOutAni.GetBool("Fading"));
        less.fadeOutAni.SetBool("Fading", false);
        Press(KeyCode.Escape);
        Assert.False(less.fadeOutAni.GetBool("Fading"));
        less.StartLessAudio();
        PlayerLoop.Run(2.25f);
        // The volume is checked to 1 decimal as 0.5 at 2.25 s, then as exactly 0 at 4.55 s, and it
        // is expected to be 0.6 after StopLessAudio.
        Assert.Equal(0.5f, campFire.volume, 1);
        PlayerLoop.Run(2.3f);
        Assert.Equal(0, campFire.volume);
        less.StopLessAudio();
        less.NextScene();
        Assert.Equal((false, 0.6f, true), (less.isLess, campFire.volume, less.fadeOutAni.GetBool("Fading")));
    }

    [Fact]
    public void PortalShakeFadesInAndOut()
    {
        var camera = scene.camera.transform;
        scene.forest.inForest = true;
        PlayerLoop.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, 0), camera.position);
        scene.player.transform.position = new Vector3(30, 0, 0);
        PlayerLoop.Run(1);
        Assert.NotEqual(new Vector3(0, 0, 0), camera.position);
        PlayerLoop.Run(5.1f);
        // The Shaker in this program takes its last offset back each frame, so once the shake has
        // faded out the camera is back at the origin to 4 decimals.
        Assert.Equal(0, Vector3.Distance(camera.position, new Vector3(0, 0, 0)), 4);
        scene.portal.ToGame();
        Assert.True(scene.portal.sensorPortal.activeSelf);
    }

    [Fact]
    public void RotatingRayTurnsWithLAndLogsAHit()
    {
        var ray = scene.ray;
        // The first frame should log no hit, with q * direction having x -6.5. After 0.9 s of L,
        // delta_degree is expected to be back at 0 and the next frame to log the hit line.
        Assert.DoesNotContain("Geraakt!!!", Log(Frame));
        Assert.Equal(-6.5f, (ray.q * ray.direction).x, 3);
        Input.Hold(KeyCode.L);
        PlayerLoop.Run(0.9f);
        Input.Release(KeyCode.L);
        Assert.Equal(0, ray.delta_degree);
        Assert.Contains("Geraakt!!!", Log(Frame));
    }

    [Fact]
    public void BarsAtTheTopFollowThePlayerHeight()
    {
        var bars = scene.bars;
        // The height limit lies between y 1.5 and y 1.6: at 1.6 both bars get TooHigh, and at 1.5
        // neither does.
        scene.player.transform.position = new Vector3(0, 1.6f, 0);
        Frame();
        Assert.Equal((true, true), (bars.healthAni.GetBool("TooHigh"), bars.staminaAni.GetBool("TooHigh")));
        scene.player.transform.position = new Vector3(0, 1.5f, 0);
        Frame();
        Assert.Equal((false, false), (bars.healthAni.GetBool("TooHigh"), bars.staminaAni.GetBool("TooHigh")));
    }

    [Fact]
    public void SpikeAttacksEveryFrameWhileJIsHeld()
    {
        Input.Hold(KeyCode.J);
        Frame();
        // Clearing the flag between frames shows that holding J sets it again on the second frame,
        // when GetKeyDown is already false and only GetKey is true.
        scene.spike.SetBool("spike_attack", false);
        Frame();
        Input.Release(KeyCode.J);
        Assert.True(scene.spike.GetBool("spike_attack"));
    }

    [Fact]
    public void LogoAnimationEvents()
    {
        var logo = scene.logo;
        logo.TriggerGround();
        logo.TriggerSword();
        logo.SwordSound();
        Assert.Equal((true, true, true), (logo.groundAni.GetBool("isGroundMoving"), logo.swordAni.GetBool("isSwordMoving"), scene.audio.sounds[2].isPlaying));
    }
}
