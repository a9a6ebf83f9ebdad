// The scenes and prefabs that the Unity editor would hold, built as blank placeholders (no art):
// every object the game's code looks up, with the fields it reads set and its arrays as long as the
// code indexes them. Scene 0 is the logo, scene 1 the game.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Host
{
	public static class Scenes
	{
		public const int Characters = 4;
		static readonly string[] names = { "Bulgurai", "Dadak", "Goa", "Farm" };

		public static void Register()
		{
			Engine.RegisterScene(0, BuildLogo);
			Engine.RegisterScene(1, BuildGame);
		}

		#region Helpers

		static GameObject Make(string name, Transform parent, Vector3 localPos)
		{
			GameObject g = new GameObject(name);
			if (parent != null)
				g.transform.parent = parent;
			g.transform.localPosition = localPos;
			return g;
		}

		static GameObject Make(string name, Transform parent) { return Make(name, parent, Vector3.zero); }

		static GameObject Off(GameObject g) { g.SetActive(false); return g; }

		static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

		static T Add<T>(string name, Transform parent) where T : Component { return Make(name, parent).AddComponent<T>(); }

		static UILabel Label(string name, Transform parent, string text)
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = g.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		// A trigger kept inside one cell (0.8 of it), so it touches the player standing in that cell only.
		static GameObject Trigger(string name, Transform parent, Vector3 localPos, Vector3 size)
		{
			GameObject g = Make(name, parent, localPos);
			Box(g, Vector3.zero, size, true);
			return g;
		}

		static Material[] Mats(string name, int count)
		{
			Material[] mats = new Material[count];
			for (int i = 0; i < count; i++)
				mats[i] = new Material(name + "_" + i);
			return mats;
		}

		static GameObject[] Children(string name, Transform parent, int count, bool active)
		{
			GameObject[] list = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				list[i] = Make(name + i, parent);
				list[i].SetActive(active);
			}
			return list;
		}

		// Fields the editor fills although they are private ([SerializeField]).
		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		#endregion

		#region Scene 0: logo

		static void MainCamera(Transform parent, Vector3 localPos)
		{
			GameObject cam = Make("Main Camera", parent, localPos);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
		}

		static void BuildLogo()
		{
			MainCamera(null, new Vector3(0, 0, -10));
			WedgeLogo logo = Add<WedgeLogo>("Logo", null);
			logo.logo = new GameObject[] { Make("Logo0", logo.transform), Off(Make("Logo1", logo.transform)) };
		}

		#endregion

		#region Scene 1: game

		static void BuildGame()
		{
			Light light = Add<Light>("Directional Light", null);

			// The camera rig stands at the origin and moves on by the score; the spear trigger sits 3 rows
			// behind the furthest row reached (score - 4), the sounds are heard from that row.
			GameObject rig = Make("CameraManager", null);
			Add<CameraManager>(rig).enabled = false;
			MainCamera(rig.transform, new Vector3(3, 9, -10));
			Add<TimeDead>(Trigger("TimeDead", rig.transform, new Vector3(3, 0.25f, -7), new Vector3(9, 0.8f, 0.8f)));

			SoundManager sound = Add<SoundManager>("SoundManager", rig.transform);
			sound.transform.localPosition = new Vector3(3, 0, -4);
			sound.mainAudio = Add<AudioSource>(sound.gameObject);
			sound.musics = Clips("music", Characters + 1);
			sound.sfx = Clips("sfx", System.Enum.GetNames(typeof(SFX)).Length);
			sound.deadSound = Clips("dead", System.Enum.GetNames(typeof(SFXDEAD)).Length);
			sound.coinSound = Clips("coin", 1);
			sound.jumpSound = Clips("jump", Characters);
			sound.sfx2dObj = Make("SFX2D", sound.transform);
			for (int i = 0; i < 4; i++)
				Add<AudioSource>(sound.sfx2dObj);

			// The UI.
			Transform ui = Make("UI Root", null).transform;
			GameObject titleObject = Make("TitleMenu", ui);
			GameObject playMenu = Make("PlayMenu", ui);
			GameObject gameOver = Off(Make("GameOverMenu", ui));

			RecordManager record = Add<RecordManager>("RecordManager", null);
			record.scoreText = Label("ScoreLabel", playMenu.transform, "0");
			record.bestScoreLabel = Label("BestScoreLabel", titleObject.transform, "0");
			record.coinLabel = Label("CoinLabel", ui, "c0");
			record.coinLabelOnPlay = Label("CoinLabelOnPlay", playMenu.transform, "c0");
			record.bestScoreObj = Make("NewBest", playMenu.transform);

			GameServiceManager services = Add<GameServiceManager>("GameServiceManager", null);
			Set(services, "leaderBoardID_android", new string[] { "leaderboard_best" });
			Set(services, "achievementIDList_android", new string[] { "achievement_10", "achievement_50", "achievement_100", "achievement_200", "achievement_500" });

			Add<GoogleMobileAdsManager>("GoogleMobileAdsManager", null);

			List<BillingProduct> products = new List<BillingProduct>();
			for (int i = 0; i < Characters; i++)
				products.Add(new BillingProduct { ProductIdentifier = "character_" + i });
			NPSettings.Billing.Products = products;
			NPSettings.Billing.Android.PublicKey = "placeholder-public-key";
			Add<BillingManager>("BillingManager", null);

			Add<ShareManager>("ShareManager", null);

			TutorialManagert tutorials = Add<TutorialManagert>("TutorialManager", ui);
			tutorials.tuto1 = Off(Make("Tutorial1Panel", ui));
			tutorials.tuto2 = Off(Make("Tutorial2Panel", ui));

			PlayerDeadParticle particles = Add<PlayerDeadParticle>("PlayerDeadParticle", null);
			particles.particles = Children("Particle", particles.transform, 3, true);
			particles.destroyParticle = Children("DestroyParticle", particles.transform, 17, true);

			Player player = BuildPlayer();

			MapCreator creator = BuildMap();
			LineBlockManagerNew lines = Add<LineBlockManagerNew>("LineBlockManagerNew", null);
			lines.offset = 15;
			lines.textFiles = new TextAsset[0];
			lines.textFilesFiler = new TextAsset[0];

			// The title, play and game-over menus.
			GameManager game = Add<GameManager>("GameManager", null);
			game.player = player;
			game.playerDB = Add<PlayerDB>(game.gameObject);
			game.playerDB.players = player.playerMeshs;
			game.title = Add<MeshMove>("Title", null);
			game.title.transform.position = new Vector3(3, 15, 0);
			game.spawnObjects = new GameObject[0];
			game.spawnObjectCount = new int[0];
			game.titleObject = titleObject;
			game.titleBg = Add<TweenColor>(Add<UISprite>("TitleBg", titleObject.transform).gameObject);
			game.tapToPlayObject = Make("TapToPlay", titleObject.transform);
			game.lastPosObject = Make("BestScoreMarker", null, Vector3.down * 100).transform;
			game.quitPanel = Off(Make("QuitPanel", ui));
			game.reviewPanel = Off(Make("ReviewPanel", ui));
			game.reviewButton = Make("ReviewButton", titleObject.transform);
			game.newGameLinkImage = BuildNewGameLink(ui, titleObject.transform);

			game.scoreLabelMove = Add<LabelMove>(record.scoreText.gameObject);
			game.scoreLabelMove.startPos = Make("ScoreStart", ui, new Vector3(0, 8, 0)).transform;
			game.scoreLabelMove.targetPos = Make("ScoreTarget", ui, new Vector3(0, 5, 0)).transform;
			game.tapToPlayOnGame = Off(Make("TapToResume", playMenu.transform));
			game.pauseButton = Off(Make("PauseButton", playMenu.transform));
			game.resumeCountObj = Add<UISprite>("ResumeCount", playMenu.transform);
			game.resumeCountObj.gameObject.SetActive(false);

			game.gameOverMenu = gameOver;
			game.freeGiftMenu = Make("FreeGiftMenu", gameOver.transform);
			game.freeGiftLabel = Label("FreeGiftLabel", game.freeGiftMenu.transform, "");
			game.freeGiftWaitMenu = Make("FreeGiftWaitMenu", gameOver.transform);
			game.freeGiftWaitLabel = Label("FreeGiftWaitLabel", game.freeGiftWaitMenu.transform, "");
			game.winAprizeMenu = Make("WinAPrizeMenu", gameOver.transform);
			game.earnPrizeMenu = Make("EarnPrizeMenu", gameOver.transform);
			game.replayMenuAds = Make("ReplayMenuAds", gameOver.transform);
			game.replayMenuNoAds = Make("ReplayMenuNoAds", gameOver.transform);
			game.gameOverTween = new TweenColor[] { Add<TweenColor>("GameOverBg", gameOver.transform), Add<TweenColor>("GameOverTitle", gameOver.transform) };
			game.movieAdsBonus = 30;
			game.unityAdsKey = "placeholder-game-id";

			game.highObject = Make("HighQuality", null);
			game.lowObject = Make("LowQuality", null);
			game.directionalLight = light;

			// The shop, the free gift box and the prize box.
			ShopMenu shop = BuildShop(ui);
			game.shopObject = shop.gameObject;
			game.openBox = BuildOpenBox(ui);
			game.openCharacter = BuildBonusCharacter(ui, shop);

			// The dark side walls beside the lanes, which keep level with the player.
			Add<SideBlock>("SideBlockLeft", null).transform.position = new Vector3(-1, 0, -4);
			Add<SideBlock>("SideBlockRight", null).transform.position = new Vector3(7, 0, -4);
		}

		static AudioClip[] Clips(string name, int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++)
				clips[i] = AudioClip.Create(name + "_" + i, 44100, 1, 44100, false);
			return clips;
		}

		static Player BuildPlayer()
		{
			GameObject go = Make("Player", null, new Vector3(3, -0.25f, -4));
			go.tag = "Player";
			go.layer = LayerMask.NameToLayer("Player");
			Box(go, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1, 0.5f), false);
			Rigidbody body = Add<Rigidbody>(go);
			body.isKinematic = true;
			body.useGravity = false;

			Player player = Add<Player>(go);
			player.body = Make("Body", go.transform);
			player.playerMeshs = Children("Character", player.body.transform, Characters, false);

			// The spears that fall on a player left behind the camera; the second one calls DeadParticle.
			player.sd = Add<SpeareDown>(Off(Make("SpeareDown", go.transform, Vector3.up * 20)));
			player.sd.body = player.body;
			player.sd.spearSet = Add<SpearSet>("SpearSet", player.sd.transform);
			player.sd.spearSet.transform.localPosition = new Vector3(0, 11.25f, 0);
			player.sd.spearSet.spears = new Transform[3];
			for (int i = 0; i < 3; i++)
				player.sd.spearSet.spears[i] = Off(Make("Spear" + i, player.sd.spearSet.transform, new Vector3(i - 1, 0, 0))).transform;
			player.sd.spearSet.deadFuncObject = player.sd.gameObject;
			player.sd.spearSet.deadFunc = "DeadParticle";
			return player;
		}

		#endregion

		#region Map: tile prefabs, MapCreator and the start and tutorial fields

		static MapCreator BuildMap()
		{
			// Prefabs stay under an inactive root, so that only their copies run.
			Transform prefabs = Off(Make("Prefabs", null)).transform;

			StyleDB style = Add<StyleDB>("StyleDB_DUNGEON", prefabs);
			style.groundBlocks = new GameObject[(int)TILESTYLE.MAX];
			style.decorationBlocks = new GameObject[(int)DECOSTYLE.MAX];
			BuildTilePrefabs(style, prefabs);

			MapTileDB tileDB = Add<MapTileDB>("MapTileDB", null);
			HeightDB heightDB = Add<HeightDB>(tileDB.gameObject);
			heightDB.groundDB = new Vector3[(int)TILESTYLE.MAX];
			heightDB.decorationDB = new Vector3[(int)DECOSTYLE.MAX];
			heightDB.decorationDB[(int)DECOSTYLE.WALL_OUT_NORMAL] = Vector3.up;
			tileDB.outsideBlocks = new GameObject[] { style.groundBlocks[(int)TILESTYLE.OUTGROUND_LEFT] };
			tileDB.outsideWalls = style.outsideWalls;

			// The tile every level cell is made of; its layers are the style prefabs above.
			GameObject tile = Make("Tile", prefabs);
			TileInfo tileInfo = Add<TileInfo>(tile);
			tileInfo._mapTileDB = tileDB;
			tileInfo._heightDB = heightDB;
			tileInfo.baseLayer = Make("Layer", prefabs);

			GameObject coin = Make("Coin", prefabs);
			Add<MeshRenderer>(coin);

			MapCreator creator = Add<MapCreator>("MapCreator", null);
			creator._mapTileDB = tileDB;
			creator._baseTilePrefab = tile;
			creator._baseGameTilePrefab = tile;
			creator._coinPrefab = coin;
			creator.currentStyle = STYLE.DUNGEON;

			// The TOMB style uses the same pieces.
			StyleDB tomb = Add<StyleDB>("StyleDB_TOMB", prefabs);
			tomb.groundBlocks = style.groundBlocks;
			tomb.decorationBlocks = style.decorationBlocks;
			tomb.outsideWalls = style.outsideWalls;
			tomb.outsideDecosAuto = style.outsideDecosAuto;
			tileDB.styleDB = new StyleDB[] { style, tomb };

			// The start and tutorial fields are made from level data now and kept as prefabs.
			string path = Application.streamingAssetsPath + "/Fields/";
			style.startField = creator.LoadMapData(path, "start");
			style.startField.transform.parent = prefabs;
			style.tutorialField = creator.LoadMapData(path, "tutorial");
			style.tutorialField.transform.parent = prefabs;

			// Tutorial triggers across the lanes of rows 1, 3 and 5, low so that they meet a player who has
			// landed there rather than one still in the air; each one wakes the next.
			Tutorial next = null;
			for (int i = 2; i >= 0; i--)
			{
				GameObject t = Trigger("Tutorial" + i, style.tutorialField.transform, new Vector3(3, -0.3f, 1 + i * 2), new Vector3(7.6f, 0.3f, 0.8f));
				Tutorial tutorial = Add<Tutorial>(t);
				tutorial.index = i;
				tutorial.nextObj = next != null ? next.gameObject : null;
				t.SetActive(i == 0);
				next = tutorial;
			}

			tomb.startField = style.startField;
			tomb.tutorialField = style.tutorialField;
			return creator;
		}

		/// <summary>
		/// One prefab per style the levels use, at the tile's origin (y -1.25 in the world, the lane floor's
		/// top is at -0.25 where the player stands).
		/// </summary>
		static void BuildTilePrefabs(StyleDB style, Transform prefabs)
		{
			GameObject[] ground = style.groundBlocks;
			GameObject[] deco = style.decorationBlocks;

			GameObject floor = Make("FLOOR", prefabs);
			Add<MeshRenderer>(floor);
			Add<BrickMaterial>(floor).materials = Mats("brick", 2);
			ground[(int)TILESTYLE.FLOOR] = floor;

			GameObject pit = Make("EMPTY", prefabs);
			Add<PlayerDeadUsePosition>(Sink(pit, 0, 1)).deadStyle = DEADSTYLE.DESTROYLIKEWATER;
			ground[(int)TILESTYLE.EMPTY] = pit;

			Water water = Add<Water>("WATER", prefabs);
			water.ps = Add<ParticleSystem>("Splash", water.transform);
			Add<WaterDead>(Sink(water.gameObject, 0, 1));
			ground[(int)TILESTYLE.WATER] = water.gameObject;

			Magma magma = Add<Magma>("MAGMA", prefabs);
			magma.lightGlowTr = Make("Glow", magma.transform).transform;
			magma.basePos = new Vector3(0, 1.5f, 0);
			magma.ps = Add<ParticleSystem>("Bubbles", magma.transform);
			Add<PlayerDead>(Sink(magma.gameObject, 0, 1)).deadStyle = DEADSTYLE.MAGMA;
			ground[(int)TILESTYLE.MAGMA] = magma.gameObject;

			// Rafts loop across the lanes over water that spans them; the pack stands at lane 0.
			MoveFloorGroupPackNew stream = Add<MoveFloorGroupPackNew>("MOVEFLOOR_H_STREAM", prefabs);
			stream.moveFloors = new Transform[5];
			for (int i = 0; i < 5; i++)
				stream.moveFloors[i] = Raft("Raft" + i, stream.transform);
			Add<WaterDead>(Sink(stream.gameObject, 3, 7));
			ground[(int)TILESTYLE.MOVEFLOOR_H_STREAM] = stream.gameObject;

			// One raft going to and fro between the cells that the level names, over water in its own cell.
			MoveFloorPingPongPack pingPong = Add<MoveFloorPingPongPack>("MOVEFLOOR_H_PINGPONG", prefabs);
			pingPong.moveObject = Raft("Raft", pingPong.transform);
			pingPong.movePos = new Transform[0];
			Add<WaterDead>(Sink(pingPong.gameObject, 0, 1));
			ground[(int)TILESTYLE.MOVEFLOOR_H_PINGPONG] = pingPong.gameObject;

			Thorn thorn = Add<Thorn>("AWL", prefabs);
			thorn.moveTarget = Make("Spikes", thorn.transform).transform;
			thorn.targetPos = new Vector3[] { new Vector3(0, 0.9f, 0), new Vector3(0, 1.5f, 0), new Vector3(0, 0.6f, 0) };
			ground[(int)TILESTYLE.AWL] = thorn.gameObject;

			Trap trap = Add<Trap>("TRAP_RATTRAP", prefabs);
			trap.traps = new Transform[] { Make("JawLeft", trap.transform).transform, Make("JawRight", trap.transform).transform };
			ground[(int)TILESTYLE.TRAP_RATTRAP] = trap.gameObject;

			ground[(int)TILESTYLE.OUTGROUND_LEFT] = Make("OUTGROUND_LEFT", prefabs);
			ground[(int)TILESTYLE.OUTGROUND_RIGHT] = Make("OUTGROUND_RIGHT", prefabs);

			GameObject pillar = Make("PILLAR", prefabs);
			pillar.layer = LayerMask.NameToLayer("StaticObstacle");
			Box(pillar, new Vector3(0, 1.75f, 0), new Vector3(0.8f, 2, 0.8f), false);
			deco[(int)DECOSTYLE.PILLAR] = pillar;

			GameObject wall = Make("WALL_OUT_NORMAL", prefabs);
			wall.layer = LayerMask.NameToLayer("StaticObstacle");
			Add<MeshRenderer>(wall);
			Add<WallUpdater>(wall).materials = Mats("wall", 2);
			deco[(int)DECOSTYLE.WALL_OUT_NORMAL] = wall;
			style.outsideWalls = new GameObject[] { wall, Make("WALL_TRAIN", prefabs), Make("WALL_FIREBALL", prefabs) };
			style.outsideDecosAuto = new GameObject[] { Make("Tree", prefabs), Make("Rock", prefabs) };

			// The saw sweeps the row along the way the level gives it, in the decoration's local space.
			GameObject sawRoot = Make("SAW_1", prefabs);
			Saw saw = Add<Saw>(Trigger("Saw", sawRoot.transform, new Vector3(0, 1.5f, 0), new Vector3(0.8f, 0.8f, 0.8f)));
			saw.sawInfo = new SawInfo { way = new Vector3[] { saw.transform.localPosition }, time = new float[] { 1 }, speed = new float[] { 1 } };
			Add<RotateSaw>("Blade", saw.transform);
			deco[(int)DECOSTYLE.SAW_1] = sawRoot;

			// Rolls its stones along the cells that the level names (from the wall across the lanes).
			StoneBallNew stones = Add<StoneBallNew>("STONE", prefabs);
			stones.stone = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject s = Make("Stone" + i, stones.transform);
				Add<RotateStone>(s);
				Add<PlayerDeadStone>(s);
				stones.stone[i] = s.transform;
			}
			stones.wayList = new Transform[0];
			deco[(int)DECOSTYLE.STONE] = stones.gameObject;

			// Fireballs fly across the lanes from the wall; each has a mesh with a glow under it.
			FireBallManager fireManager = Add<FireBallManager>("FIREBALL", prefabs);
			FireBallSet fireSet = Add<FireBallSet>("FireBallSet", fireManager.transform);
			fireManager.fireBallSet = fireSet;
			fireSet.fireBalls = new Transform[3];
			fireSet.ps = new ParticleSystem[3];
			fireSet.psObject = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject ball = Off(Make("FireBall" + i, fireSet.transform, new Vector3(0, 1.5f, 0)));
				Make("Glow", Make("Mesh", ball.transform).transform);
				fireSet.fireBalls[i] = ball.transform;
				fireSet.ps[i] = Add<ParticleSystem>("Fire", ball.transform);
				fireSet.psObject[i] = fireSet.ps[i].gameObject;
			}
			deco[(int)DECOSTYLE.FIREBALL] = fireManager.gameObject;

			// A crossing: signals, then a train of up to four cars runs along the row from lane 0.
			TrainManager trains = Add<TrainManager>("TRAIN", prefabs);
			Mesh carMesh = new Mesh();
			trains.trainMesh = new Mesh[] { carMesh };
			trains.sigRenderer = new Renderer[] { Add<MeshRenderer>("Signal", trains.transform) };
			trains.myLight = Add<Light>("SignalLight", trains.transform);
			trains.greenMaterial = new Material("signal_green");
			trains.redMaterial = new Material("signal_red");
			trains.trainSet = Add<TrainSet>("TrainSet", trains.transform);
			trains.trainSet.transform.localPosition = Vector3.left;
			Box(trains.trainSet.gameObject, new Vector3(0, 1.5f, 0), new Vector3(1, 0.8f, 0.8f), true);
			trains.trainSet.trains = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				Train car = Add<Train>(Trigger("Car" + i, trains.trainSet.transform, new Vector3(-i, 0, 0), new Vector3(0.8f, 0.8f, 0.8f)));
				car.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
				car.myMesh = new MeshFilter[] { Add<MeshFilter>(car.gameObject) };
				car.trains = trains.trainMesh;
				trains.trainSet.trains[i] = car.transform;
			}
			deco[(int)DECOSTYLE.TRAIN] = trains.gameObject;
		}

		/// <summary>
		/// A sunken cell (or a row of cells from lane 0 when width is 7): a low floor on layer Line, so that a
		/// player who lands there drops to y -0.5, and a death trigger under the lane floor that reaches a
		/// player down there but not one standing or riding at -0.25. Returns the trigger's object.
		/// </summary>
		static GameObject Sink(GameObject g, float x, float width)
		{
			GameObject bottom = Make("Bottom", g.transform, new Vector3(x, 0.25f, 0));
			bottom.layer = 16;
			Box(bottom, Vector3.zero, new Vector3(width, 0.5f, 1), false);
			return Trigger("Dead", g.transform, new Vector3(x, 0.6f, 0), new Vector3(width - 0.2f, 0.5f, 0.8f));
		}

		/// <summary>
		/// A raft: its box on layer MoveFloor at the player's feet (what Player looks for ahead), and a top on
		/// layer Line at -0.25, so that a player landing on it stands at the lane floor's height. The box is
		/// shallower than a cell, so that Player's 1.5 look ahead finds a raft in the next row, not the one after.
		/// </summary>
		static Transform Raft(string name, Transform parent)
		{
			GameObject raft = Make(name, parent);
			raft.layer = LayerMask.NameToLayer("MoveFloor");
			Box(raft, new Vector3(0, 0.85f, 0), new Vector3(1, 0.5f, 0.8f), false);
			GameObject top = Make("Top", raft.transform, new Vector3(0, 0.75f, 0));
			top.layer = 16;
			Box(top, Vector3.zero, new Vector3(1, 0.5f, 1), false);
			return raft.transform;
		}

		#endregion

		#region Menus

		static UIDownloadTexture BuildNewGameLink(Transform ui, Transform parent)
		{
			GameObject panel = Off(Make("NewGameLink", parent));
			UIDownloadTexture link = Add<UIDownloadTexture>("NewGameLinkLoader", ui);
			link.mainObject = panel;
			link.targetTexture = Add<UITexture>("LinkImage", panel.transform);
			link.gameObjs = new GameObject[] { Off(link.targetTexture.gameObject), Off(Make("LinkCloseButton", panel.transform)) };
			link._URL = "";
			return link;
		}

		static ShopMenu BuildShop(Transform ui)
		{
			ShopMenu shop = Add<ShopMenu>(Off(Make("Shop", ui)));
			shop.names = (string[])names.Clone();
			shop.char_mats = Mats("character", Characters);
			shop.nameLabel = Label("NameLabel", shop.transform, "");
			shop.textLabel = Label("CountLabel", shop.transform, "");
			shop.buyButton = Make("BuyButton", shop.transform);
			shop.selectButton = Make("SelectButton", shop.transform);
			shop.uiCharacter = Add<UICharacterCamera>("UICharacterCamera", shop.transform);
			shop.uiCharacter.characters = Children("ShopModel", shop.uiCharacter.transform, Characters, true);

			UICenterOnChild grid = Add<UICenterOnChild>("Grid", shop.transform);
			for (int i = 0; i < Characters; i++)
				Set(Add<ShopCharacter>(Make(i + "." + names[i], grid.transform, new Vector3(i * 150, 0, 0))), "_center", shop.transform);
			Set(shop, "_centerOnChild", grid);
			return shop;
		}

		static GameObject BuildOpenBox(Transform ui)
		{
			OpenBox box = Add<OpenBox>(Off(Make("OpenBox", ui)));
			box.anim = Add<Animation>("Box", box.transform);
			box.uiLabel = Label("BonusLabel", box.transform, "");
			box.uiLabelTween = Add<TweenScale>(box.uiLabel.gameObject);
			box.gap = 0.1f;
			return box.gameObject;
		}

		static GameObject BuildBonusCharacter(Transform ui, ShopMenu shop)
		{
			BonusCharacter bonus = Add<BonusCharacter>(Off(Make("OpenCharacter", ui)));
			bonus.anim = Add<Animation>("Box", bonus.transform);
			bonus.charactersTween = new TweenScale[Characters];
			for (int i = 0; i < Characters; i++)
			{
				bonus.charactersTween[i] = Add<TweenScale>("Prize" + i, bonus.transform);
				bonus.charactersTween[i].gameObject.SetActive(false);
			}
			bonus.character = Off(Make("Character", bonus.transform));
			bonus.shopMenu = shop;
			bonus.newObject = Make("New", bonus.transform);
			bonus.newCharacterParticle = Make("NewParticle", bonus.transform);
			bonus.nameLabel = Label("NameLabel", bonus.transform, "");
			bonus.shareButton = Make("ShareButton", bonus.transform);
			bonus.characterSpawnRatio = new int[] { 0, 0, 60, 40 };
			bonus.tapToPlay = Make("TapToPlay", bonus.transform);
			bonus.buttonCoin = Make("ButtonCoin", bonus.transform);
			return bonus.gameObject;
		}

		#endregion
	}
}
