// The host's part: builds in code the objects that the game's scene would hold, with their inspector values.
using System.Linq;
using UnityEngine;

public static class Scene
{
	public const int LeftPadLayer = 8, RightPadLayer = 9;

	/// <summary>
	/// Every object made here joins Engine.scene through the GameObject constructor, so it runs
	/// from the first frame, unlike the Prefab templates.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.tag = tag;
		return g;
	}

	static void Sound(GameObject g, string clip)
	{
		g.AddComponent<AudioSource>().clip = new AudioClip(clip);
	}

	// The inspector's 50 entries, the script's own ten repeated.
	static float[] Fifty(float[] ten)
	{
		return Enumerable.Range(0, 50).Select(i => ten[i % 10]).ToArray();
	}

	/// <summary>
	/// The collider makes the button hittable by rays and overlaps, and the layer decides which pad
	/// mask it falls in. All buttons share the one label prefab.
	/// </summary>
	static GameObject Button(string name, string tag, Vector3 position, Vector3 size, int layer, int buttonNum, GameObject label)
	{
		GameObject g = Make(name, position, tag);
		g.layer = layer;
		g.AddComponent<BoxCollider>().size = size;
		g.AddComponent<SpriteRenderer>();
		MenuButton button = g.AddComponent<MenuButton>();
		button.buttonNum = buttonNum;
		button.menuText = name;
		button.menuTextObject = label;
		button.normalColor = new Color(1f, 1f, 1f);
		button.hoverColor = new Color(1f, 0.8f, 0f);
		button.SpriteNormalColor = new Color(1f, 1f, 1f, 0.5f);
		button.SpriteHoverColor = new Color(1f, 0.8f, 0f, 0.8f);
		return g;
	}

	public static void Build(bool touch)
	{
		// Reset comes first so a rebuilt scene starts with no objects, input, pending invokes or
		// elapsed time.
		Engine.Reset();
		// With the camera at (-40, 0) and 10 pixels per unit on a 1280 by 720 screen, screen point
		// (x, y) maps to world ((x - 640) / 10 - 40, (y - 360) / 10).
		Make("Main Camera", new Vector3(-40f, 0f, -200f), "MainCamera").AddComponent<Camera>();

		// The bullet stays a template outside the scene. Player gets its Transform, and the copies
		// made from it are the ones that run.
		GameObject bullet = Engine.Prefab("Bullet Sphere");
		bullet.AddComponent<SphereCollider>().radius = 0.25f;
		bullet.AddComponent<Bullet>();

		GameObject playerObject = Make("Player", new Vector3(0f, 1f, 0f), "Player");
		playerObject.AddComponent<MeshRenderer>();
		playerObject.AddComponent<SphereCollider>();
		// Drag 5 scales velocity by 1 - 5 × 0.02 = 0.9 in every frame's physics step.
		playerObject.AddComponent<Rigidbody>().drag = 5f;
		Sound(playerObject, "shot");
		Player player = playerObject.AddComponent<Player>();
		player.bullet = bullet.transform;
		player.walkSpeed = 50f;
		player.sprintSpeed = 100f;
		player.jumpPower = 20f;
		player.jumpSound = new AudioClip("jump");
		player.isTouching = touch;

		// The touch pad: move buttons bottom left, turn and jump bottom right.
		GameObject label = Engine.Prefab("Button Label");
		label.AddComponent<GUIText>().fontSize = 20;
		label.AddComponent<ObjectLabel>();
		string[] names = { "forward", "front-right", "right", "back-right", "backward", "back-left", "left", "front-left" };
		float[] across = { 0f, 1f, 1f, 1f, 0f, -1f, -1f, -1f }, up = { 1f, 1f, 0f, -1f, -1f, -1f, 0f, 1f };
		GameObject[] pad = new GameObject[10];
		// Move buttons sit 6 units from the pad centre (-90, -20). Front-right (i = 1) lands at
		// (-84, -14), which is screen point (200, 220).
		for (int i = 0; i < 8; i++)
			pad[i] = Button(names[i], "Move Button", new Vector3(-90f + 6f * across[i], -20f + 6f * up[i], -190f), new Vector3(5f, 5f, 1f), LeftPadLayer, i, label);
		pad[8] = Button("Turn", "Turn Button", new Vector3(0f, -20f, -190f), new Vector3(6.4f, 4.8f, 1f), RightPadLayer, 8, label);
		pad[9] = Button("Jump", "Jump Button", new Vector3(14f, -20f, -190f), new Vector3(6.4f, 4.8f, 1f), RightPadLayer, 9, label);
		foreach (GameObject b in pad)
			b.AddComponent<TouchInput>();
		// This box is 5 units farther from the camera than the move buttons. A camera ray through
		// a button therefore hits the button first, and the box catches points between and around
		// them.
		Button("Move Button Box", "Move Button Box", new Vector3(-90f, -20f, -185f), new Vector3(20f, 20f, 1f), LeftPadLayer, 0, label).GetComponent<MenuButton>().menuText = "";
		// Has only a collider and no MenuButton: it gives the right pad's layer a 22 by 12 hit
		// area centred on Turn, with nothing to draw or recolour.
		GameObject turnBox = Make("Turn Button Box", new Vector3(0f, -20f, -185f), "Turn Button Box");
		turnBox.layer = RightPadLayer;
		turnBox.AddComponent<BoxCollider>().size = new Vector3(22f, 12f, 1f);

		GameObject cursor = Engine.Prefab("Touch Cursor");
		cursor.tag = "Touch Cursor";
		cursor.AddComponent<TouchCursor>();
		cursor.AddComponent<CircleCollider2D>();
		cursor.AddComponent<SpriteRenderer>();
		TouchManager touchManager = Make("Touch Manager", Vector3.zero).AddComponent<TouchManager>();
		touchManager.player = playerObject;
		touchManager.moveButtons = pad.Take(8).ToArray();
		touchManager.currentMoveButton = new GameObject[8];
		touchManager.turnButton = pad[8];
		touchManager.jumpButton = pad[9];
		// Masks use one bit per layer: 256 for the move pad, 512 for turn and jump, and 768 for
		// both.
		touchManager.layerMask = 1 << LeftPadLayer;
		touchManager.otherLayerMask = 1 << RightPadLayer;
		touchManager.finalLayerMask = touchManager.layerMask | touchManager.otherLayerMask;
		touchManager.clickSound = new AudioClip("click");
		touchManager.cursorObject = cursor;
		touchManager.cursor = new GameObject[10];
		touchManager.checkLeft = touch;
		touchManager.checkRight = touch;

		GuiManager gui = Make("GUI", Vector3.zero).AddComponent<GuiManager>();
		// All five texts start at viewport (0.5, 0.5), the screen centre. GuiManager receives each
		// one by its place in this array.
		GUIText[] texts = new[] { "Title Text", "Move Text", "Mouse Text", "Action Text", "Game Over Text" }.Select(n => Make(n, new Vector3(0.5f, 0.5f, 0f)).AddComponent<GUIText>()).ToArray();
		gui.TitleText = texts[0];
		gui.MoveText = texts[1];
		gui.MouseText = texts[2];
		gui.ActionText = texts[3];
		gui.GameOverText = texts[4];
		gui.gameOverSound = new AudioClip("game over");
		gui.isTouching = touch;
		gui.buttonsToTurnOff = pad;

		GameObject kube = Engine.Prefab("Killer Kube");
		kube.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		kube.AddComponent<MeshRenderer>();
		Sound(kube, "splat");
		KillerKubeScript kubeScript = kube.AddComponent<KillerKubeScript>();
		kubeScript.CubeFall = 10f;
		kubeScript.DieSound = new AudioClip("kube hit");
		KubeGeneratorScript generator = Make("Kube Generator", Vector3.zero).AddComponent<KubeGeneratorScript>();
		generator.KubeObj = kube;
		generator.Kubes = new GameObject[50];
		generator.startingKubes = 5;
		generator.CubeGenTime = 300;
		generator.playerComponent = player;
		// These read the arrays that the script's own initialisers filled, so they must run after
		// AddComponent. Each array must hold at least ten values.
		generator.Level1X = Fifty(generator.Level1X);
		generator.Level1Z = Fifty(generator.Level1Z);
		generator.Level1SpeedX = Fifty(generator.Level1SpeedX);
		generator.Level1SpeedZ = Fifty(generator.Level1SpeedZ);

		GameObject ammo = Make("AmmoPowerUp", Vector3.zero);
		ammo.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		AmmoPowerUp powerUp = ammo.AddComponent<AmmoPowerUp>();
		powerUp.TimeToMove = 250;
		powerUp.grabSound = new AudioClip("ammo");
		Sound(Make("DieSound", Vector3.zero), "die");
	}
}
