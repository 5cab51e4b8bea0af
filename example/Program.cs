// Plays the engine's part: builds the game's objects as the scenes hold them, runs frames, holds keys
// and calls what animation events, buttons and trigger contacts would call, printing what a player
// would see and hear after each step.
using UnityEngine;
using UnityEngine.SceneManagement;

// Loads an empty "Game" scene and builds every object anew.
var scene = new GameScene();
var audio = scene.audio.sounds;
// The first frame runs Start on every behaviour before any Update, so the start-up state printed
// next exists only after this frame.
PlayerLoop.Frame(0.02f);
Say($"Start: CampFire playing {audio[0].isPlaying}, village label shown {scene.changer.village.enabled}, camera at {scene.camera.transform.position}");

Say("1. Enemy bullet");
var bullet = scene.bullet;
Say($"   fired: scale {bullet.transform.localScale}, velocity {bullet.rb.velocity}, heading {bullet.transform.right}");
// There is no physics here, so trigger contacts are made by calling OnTriggerEnter2D directly with
// the collider that was touched.
bullet.OnTriggerEnter2D(scene.playerCollider);
Say($"   hits the player: health {scene.health.health}, splash {bullet.ani.GetBool("splash")}");
bullet.transform.position = new Vector3(2, -5, 0);
bullet.OnTriggerEnter2D(scene.ground);
Say($"   lands at y -5: constraints {bullet.rb.constraints}, end {bullet.ani.GetBool("end")}");
// This is called directly in place of an animation event; the next line checks whether the bullet
// has left the scene.
bullet.Destroy();
Say($"   splash ends: bullet in the scene {Object.FindObjectOfType<Bullet>() != null}");

Say("2. Talking to Smith");
// Smith stands at x 1, so x -2 is 3 units away from him and x 0 is 1 unit away.
scene.player.transform.position = new Vector3(-2, 0, 0);
// Press holds the key for exactly one frame, so GetKeyDown reads true in that frame only.
Press(KeyCode.T);
Say($"   T 3 units away: open {scene.range.isOpen}");
scene.player.transform.position = new Vector3(0, 0, 0);
Press(KeyCode.T);
Say($"   T beside him: balloon shown {scene.balloon.gameObject.activeSelf}, Talking {scene.balloon.GetBool("Talking")}, {scene.nameText.text}: \"{scene.dialogueText.text}\"");
// Half a second is 25 frames of 0.02 s, which gives the sentence text time to advance frame by
// frame.
PlayerLoop.Run(0.5f);
Say($"   typed: \"{scene.dialogueText.text}\"");
Press(KeyCode.T);
PlayerLoop.Run(0.5f);
Say($"   next T: \"{scene.dialogueText.text}\"");
Press(KeyCode.T);
Say($"   last T: open {scene.range.isOpen}, Talking {scene.balloon.GetBool("Talking")}");

Say("3. Credits name fade");
// Called directly, as an animation event or a button would call it.
scene.talker.FadeMadeBy();
Say($"   name animator enabled {scene.nameText.GetComponent<Animator>().enabled}");

Say("4. Reading the sign");
var panel = scene.panel;
scene.sign.TriggerDialogue();
Say($"   panel open {panel.ani.GetBool("isOpen")}, {panel.nameText.text}: \"{panel.messageText.text}\"");
panel.DisplaySignText();
Say($"   next: \"{panel.messageText.text}\"");
panel.DisplaySignText();
Say($"   after the last: panel open {panel.ani.GetBool("isOpen")}");

Say("5. Area titles");
var titles = scene.titles;
scene.canvas.GetComponent<TitleTrigger>().TriggerTitle();
PlayerLoop.Run(1);
// The first call shows the under-title. The second call, made after the under-title has finished
// typing, only logs that the sentences have run out.
titles.DisplayUnderTitle();
PlayerLoop.Run(1);
Say($"   \"{titles.titleText.text}\" / \"{titles.underTitleText.text}\"");
titles.DisplayUnderTitle();

Say("6. Travel to the forest");
var labels = scene.changer;
scene.player.transform.position = new Vector3(5, 0, 0);
PlayerLoop.Frame(0.02f);
Say($"   at the sensor: toForest {scene.overlay.GetBool("toForest")}");
// 3.6 s and then 2.8 s are the same spans the forest trip test waits before it checks the arrival
// and then the end of the trip.
PlayerLoop.Run(3.6f);
Say($"   arrived at {scene.player.transform.position}, constraints {scene.body.constraints}, label \"{labels.forest.text}\", forest label shown {labels.forest.enabled}");
PlayerLoop.Run(2.8f);
Say($"   done: doneForest {scene.overlay.GetBool("doneForest")}, village sensor armed {!scene.village.inVillage}, label {labels.forest.text ?? "cleared"}, constraints {scene.body.constraints}");

