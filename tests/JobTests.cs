/*
 * Drives the game's scene frame by frame with scripted input and checks what it does, one test per
 * job of the game. Each test first calls Build, which clears GameEventManager's static fields,
 * captures console output and builds the scene. Most tests then call Start. Hold, Finger and Tap
 * set Input state, step Engine.Frame and then clear the input again, so each input lasts only the
 * frames asked for. Input, Engine and Scene are reached through their types and shared by every
 * test, and parallel test runs are turned off for this assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, played through the scene that example/ builds, as its host does.
public class JobTests
{
	/// <summary>
	/// Collects everything written to Console once Build redirects it; tests search it for sound
	/// lines and for the word Exception.
	/// </summary>
	StringWriter console = new StringWriter();

	/// <summary>
	/// Looked up by name on each access, so it refers to the Player of the scene built last.
	/// </summary>
	Player player { get { return GameObject.Find("Player").GetComponent<Player>(); } }

	void Build(bool touch = false)
	{
		// Nulls every static non-public field of GameEventManager, so state left by an earlier
		// test's scene does not carry into this one.
		foreach (FieldInfo e in typeof(GameEventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			e.SetValue(null, null);
		// Output is redirected before the scene is built, so messages written during the build are
		// captured too.
		Console.SetOut(console);
		Scene.Build(touch);
		// One frame runs straight after building; TitleScreenThenStart reads Engine.labels right
		// after Build.
		Engine.Frame();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	static void Hold(int count, params string[] buttons)
	{
		// The buttons stay down for count frames. Clear then releases every button, including any
		// the caller had set beforehand.
		Input.buttons.UnionWith(buttons);
		Frames(count);
		Input.buttons.Clear();
	}

	/// <summary>
	/// Replaces any earlier touches with one touch at (x, y) for one frame, then keeps it
	/// Stationary for count - 1 more frames, so with count 1 the loop does nothing. For Ended the
	/// touch list is then emptied and one more frame runs, so an Ended finger takes two frames.
	/// </summary>
	static void Finger(float x, float y, TouchPhase phase, int count = 1)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Frames(count - 1);
		if (phase == TouchPhase.Ended)
		{
			Input.touches = new Touch[0];
			Engine.Frame();
		}
	}

	static void Tap(float x, float y)
	{
		// By Finger's trace a tap spans three frames: Began, Ended, then a frame with no touch.
		Finger(x, y, TouchPhase.Began);
		Finger(x, y, TouchPhase.Ended);
	}

	static int Count(string name)
	{
		// Names must match exactly, so spawned objects are counted under their names ending in
		// (Clone).
		return Engine.scene.Count(g => g.name == name);
	}

	static GameObject Kube()
	{
		// When several kubes exist, which one comes back depends on GameObject.Find.
		return GameObject.Find("Killer Kube(Clone)");
	}

	void Start()
	{
		// Start is held for a single frame only.
		Hold(1, "Start");
	}

	// A kube moved onto the player ends the game.
	void Caught()
	{
		Kube().transform.position = player.transform.position;
		// One frame is enough for the contact to take effect; GameOverThenRestart checks the
		// game-over labels right after.
		Engine.Frame();
	}

	void AssertAtRest()
	{
		// Compares the position across a single frame, so it passes only once the player has
		// stopped; callers first run 60 idle frames after moving.
		Vector3 before = player.transform.position;
		Engine.Frame();
		Assert.Equal(before, player.transform.position);
	}

	[Fact]
	public void TitleScreenThenStart()
	{
		Build();
		Assert.Contains("Press return to start the game.", Engine.labels);
		Start();
		Assert.Equal(new[] { "Ammo: 30" }, Engine.labels);
		Build(true);
		Assert.Contains("Press anywhere on the screen to fire, and also start the game.", Engine.labels);
		// With touch on, a Began touch starts the game; with count 1 the touch is left in place
		// afterwards.
		Finger(640, 600, TouchPhase.Began);
		Assert.Equal(new[] { "Ammo: 30" }, Engine.labels);
	}

	[Fact]
	public void WalkTurnAndSprint()
	{
		Build();
		Start();
		Hold(20, "forward");
		Vector3 walked = player.transform.position;
		// Forward alone moves along +z with x exactly 0, so the player starts out facing +z.
		Assert.True(walked.z > 2f && walked.x == 0f);
		Frames(60);
		AssertAtRest();
		Hold(20, "forward", "Sprint");
		// Twenty sprint frames must gain more than 1.5 times the walked distance: a walked.z of 3
		// needs a gain above 4.5.
		Assert.True(player.transform.position.z - walked.z > 1.5f * walked.z);
		int energy = player.SprintEnergy;
		Assert.True(energy < 1000);
		Frames(100);
		Assert.True(player.SprintEnergy > energy);
		// A positive Mouse X held for 10 frames turns the player, so the later forward walk gains
		// more than 1 in x.
		Input.axes["Mouse X"] = 1f;
		Frames(10);
		Input.axes.Clear();
		float x = player.transform.position.x;
		Hold(20, "forward");
		Assert.True(player.transform.position.x > x + 1f);
	}

	[Fact]
	public void JumpRisesAndLands()
	{
		Build();
		Start();
		Hold(1, "Jump");
		float top = 0f;
		// The increment runs a frame after each sample, giving 40 samples; the player must end
		// back at y 1.
		for (int i = 0; i < 40; i++, Engine.Frame())
			top = Mathf.Max(top, player.transform.position.y);
		Assert.True(top > 2f);
		Assert.Equal(1f, player.transform.position.y);
	}

	[Fact]
	public void ShootOneBulletPerPress()
	{
		Build();
		Start();
		Hold(1, "Fire1");
		Assert.Equal(1, Count("Bullet Sphere(Clone)"));
		Assert.Equal(29, player.Ammo);
		Frames(5);
		Vector3 flying = GameObject.Find("Bullet Sphere(Clone)").transform.position;
		Assert.True(flying.z > 2f && flying.x == 0f);
		// With no ammo, a fire press spawns nothing and the count stays at the first bullet; 1000
		// frames later that bullet is gone as well.
		player.Ammo = 0;
		Hold(1, "Fire1");
		Assert.Equal(1, Count("Bullet Sphere(Clone)"));
		Frames(1000);
		Assert.Equal(0, Count("Bullet Sphere(Clone)"));
	}

	[Fact]
	public void BulletKillsKube()
	{
		Build();
		Start();
		GameObject kube = Kube();
		// The kube sits straight ahead at z 3 with both speeds zeroed, so the bullet fired along
		// +z reaches it within 10 frames.
		kube.transform.position = new Vector3(0f, 1f, 3f);
		kube.GetComponent<KillerKubeScript>().CubeSpeedX = 0f;
		kube.GetComponent<KillerKubeScript>().CubeSpeedZ = 0f;
		Hold(1, "Fire1");
		Frames(10);
		// UnityEngine's equality makes a destroyed object compare equal to null.
		Assert.True(kube == null);
		Assert.Equal(1, player.KubesKilled);
		Assert.Contains("sound: splat", console.ToString());
		Assert.Contains("sound: die", console.ToString());
	}

	[Fact]
	public void KubesFallAndBounceOffWalls()
	{
		Build();
		Start();
		Frames(50);
		Assert.All(Engine.scene.Where(g => g.name == "Killer Kube(Clone)"), k => Assert.InRange(k.transform.position.y, 0.7f, 1f));
		GameObject kube = Kube();
		// At x 31 moving +x at speed 10, the kube must be back below x 29 within 5 frames.
		kube.transform.position = new Vector3(31f, 1f, 0f);
		kube.GetComponent<KillerKubeScript>().CubeSpeedX = 10f;
		Frames(5);
		Assert.True(kube.transform.position.x < 29f);
	}

	[Fact]
	public void WavesGrowAndReset()
	{
		Build();
		Start();
		Assert.Equal(5, Count("Killer Kube(Clone)"));
		Frames(300);
		Assert.Equal(10, Count("Killer Kube(Clone)"));
		KubeGeneratorScript generator = GameObject.Find("Kube Generator").GetComponent<KubeGeneratorScript>();
		// 31 kills raise CubesToGenerate from 5 to 6, and being caught resets it to 5.
		player.KubesKilled = 31;
		Engine.Frame();
		Assert.Equal(6, generator.CubesToGenerate);
		Caught();
		Assert.Equal(5, generator.CubesToGenerate);
	}

	[Fact]
	public void AmmoPowerUpMovesAndGivesAmmo()
	{
		Build();
		Transform powerUp = GameObject.Find("AmmoPowerUp").transform;
		Start();
		Frames(249);
		Assert.Equal(new Vector3(-20f, 1f, -10f), powerUp.position);
		// At z 3 the power-up lies in the player's path; walking into it raises ammo from 30 to 60
		// and drops it to y -20.
		powerUp.position = new Vector3(0f, 1f, 3f);
		Hold(20, "forward");
		Assert.Equal(60, player.Ammo);
		Assert.Equal(-20f, powerUp.position.y);
		powerUp.position = new Vector3(20f, 1f, 40f);
		Caught();
		Assert.Equal(new Vector3(0f, -20f, 0f), powerUp.position);
	}

	[Fact]
	public void GameOverThenRestart()
	{
		Build();
		Start();
		player.KubesKilled = 2;
		Hold(10, "forward");
		Caught();
		Assert.False(player.GetComponent<MeshRenderer>().enabled);
		Assert.Contains("GAME OVER!", Engine.labels);
		Assert.Contains("You Killed a total of: 2 Kubes", Engine.labels);
		// Game over removes every kube and hides the player's mesh; Start then restores labels,
		// kills, position and visibility.
		Assert.Equal(0, Count("Killer Kube(Clone)"));
		Start();
		Assert.Equal(new[] { "Ammo: 30" }, Engine.labels);
		Assert.Equal(0, player.KubesKilled);
		Assert.Equal(new Vector3(0f, 1f, 0f), player.transform.position);
		Assert.True(player.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void TouchPadMovesTurnsJumpsAndFires()
	{
		Build(true);
		// This first tap only starts the game: the end of the test expects the later tap to leave
		// 29 ammo and one bullet.
		Tap(640, 600);
		// Fingers that land beside a button and slide onto it before any button was pressed.
		Finger(140, 160, TouchPhase.Began);
		// Holding the finger 21 frames at the new spot must walk the player more than 2 along z.
		Finger(140, 220, TouchPhase.Moved, 21);
		Assert.True(player.transform.position.z > 2f);
		Finger(140, 220, TouchPhase.Ended);
		Frames(60);
		AssertAtRest();
		// Slides off the turn and jump buttons before any press; the check only requires that no
		// Exception is written.
		Finger(1040, 200, TouchPhase.Began);
		Finger(1040, 160, TouchPhase.Moved);
		Finger(1040, 160, TouchPhase.Ended);
		Finger(1140, 200, TouchPhase.Began);
		Finger(1180, 160, TouchPhase.Moved);
		Finger(1180, 160, TouchPhase.Ended);
		Assert.DoesNotContain("Exception", console.ToString());
		// Off a move button and back onto it.
		float z = player.transform.position.z;
		Finger(140, 220, TouchPhase.Began, 5);
		Finger(140, 160, TouchPhase.Moved, 40);
		// Alternating y 221 and 222 keeps the finger moving over the button for 21 frames.
		for (int i = 0; i < 21; i++)
			Finger(140, 221 + i % 2, TouchPhase.Moved);
		Assert.True(player.transform.position.z > z + 2f);
		Finger(140, 221, TouchPhase.Ended);
		Frames(60);
		AssertAtRest();
		Finger(1040, 160, TouchPhase.Began);
		Finger(1100, 160, TouchPhase.Moved, 10);
		Finger(1100, 160, TouchPhase.Ended);
		// Dragging right from the turn button swings the facing so its x is above 0.5.
		Assert.True((player.transform.rotation * Vector3.forward).x > 0.5f);
		// Off the turn button before any jump.
		Finger(1040, 160, TouchPhase.Began);
		Finger(1040, 200, TouchPhase.Moved);
		Finger(1040, 200, TouchPhase.Ended);
		Assert.DoesNotContain("Exception", console.ToString());
		// Three frames on the jump button must lift the player above its resting y of 1.
		Finger(1180, 160, TouchPhase.Began, 3);
		Assert.True(player.transform.position.y > 1f);
		Finger(1180, 160, TouchPhase.Ended);
		Tap(640, 600);
		Assert.Equal(29, player.Ammo);
		Assert.Equal(1, Count("Bullet Sphere(Clone)"));
	}

	[Fact]
	public void MouseOverButtonPressesIt()
	{
		Build();
		MenuButton jump = GameObject.Find("Jump").GetComponent<MenuButton>();
		GUIText label = jump.textObject.GetComponent<GUIText>();
		Assert.Equal("Jump", label.text);
		// With clickStyle off, hovering alone presses the button and sets its hover colours.
		Input.mousePosition = new Vector3(1180f, 160f, 0f);
		Engine.Frame();
		Assert.Equal(jump.hoverColor, label.color);
		Assert.Equal(jump.SpriteHoverColor, jump.myRenderer.color);
		Assert.True(jump.isPressedDown);
		Input.mousePosition = new Vector3(640f, 600f, 0f);
		Engine.Frame();
		Assert.Equal(jump.normalColor, label.color);
		Assert.Equal(jump.SpriteNormalColor, jump.myRenderer.color);
		Assert.False(jump.isPressedDown);
		// A click-style button is pressed by a click, not by the pointer over it.
		jump.clickStyle = true;
		Input.mousePosition = new Vector3(1180f, 160f, 0f);
		Frames(2);
		Assert.Equal(jump.normalColor, label.color);
		Assert.False(jump.isPressedDown);
		// The pointer is already over the button, so one frame with the mouse button down presses
		// it.
		Input.mouseButton = true;
		Engine.Frame();
		Assert.Equal(jump.hoverColor, label.color);
		Assert.True(jump.isPressedDown);
	}

	[Fact]
	public void TouchCursorPressesTextButton()
	{
		Build(true);
		// The button is placed at (-90, -20), where the touch at (140, 160) must put the cursor.
		GameObject textButton = new GameObject("Text Button");
		textButton.tag = "Text Button";
		textButton.transform.position = new Vector3(-90f, -20f, 0f);
		textButton.AddComponent<CircleCollider2D>();
		MenuButton button = textButton.AddComponent<MenuButton>();
		button.menuTextObject = GameObject.Find("Jump").GetComponent<MenuButton>().menuTextObject;
		button.hoverColor = new Color(0f, 1f, 0f);
		button.normalColor = new Color(0f, 0f, 1f);
		button.actOnCollisions = true;
		Finger(140, 160, TouchPhase.Began, 2);
		Vector3 cursor = GameObject.Find("Touch Cursor(Clone)").transform.position;
		Assert.True(cursor.x == -90f && cursor.y == -20f);
		Assert.Equal(button.hoverColor, button.textObject.GetComponent<GUIText>().color);
		Assert.True(button.isPressedDown);
		Finger(140, 160, TouchPhase.Ended);
		// Finger's Ended step already ran one frame with no touch; one more frame runs before the
		// cursor must be gone.
		Engine.Frame();
		Assert.Equal(0, Count("Touch Cursor(Clone)"));
		Assert.False(button.isPressedDown);
		Assert.Equal(button.normalColor, button.textObject.GetComponent<GUIText>().color);
	}

	[Fact]
	public void ObjectLabelFollowsClampsCyclesAndDies()
	{
		Build();
		GameObject target = new GameObject("Target");
		GameObject labelObject = new GameObject("Label");
		GUIText text = labelObject.AddComponent<GUIText>();
		text.fontSize = 40;
		ObjectLabel label = labelObject.AddComponent<ObjectLabel>();
		label.target = target.transform;
		label.willKillSelf = true;
		label.life = 1f;
		label.ChangeColor = true;
		label.Colors = new[] { Color.red, Color.blue };
		label.cutTextSize = true;
		label.willMoveUp = true;
		label.offsetMod = 10f;
		// After 8 frames the font size must be cut from 40 to 20 and the colour be the second
		// entry. The y check requires more than 0.5 plus 10 * 1.1 / 720, about 0.0153 above 0.5.
		Frames(8);
		Assert.Equal(20, text.fontSize);
		Assert.Equal(Color.blue, text.color);
		Assert.Equal(0.8125f, labelObject.transform.position.x, 3);
		Assert.True(labelObject.transform.position.y > 0.5f + 10f * 1.1f / 720f);
		label.clampToScreen = true;
		target.transform.position = new Vector3(1000f, 0f, 0f);
		Engine.Frame();
		// With clamping on, a target far off at x 1000 pins the label's x to 0.95.
		Assert.Equal(0.95f, labelObject.transform.position.x, 3);
		Frames(45);
		Assert.True(labelObject == null);
	}

	[Fact]
	public void SprintFallsBackToWalkingWhenSpent()
	{
		Build();
		Start();
		// Energy of 3 runs out within 10 sprint frames, leaving 0 and the move speed back at
		// walkSpeed.
		player.SprintEnergy = 3;
		Hold(10, "forward", "Sprint");
		Assert.Equal(0, player.SprintEnergy);
		Assert.Equal(player.walkSpeed, player.moveSpeed);
	}

	[Fact]
	public void PowerUpSpotsWrapToTheFirst()
	{
		Build();
		AmmoPowerUp powerUp = GameObject.Find("AmmoPowerUp").GetComponent<AmmoPowerUp>();
		// With TimeToMove at 1, nine frames after Start must leave the power-up at (20, 1, 40).
		powerUp.TimeToMove = 1;
		Start();
		Frames(9);
		Assert.Equal(new Vector3(20f, 1f, 40f), powerUp.transform.position);
	}

	[Fact]
	public void StartDuringAGameStartsNothingNew()
	{
		Build();
		Start();
		Hold(1, "Fire1");
		Engine.Frame();
		// A second Start during play leaves the 29 ammo from the earlier shot in place.
		Start();
		Assert.Equal(29, player.Ammo);
	}

	[Fact]
	public void RestartReleasesHeldPadButtons()
	{
		Build(true);
		Tap(640, 600);
		Finger(140, 220, TouchPhase.Began);
		// Sliding off the forward button and lifting the finger still leaves the button pressed;
		// the restart touch after being caught releases it.
		Finger(640, 400, TouchPhase.Moved);
		Finger(640, 400, TouchPhase.Ended);
		MenuButton forward = GameObject.Find("forward").GetComponent<MenuButton>();
		Assert.True(forward.isPressedDown);
		Caught();
		Finger(640, 600, TouchPhase.Began);
		Assert.False(forward.isPressedDown);
		// A finger that restarts the game on a move button and stays there walks.
		Frames(20);
		Caught();
		// This Began touch restarts the game and stays 21 frames on the forward button, which must
		// carry the player past z 1.
		Finger(140, 220, TouchPhase.Began, 21);
		Assert.True(player.transform.position.z > 1f);
	}
}
