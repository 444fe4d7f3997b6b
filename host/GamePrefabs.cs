// The level prefabs (GamePrefabs/*, CorePrefabs/*): the level objects, characters and balls that a level's
// file names, and the play camera, global scripts and HUD that every level brings. Shapes are unit boxes that the
// level file scales; a collider's size is in the object's own units.
using System;
using System.Linq;
using UnityEngine;

public static partial class Prefabs {
	static T Get<T>(GameObject g) where T : Component { return (T)g.GetComponent(typeof(T)); }

	/// <summary>A unit box with a renderer and a box collider (a trigger when asked), and the given components.</summary>
	static GameObject Box(string name, bool trigger, params Type[] components) {
		GameObject g = Make(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
		Get<MeshFilter>(g).mesh = Mesh.Cube();
		Get<MeshRenderer>(g).material = new Material(Shader.Find("Diffuse")) { name = name };
		Get<BoxCollider>(g).isTrigger = trigger;
		foreach (Type t in components) Fill(g.AddComponent(t));
		return g;
	}

	static GameObject Child(GameObject parent, GameObject child, float x, float y, float w, float h) {
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		child.transform.localScale = new Vector3(w, h, 1);
		return child;
	}

	static BLEEDParameters Params(GameObject g, params object[] nameValue) {
		BLEEDParameters p = (BLEEDParameters)g.AddComponent(typeof(BLEEDParameters));
		p.BLEEDParameterList = new BLEEDParam[nameValue.Length / 2];
		for (int i = 0; i < nameValue.Length; i += 2)
			p.BLEEDParameterList[i / 2] = new BLEEDParam { name = (string)nameValue[i], value = Convert.ToSingle(nameValue[i + 1]) };
		return p;
	}

	static PhysicMaterial Bouncy(float bounce, float friction) { return new PhysicMaterial { name = "Bounce" + bounce, bounciness = bounce, dynamicFriction = friction }; }

	/// <summary>Puts the object in the touch editor's tray, in every world; placed items stack just in front of the
	/// level's plane (z 0), the one being dragged at z -1.</summary>
	static GameObject Tray(GameObject g, InGameEditorScrollbarModeEnum mode, int numAllowed) {
		InGameEditorObjectParams p = (InGameEditorObjectParams)g.AddComponent(typeof(InGameEditorObjectParams));
		p.editorScrollbarMode = mode; p.numAllowed = numAllowed; p.availableInWorld = new[] { true, true, true, true, true, true, true };
		p.minZ = -1; p.maxZ = 0;
		return g;
	}

	static void Game(string name, Func<GameObject> build) { Register("GamePrefabs/" + name, build); }

	// A character: a sprite quad with its animations (their frame lists empty, as a prefab holds them until RemapSprite
	// builds them), the hand that holds the ball, a trigger for the twin catch.
	static GameObject Character(string name) {
		GameObject g = Box(name, true, typeof(SpriteSheetMapAnimation), typeof(DudeCharacterController));
		Get<BoxCollider>(g).size = new Vector3(1, 1, 1);
		SpriteSheetMapAnimation anim = Get<SpriteSheetMapAnimation>(g);
		anim.textureSheetList = new Texture[] { new Texture2D(1, 1) { name = "DudeSheet" } };
		anim.defaultAnimName = "Idle_Stand";
		anim.animationList = new[] {
			new SpriteAnimData { name = "Idle_Stand", frameOneSpriteName = "Idle_Stand_01", frameCount = 1, animListFrames = new FrameData[0] },
			new SpriteAnimData { name = "Idle_Throw", frameOneSpriteName = "Idle_Throw_01", frameCount = 1, animListFrames = new FrameData[0] },
			new SpriteAnimData { name = "Throw", frameOneSpriteName = "Throw_01", frameCount = 2, loopCount = 1, chainToAnim = "Idle_Stand", animListFrames = new FrameData[0] },
		};
		GameObject hand = new GameObject("BallHand");
		hand.transform.parent = g.transform;
		hand.transform.localPosition = new Vector3(-0.45f, 0.1f, 0);
		return g;
	}

	// A ball: the physics body, the launcher and its arrow, the scoring timers, the roll.
	static GameObject Ball(string name, float mass, float power, float bounce, float radius) {
		GameObject g = Make(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(Rigidbody), typeof(SphereCollider),
			typeof(Basketball), typeof(RubberBandLaunch), typeof(VisualTrajectoryArrow), typeof(MovementRotation), typeof(CameraTargetAttributes), typeof(ParticleTrail));
		Get<MeshFilter>(g).mesh = Mesh.Cube();
		Get<MeshRenderer>(g).material = new Material(Shader.Find("Diffuse")) { name = name };
		g.transform.localScale = new Vector3(radius * 2, radius * 2, radius * 2);
		Rigidbody rb = Get<Rigidbody>(g);
		rb.mass = mass; rb.useGravity = false;
		Get<SphereCollider>(g).material = Bouncy(bounce, 0.6f);
		Basketball ball = Get<Basketball>(g);
		ball.xThreshold = 0.1f; ball.yThreshold = 0.1f;
		Get<RubberBandLaunch>(g).maxImpulsePower = power;
		VisualTrajectoryArrow arrow = Get<VisualTrajectoryArrow>(g);
		Func<string, ArrowData> arrowData = n => new ArrowData {
			headMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = n + "Head" },
			shaftMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = n + "Shaft" } };
		arrow.shotArrow = arrowData("shotArrow"); arrow.prevArrow = arrowData("prevArrow"); arrow.maxArrow = arrowData("maxArrow");
		arrow.growOrigin = 0.5f;
		return g;
	}

	static void RegisterGame() {
		// Spawn points: a hidden marker that the character is created at; the touch editor's tray has one a character.
		string[] characters = { "Rowan", "Ellis", "Milo", "Jasper", "Felix", "Panda", "Quincy" };
		foreach (string spawn in new[] { "Spawn_Character", "Spawn_Character Flipped", "Spawn_Character2" }.Concat(characters.Select(c => "InGameEditor_SpawnCharacter_" + c)))
			Game(spawn, () => {
				GameObject g = Make(spawn, typeof(MeshFilter), typeof(MeshRenderer), typeof(SpawnPoint));
				Get<SpawnPoint>(g).IsFlipped = spawn.Contains("Flipped");
				Get<SpawnPoint>(g).IsSecondSpawn = spawn.Contains("2");
				return spawn.StartsWith("InGameEditor") ? Tray(g, InGameEditorScrollbarModeEnum.Characters, 1) : g;
			});
		// The camera's world rectangle (its renderer's bounds) and the level's zoom, sky and light.
		Game("Boundary_Camera", () => {
			GameObject g = Make("Boundary_Camera", typeof(MeshFilter), typeof(MeshRenderer));
			Get<MeshFilter>(g).mesh = Mesh.Cube();
			Params(g, "InitialZoom", 6, "MinZoom", 3, "MaxZoom", 10, "Sky_R", 120, "Sky_G", 180, "Sky_B", 255, "Light_R", 255, "Light_G", 255, "Light_B", 255, "Intensity", 0.5);
			return g;
		});
		// The level's floor and walls round a unit square that the level scales; the ball may fly above it.
		Game("Boundary_Level", () => {
			GameObject g = Make("Boundary_Level", typeof(LevelBoundaryAttributes));
			Child(g, Box("Floor", false), 0, -0.55f, 1.2f, 0.1f);
			Child(g, Box("WallLeft", false), -0.55f, 0, 0.1f, 1.2f);
			Child(g, Box("WallRight", false), 0.55f, 0, 0.1f, 1.2f);
			return g;
		});
		// The basket: a scoring trigger between two rims, over a bottom the ball settles on.
		Game("Basket", () => {
			GameObject g = Tray(Make("Basket", typeof(MeshFilter), typeof(MeshRenderer)), InGameEditorScrollbarModeEnum.Baskets, 1);
			Get<MeshFilter>(g).mesh = Mesh.Cube();
			Basket basket = Get<Basket>(Child(g, Box("Net", true, typeof(Basket)), 0, 0.1f, 1.2f, 0.3f));
			basket.addScore = 100;
			Child(g, Box("RimLeft", false, typeof(CollisionAudio)), -0.75f, 0, 0.2f, 1);
			Child(g, Box("RimRight", false), 0.75f, 0, 0.2f, 1);
			Child(g, Box("Bottom", false), 0, -0.55f, 1.7f, 0.1f);
			return g;
		});
		Game("Barrier", () => { GameObject g = Tray(Box("Barrier", false, typeof(Barrier)), InGameEditorScrollbarModeEnum.Other, 10); Get<Barrier>(g).addScore = 25; return g; });
		Game("Barrier_Multiply", () => { GameObject g = Box("Barrier_Multiply", false, typeof(Barrier)); Get<Barrier>(g).multiplyScore = 1; return g; });
		Game("BonusTrigger", () => { GameObject g = Tray(Box("BonusTrigger", true, typeof(BonusTrigger)), InGameEditorScrollbarModeEnum.Other, 5); Get<BonusTrigger>(g).addScore = 50; return g; });
		Game("Bouncer", () => {
			GameObject g = Box("Bouncer", false, typeof(CollisionBounce));
			Get<BoxCollider>(g).material = Bouncy(0.5f, 0);
			// Each ball's own push, scaled to its mass (the bowling ball 2, the beach ball 0.5).
			CollisionBounce bounce = Get<CollisionBounce>(g);
			bounce.multiplier = 0.8f;
			bounce.bowlingBallMultiplier = 1.6f; bounce.bowlingBallMaxForce = 20;
			bounce.beachBallMultiplier = 0.4f; bounce.beachBallMaxForce = 5;
			return g;
		});
		Game("Impulse", () => { GameObject g = Box("Impulse", false, typeof(ImpulseDirection)); Get<ImpulseDirection>(g).forceImpulse = 8; Get<ImpulseDirection>(g).forceDirectionChooser = ForceDirectionEnum.PositiveY; return g; });
		Game("GravityField", () => Box("GravityField", true, typeof(GravityField)));
		Game("MovingObject", () => {
			GameObject g = Box("MovingObject", false, typeof(MovingObject), typeof(Barrier));
			Params(g, "StartX", 0, "StartY", 0, "EndX", 0, "EndY", 0, "Duration", 2, "CycleDelay", 0.5, "StartDelay", 0);
			Get<MovingObject>(g).twoWay = true;
			return g;
		});
		Game("Water", () => Box("Water", false, typeof(CollisionWater)));
		Game("FloatingObject", () => { GameObject g = Box("FloatingObject", false, typeof(Rigidbody), typeof(FloatingObject)); Get<FloatingObject>(g).rotationAmplitude = 10; return g; });
		// The oscillator wobbles its sprite when the ball hits it.
		Game("Oscillator", () => {
			GameObject g = Box("Oscillator", false, typeof(CollisionOscillator));
			CollisionOscillator osc = Get<CollisionOscillator>(g);
			osc.animTarget = Child(g, Make("Oscillator_Sprite", typeof(MeshFilter), typeof(MeshRenderer)), 0, 0, 1, 1);
			osc.animPosition = new AnimData { x = new AnimSettings(), y = new AnimSettings { enabled = true, frequency = 4, amplitude = 0.1f } };
			osc.animRotationZ = new AnimSettings { enabled = true, frequency = 4, amplitude = 0.1f };
			osc.animScale = new AnimData { x = new AnimSettings(), y = new AnimSettings() };
			return g;
		});
		// The balloon: its body shows until the ball pops the trigger inside it, which multiplies the score.
		Game("Balloon", () => {
			GameObject g = Make("Balloon", typeof(MeshFilter), typeof(MeshRenderer));
			Get<MeshFilter>(g).mesh = Mesh.Cube();
			Get<BonusTrigger>(Child(g, Box("Balloon_Pop", true, typeof(BalloonPop), typeof(BonusTrigger)), 0, 0, 1, 1)).multiplyScore = 0.5f;
			return g;
		});
		// The UFO: a hit moves its middle part away, then the body flies off.
		Game("UFO", () => {
			GameObject g = Make("UFO", typeof(MeshFilter), typeof(MeshRenderer));
			Get<MeshFilter>(g).mesh = Mesh.Cube();
			GameObject hull = Child(g, Make("UFO_Hull"), 0, 0, 1, 1);
			Child(hull, Box("UFO_Collider", false, typeof(UFOMovement), typeof(Barrier)), 0, 0, 1, 1);
			return g;
		});
		Game("CollisionAudio", () => Box("CollisionAudio", false, typeof(CollisionAudio)));
		foreach (string name in characters)
			Game("Character_" + name, () => Character("Character_" + name));
		Game("Ball_Basketball", () => Ball("Ball_Basketball", 1, 1000, 0.5f, 0.25f));
		Game("Ball_BeachBall", () => {
			GameObject g = Ball("Ball_BeachBall", 0.5f, 500, 0.8f, 0.35f);
			((GravityChanger)g.AddComponent(typeof(GravityChanger))).gravityRemovingMultiplier = 0.3f;
			return g;
		});
		Game("Ball_BowlingBall", () => Ball("Ball_BowlingBall", 2, 2000, 0.1f, 0.25f));

		// What every round brings: the following camera, the touch input, the HUD, the level's limits and its light.
		Register("CorePrefabs/PlayCamera", () => {
			GameObject g = Make("PlayCamera", typeof(Camera), typeof(AudioListener), typeof(CameraScrolling));
			g.transform.position = new Vector3(0, 0, -15);
			return g;
		});
		Register("CorePrefabs/GlobalScripts", () => Make("GlobalScripts", typeof(GlobalTouchHandler)));
		Register("CorePrefabs/BriteTraGamePrefab", () => Make("BriteTraGamePrefab", typeof(AudioSource), typeof(Hud)));
		Register("CorePrefabs/LevelAttributes", () => Make("LevelAttributes", typeof(LevelAttributes)));
		Register("CorePrefabs/BackyardLighting", () => {
			GameObject g = Make("BackyardLighting");
			Make("Light", typeof(Light)).transform.parent = g.transform;
			return g;
		});
	}
}