// This step is numbered out of order: it runs after the forest trip, and the portal test likewise
// sets forest.inForest before moving the player to x 30.
Say("11. Portal shake");
scene.player.transform.position = new Vector3(30, 0, 0);
PlayerLoop.Run(2);
Say($"   past the portal point: camera at {scene.camera.transform.position}");
PlayerLoop.Run(5);
Say($"   6 s on: camera at {scene.camera.transform.position}");
// Called directly; the test expects this call to activate the portal sensor.
scene.portal.ToGame();
Say($"   ToGame: portal sensor active {scene.portal.sensorPortal.activeSelf}");

Say("7. Travel to the village");
scene.player.transform.position = new Vector3(-5, 0, 0);
PlayerLoop.Frame(0.02f);
Say($"   at the sensor: toVillage {scene.overlay.GetBool("toVillage")}");
PlayerLoop.Run(3.6f);
Say($"   arrived at {scene.player.transform.position}, constraints {scene.body.constraints}, label \"{labels.village.text}\"");
PlayerLoop.Run(2.8f);
Say($"   done: doneVillage {scene.overlay.GetBool("doneVillage")}, in forest {scene.forest.inForest}, constraints {scene.body.constraints}");

Say("8. Area label");
Say($"   forest label shown {labels.forest.enabled}, village label shown {labels.village.enabled}");

Say("12. Rotating ray, L held");
// Holding L for 1.2 s gives 60 frames in which GetKey is true; GetKeyDown is true only in the
// first of them.
Input.Hold(KeyCode.L);
PlayerLoop.Run(1.2f);
Input.Release(KeyCode.L);
Say($"   delta_degree {scene.ray.delta_degree}, ray {scene.ray.q * scene.ray.direction}");

Say("13. Bars at the top");
var bars = scene.bars;
// The tests put the height limit between y 1.5 and y 1.6, so y 2 is above it and y 0 is below it.
scene.player.transform.position = new Vector3(-20, 2, 0);
PlayerLoop.Frame(0.02f);
Say($"   player at y 2: TooHigh {bars.healthAni.GetBool("TooHigh")}/{bars.staminaAni.GetBool("TooHigh")}");
scene.player.transform.position = new Vector3(-20, 0, 0);
PlayerLoop.Frame(0.02f);
Say($"   player at y 0: TooHigh {bars.healthAni.GetBool("TooHigh")}/{bars.staminaAni.GetBool("TooHigh")}");

Say("14. Spike attack");
Press(KeyCode.J);
Say($"   J held: spike_attack {scene.spike.GetBool("spike_attack")}");

Say("15. Logo animation");
var logo = scene.logo;
logo.TriggerGround();
logo.TriggerSword();
logo.SwordSound();
Say($"   isGroundMoving {logo.groundAni.GetBool("isGroundMoving")}, isSwordMoving {logo.swordAni.GetBool("isSwordMoving")}, Sword playing {audio[2].isPlaying}");

Say("10. Leaving the title screen");
var less = scene.less;
Press(KeyCode.Escape);
Say($"   Escape: Fading {less.fadeOutAni.GetBool("Fading")}");
less.StartLessAudio();
// After 2.25 s and then 2.3 s more, the tests expect the CampFire volume to be about 0.5 and then
// 0.
PlayerLoop.Run(2.25f);
Say($"   CampFire volume {audio[0].volume:F2}");
PlayerLoop.Run(2.3f);
Say($"   CampFire volume {audio[0].volume:F2}");
less.StopLessAudio();
less.NextScene();
Say($"   StopLessAudio: isLess {less.isLess}, first source volume {audio[0].volume:F2}; NextScene: Fading {less.fadeOutAni.GetBool("Fading")}");

// This step runs last because about 6 s after End the active scene changes and the object list is
// emptied, leaving nothing for later steps.
Say("9. The end");
scene.end.End();
Say($"   FadeIn {scene.end.ani.GetBool("FadeIn")}");
PlayerLoop.Run(0.8f);
Say($"   Cave volume {audio[1].volume:F2}, title \"{titles.titleText.text}\"");
PlayerLoop.Run(3.5f);
Say($"   FadeOut {scene.end.ani.GetBool("FadeOut")}, scene {SceneManager.GetActiveScene().name}");
PlayerLoop.Run(1.75f);
Say($"   scene {SceneManager.GetActiveScene().name}, scene emptied {Object.FindObjectOfType<Animator>() == null}");

void Say(string line)
{
    System.Console.WriteLine(line);
}

void Press(KeyCode key)
{
    // GetKeyDown is cleared at the end of the frame; releasing the key afterwards leaves GetKey
    // false from then on.
    Input.Hold(key);
    PlayerLoop.Frame(0.02f);
    Input.Release(key);
}
