// The objects both scenes share: game state, main camera, the board with its prefabs, music, background.
using System;
using System.Linq;
using UnityEngine;

static class Common
{
	// Grid centre; the box for column c, row r is "SnappingBoxContainer/Column c and Row r" (row 1 at the bottom).
	public static readonly Vector3 BoardCentre = new Vector3(-7.74f, -1.63f, 140f);
	/// <summary>
	/// These are camera z positions. The camera starts at MenuPos (100), 40 units in front of the
	/// board at z 140, and CammeraMover is given both values.
	/// </summary>
	public const float MenuPos = 100f, GamePos = 110f;

	public static Transform[] BlockModels;	// PuzzleMapGame.PuzzleBlocks order, named as Block.cs parses them
	/// <summary>
	/// PuzzleNoBlock and the holders below stay null until Build runs. Both scene layouts call
	/// Common.Build before reading them.
	/// </summary>
	public static Transform PuzzleNoBlock;
	public static GameObject LabelVexHolder, TempBlockHolder;

	/// <summary>
	/// The order matters. Block models come first because every piece looks its model up by name.
	/// Effect and piece prefabs must exist before the board components that take them as fields.
	/// </summary>
	public static void Build()
	{
		// Block models and the blank space block
		BlockModels = Enum.GetNames(typeof(PuzzleMapGame.PuzzleBlocks)).Select(Model).ToArray();
		PuzzleNoBlock = Prefab(B.Go("PuzzleNoBlock")).transform;
		// First throws if no model has the name. So PuzzleBlocks must contain each name passed to
		// M below, or Build stops here.
		Transform M(string name) => BlockModels.First(m => m.name == name);

		// Game pieces
		var piece = Piece("GamePiecePuzzle", M("blueCircleBlock"), 2, true, true, false);
		var dead = Piece("DeadGamePiece", M("deadBlock"), 0, false, true, false);
		// The null tag leaves this piece untagged, because B.Go skips a null tag. Every other
		// piece keeps the default "Game Piece".
		var metal = Piece("MetalGamePiece", M("MetalBlock"), 0, false, false, false, null);
		var glass = Piece("GlassGamePiece", M("GlassBlock"), 1, false, false, false);
		// The three bomb prefabs share one model and differ only in name. Index 0 to 2 feed
		// bombGamePiecePrefab1P to 3P further down.
		var bombs = new[] { 1, 2, 3 }.Select(i => Piece("BombGamePiece" + i, M("BombBlock"), 0, false, false, true)).ToArray();

		// Effects
		var explosion = Effect("Explosion");
		// TwoXExplosion, BombBlockExplosion and DetonateExplosion get a fading light child; the
		// plain Explosion does not.
		var twoX = Effect("TwoXExplosion", true);
		var bombFx = Effect("BombBlockExplosion", true);
		B.Add<ForceApplication>(bombFx);
		var glassFx = B.Go("GlassBlockExplosion");
		// Each shard system destroys itself. The parent's CFX_AutodestructWhenNoChildren then
		// removes the empty holder.
		for (int i = 1; i <= 2; i++) B.Go("Shards" + i, glassFx, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		B.Add<CFX_AutodestructWhenNoChildren>(glassFx);
		// The prefab is made only after both shard children exist, so they belong to it.
		Prefab(glassFx);
		var detonate = Effect("DetonateExplosion", true);
		var hudPop = Prefab(B.Go("PowerUpScoreMultiplierHUDPop", null, typeof(MeshRenderer), typeof(PowerUpScoreMultiplierRotate)));
		var snappingBox = Prefab(B.Go("SnappingBox"));
		var anchorPoint = Prefab(B.Go("AnchorPoint"));
		var replaySelection = Prefab(B.Go("ReplaySelectionPiece", null, typeof(MeshRenderer)));
		var audioShot = Prefab(B.Go("AudioShot", null, typeof(AudioSource)));
		Resources.Register("AudioShot", audioShot);

		// Game State Object
		var state = B.Go("Game State Object");
		// _orientation is set through B.Set, which can write a non-public field. A renamed field
		// makes Build throw MissingMemberException.
		B.Add<GameState>(state, "_orientation", GameState.GameOrientation.Portrait);
		B.Add<ServerInteractions>(state);
		B.Add<WebInteractions>(state);
		B.Add<PurchaseItems>(state);

		// Main camera
		var cam = B.Go("GameCamPrefab", null, "MainCamera");
		cam.transform.position = new Vector3(BoardCentre.x, BoardCentre.y, MenuPos);
		// A farClipPlane of 500 reaches past the background, which is placed at z 200 further
		// down.
		B.Add<Camera>(cam, "orthographic", true, "orthographicSize", 18f, "farClipPlane", 500f);
		B.Add<AudioListener>(cam);
		B.Add<SoundController>(cam);
		B.Add<CammeraMover>(cam, "MenuPos", MenuPos, "GamePos", GamePos);
		// With playAutomatically off, the two clips added below play only when requested by name.
		var anim = B.Add<Animation>(cam, "playAutomatically", false);
		anim.AddClip(Resources.Load<AnimationClip>("Animations/CameraFishEye"), "CameraFishEye");
		anim.AddClip(Resources.Load<AnimationClip>("Animations/CameraDetonateGlow"), "CameraDetonateGlow");
		B.Go("BlockHumEffect", cam, typeof(AudioSource), typeof(HumSoundEffect));
		B.Go("ColliderFront", cam, typeof(BoxCollider)).transform.localPosition = new Vector3(0f, 0f, 5f);

		// Game Board Holder
		var holder = B.Go("Game Board Holder");
		var board = B.Go("Game Board", holder);
		var container = B.Go("GamePieceContainer", holder);
		var bounds = B.Go("BoundriesGameBoard", holder);
		foreach (var side in new[] { "Top", "Bottom", "Left", "Right" })
			B.Go("Boundary " + side, bounds).transform.localScale = side == "Top" || side == "Bottom" ? new Vector3(24f, 1f, 4f) : new Vector3(1f, 34f, 4f);
		var blackHole = B.Go("BlackHole", holder);
		// The black hole sits on the board centre at z 151, 11 units behind the board.
		blackHole.transform.position = new Vector3(BoardCentre.x, BoardCentre.y, 151f);
		var home = B.Go("PHome", blackHole);
		home.transform.localPosition = Vector3.zero;
		for (int i = 1; i <= 4; i++)
			B.Go("P" + i, home).transform.localPosition = new Vector3(i % 2 == 0 ? 1f : -1f, i <= 2 ? 1f : -1f, 2f);
		B.Go("FireBlockFlame", holder, typeof(ParticleSystem));
		// Each name is a field written by reflection. A mistyped name throws at build time instead
		// of leaving the field empty.
		B.Add<RunGameBoardObjects>(holder,
			"snappingBoxColliderP", snappingBox, "anchorPointPrefabP", anchorPoint, "deadGamePiecePrefabP", dead,
			"bombGamePiecePrefab1P", bombs[0], "bombGamePiecePrefab2P", bombs[1], "bombGamePiecePrefab3P", bombs[2],
			"explosionPrefabP", explosion, "twoXExplosionPrefabP", twoX, "bombBlockExplosionPrefabP", bombFx, "blackHolePrefabP", blackHole);

		B.Add<RunGameBoardFunctions>(board);
		B.Add<RunGameBoardUserFunctions>(board);
		B.Add<RunGameBoardPuzzle>(board, "gamePiecePrefabPuzzle", piece, "metalGamePiecePrefab", metal, "glassGamePiecePrefab", glass, "blankSpaceBlock", PuzzleNoBlock);
		B.Add<BombBlock>(board);
		B.Add<SurroundedBlocks>(board);
		B.Add<GlassBlock>(board, "glassBlockExplosion", glassFx.transform);
		B.Add<EndOfGameBehaviours>(board);
		B.Add<PowerUpClearOneColour>(board);
		B.Add<PowerUpXBlocks>(board);
		B.Add<PowerUpBombBlock>(board);
		B.Add<PowerUpBlackHole>(board, "blackHolePrefab", blackHole);
		B.Add<PowerUpNuke>(board, "detonateExplosionPrefab", detonate);
		B.Add<PreSpawnObjects>(board, "powerUpScoreMultiplierHUDPopPrefab", hudPop);

		B.Go("SnappingBoxContainer").transform.position = BoardCentre;
		// The ray start is 5 units toward the camera, at z 135.
		B.Go("RayStartPoint").transform.position = BoardCentre + new Vector3(0f, 0f, -5f);

		// Recording, replay and block prefabs for puzzles
		TempBlockHolder = B.Go("TempBlockHolder", B.Go("Record Puzzle"));
		// This is the same array instance that PuzzleCreator gives to PuzzleMapGame.
		B.Add<PuzzleBlockPrefabs>(TempBlockHolder, "BlockPrefabs", BlockModels);
		var replay = B.Go("Puzzle Replay");
		B.Add<RunGameBoardPuzzleReplay>(replay, "blankSpaceBlock", PuzzleNoBlock, "replaySelectionPiece", replaySelection.transform);
		B.Add<PuzzleRecorder>(replay);

		// Pop-up text
		LabelVexHolder = B.Go("Label Vex Holder");
		var panel = B.Go("Panel", B.Go("Label Offset", LabelVexHolder), typeof(UIPanel));
		var vex = B.Go("Label Vex", panel);
		// The rest scale matches the tween's end value, so the label shows at full size until the
		// disabled tween is played from 3 up to 30 over 0.25 s.
		vex.transform.localScale = new Vector3(30f, 30f, 1f);
		B.Add<UILabel>(vex);
		B.Add<TweenScale>(vex, "from", new Vector3(3f, 3f, 1f), "to", new Vector3(30f, 30f, 1f), "duration", 0.25f, "enabled", false);
		B.Add<LabelVex>(vex);
		B.Go("Background Panel", panel, typeof(MeshRenderer));

		// Block textures, music, last-block effect
		B.Add<BlockColourScheme>(B.Go("Block Colour Scheme"),
			"normalTexture1", Tex("BlocksNormal1"), "alternateTexture1", Tex("BlocksAlternate1"),
			"normalTexture5", Tex("BlocksNormal5"), "alternateTexture5", Tex("BlocksAlternate5"));
		var music = B.Go("Music");
		// Each source is a child of Music. A null clip name leaves the clip empty, as for
		// TempCurrentMusic.
		AudioSource Source(string name, string clip) => B.Add<AudioSource>(B.Go(name, music), "clip", clip == null ? null : Clip(clip));
		B.Add<ChangeMusic>(music,
			"mainMenuMusic", Source("MainMenuMusic", "MainMenuLoop"), "gameLevelMusic", Source("GameLevelMusic", "GameMusicBlue"),
			"tempCurrentMusic", Source("TempCurrentMusic", null),
			"gameMusicBlue", Clip("GameMusicBlue"), "gameMusicDark", Clip("GameMusicDark"), "gameMusicGreen", Clip("GameMusicGreen"),
			"gameMusicPurple", Clip("GameMusicPurple"), "gameMusicRed", Clip("GameMusicRed"), "gameMusicSmall", Clip("GameMusicSmall"));
		B.Add<LastBlockSelectedEffect>(B.Go("Last Block Selected Effect"),
			"effectPrefabs", new[] { Effect("SelectedBlockEffect1").transform, Effect("SelectedBlockEffect2").transform });

		// Background: one child per colour in BackgroundColors order (none has no child)
		var bg = B.Go("Background");
		bg.transform.position = new Vector3(BoardCentre.x, BoardCentre.y, 200f);
		// A depth of -1 draws this camera before the main camera, which has the default depth of
		// 0.
		B.Add<Camera>(B.Go("Background Camera", bg), "depth", -1f).transform.position = new Vector3(BoardCentre.x, BoardCentre.y, MenuPos);
		var colours = Enum.GetNames(typeof(BackgroundController.BackgroundColors)).Where(c => c != "none")
			.Select((c, i) => B.Go(c, bg, null, 0, i == 0)).ToArray();
		foreach (var c in colours) c.AddComponent<MeshRenderer>();
		B.Add<BackgroundController>(bg, "backgrounds", colours);
		B.Add<BackgroundRotation>(bg);
	}

	/// <summary>
	/// The same object is returned, so a build call and the prefab step can be chained.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		SceneRunner.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// The root takes the enum name, which matters because M and other lookups match models on that
	/// name. The mesh sits on a child.
	/// </summary>
	static Transform Model(string name)
	{
		var go = B.Go(name);
		B.Go("Mesh", go, typeof(MeshRenderer));
		return Prefab(go).transform;
	}

	// selectable: 0 none, 1 large collider (layer 12), 2 large and small (layer 13)
	static GameObject Piece(string name, Transform model, int selectable, bool anchor, bool force, bool bomb, string tag = "Game Piece")
	{
		var go = B.Go(name, null, tag);
		B.Add<Block>(go, "BlockPrefabs", new[] { model });
		// The piece is kinematic with gravity off, and rotation and z are frozen, so it moves only
		// in the board plane when code moves it.
		B.Add<Rigidbody>(go, "isKinematic", true, "useGravity", false, "constraints", RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
		B.Add<BoxCollider>(go, "isTrigger", true);
		if (force) B.Add<ForceApplication>(go);
		if (bomb) B.Add<BombTimer>(go);
		// A collider on a child takes that child's layer, so the large and small colliders can be
		// told apart by layers 12 and 13.
		if (selectable >= 1) B.Go("Collider Large", go, null, 12).AddComponent<BoxCollider>();
		if (selectable >= 2)
		{
			var small = B.Go("Collider Small", go, null, 13);
			// The small collider covers 60% of the piece in x and y.
			small.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
			small.AddComponent<BoxCollider>();
		}
		if (anchor)
		{
			var a = B.Go("Lightning Anchor", go);
			B.Go("Line1", a, typeof(LineRenderer), typeof(SimpleLightningBoltSin));
			B.Go("Line2", a, typeof(LineRenderer), typeof(SimpleLightningBolt));
			B.Go("Spot", a, typeof(MeshRenderer), typeof(SimpleLightningBoltSpot));
			B.Add<SimpleLightningBoltMaster>(a);
		}
		return Prefab(go);
	}

	static GameObject Effect(string name, bool light = false)
	{
		// Every effect is a particle system that destroys itself. Only when light is true does it
		// get a Light child that fades over 0.5 s.
		var go = B.Go(name, null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		if (light) B.Add<CFX_LightIntensityFade>(B.Go("Light", go, typeof(Light)), "duration", 0.5f);
		return Prefab(go);
	}

	/// <summary>
	/// Music clips are loaded from Audio/Music/ and textures from Textures/ by bare name.
	/// </summary>
	static AudioClip Clip(string name) => Resources.Load<AudioClip>("Audio/Music/" + name);
	static Texture Tex(string name) => Resources.Load<Texture>("Textures/" + name);
}
