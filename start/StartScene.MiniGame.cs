/*
 * Registers and builds the wire-cut mini-game scene. RegisterMiniGame clears the parent container
 * and registers BuildBomb under the scene name. BuildBomb first runs the shared scene builders,
 * then creates the GameManager and every object it drives. Menu and Ranking start active, while
 * Game, Score, the pop-up, the game canvas, the points overlay and the game-over object start
 * inactive. Each child is made through MiniGameObject, and every reference the manager needs is
 * handed over in one Set chain at the end, together with the wire colors, three levels from
 * MiniGameLevels and the ranking rows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The wire-cut mini-game's scene, "Bomb": the GameManager with its menu, wire-order popup, game with four
	/// wire slots, score and ranking screens, its sounds and its level config.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>
		/// The key BuildBomb is registered under.
		/// </summary>
		public const string BombScene = "Bomb";

		/// <summary>
		/// Turned into GameManager.ColorData entries in this order, so index 0 is Red and index 3
		/// Blue, each name staying paired with its color.
		/// </summary>
		private static readonly (string name, Color32 color)[] WireColors =
		{
			("Red", new Color32(184, 12, 12, 255)),
			("Yellow", new Color32(239, 239, 77, 255)),
			("Green", new Color32(33, 167, 33, 255)),
			("Blue", new Color32(63, 109, 202, 255))
		};

		private static void RegisterMiniGame()
		{
			// A fresh start has no earlier scene's container to build on.
			SceneContext.ParentContainer = null;
			EngineHost.RegisterScene(BombScene, BuildBomb);
		}

		/// <summary>
		/// BuildBombLevel and BuildResults both receive the context from ModuleSceneContext, and
		/// all five builders run before any of the mini-game's own objects exist.
		/// </summary>
		private static void BuildBomb()
		{
			var context = ModuleSceneContext();
			BuildBombLevel(context);
			BuildScreens();
			BuildFlow();
			BuildResults(context);
			BuildLevel();

			// The manager has its own root object, which also gets the win AudioSource added in
			// the Set chain below.
			var manager = new GameObject("GameManager").AddComponent<GameManager>();

			GameObject menu = MiniGameObject(null, "Menu");
			GameObject game = MiniGameObject(null, "Game");
			game.SetActive(false);
			GameObject score = MiniGameObject(null, "Score");
			score.SetActive(false);
			GameObject ranking = MiniGameObject(null, "Ranking");

			GameObject popUp = MiniGameObject(null, "PopUpCanvas");
			popUp.SetActive(false);
			// Four pop-up wire images, PopUpWire0 to PopUpWire3, one per wire slot, all under the
			// inactive pop-up.
			GameObject[] popUpWires = Enumerable.Range(0, 4).Select(i => MiniGameObject(popUp, "PopUpWire" + i, typeof(Image))).ToArray();

			// Wires, clock and game-over all sit under this canvas, which starts inactive even
			// inside the inactive Game.
			GameObject gameCanvas = MiniGameObject(game, "GameCanvas");
			gameCanvas.SetActive(false);
			// The points count shows over the score screen, once the game's canvas is gone.
			GameObject gameScore = MiniGameObject(null, "GameScore");
			gameScore.SetActive(false);
			gameScore.AddComponent<PointsAnimationManager>();
			// The points' clip ends by moving the game on to the next level.
			var pointsAnimator = gameScore.AddComponent<Animator>();
			// The animator state key "sumir" maps to a 1 s clip whose single event, at its end,
			// calls PointsAnimationManager.NextLevel on the same object.
			pointsAnimator.StateClips["sumir"] = new AnimationClip { name = "Sumir", length = 1f, events = new[] { new AnimationEvent { time = 1f, functionName = nameof(PointsAnimationManager.NextLevel) } } };
			Text gamePoints = MiniGameObject(gameScore, "Points", typeof(Text)).GetComponent<Text>();
			// Shows "0" before any level is scored.
			gamePoints.text = "0";
			GameObject gameOver = MiniGameObject(gameCanvas, "GameOver", typeof(Animator));
			gameOver.SetActive(false);

			// Four parallel arrays indexed by slot: for slot i, the whole wire, its inactive cut
			// version, the tip under that cut wire, and the tip's back piece placed directly under
			// the canvas.
			var wires = new GameObject[4];
			var wiresCut = new GameObject[4];
			var wiresCutTips = new GameObject[4];
			var wiresCutTipsBack = new GameObject[4];
			for (int i = 0; i < wires.Length; i++)
			{
				// Each wire's button has the wire's own image as its target graphic, and calls OnWireClick
				// with its slot.
				wires[i] = MiniGameObject(gameCanvas, "Wire" + i, typeof(Image), typeof(Button));
				MiniGameObject(wires[i], "Whole");
				var button = wires[i].GetComponent<Button>();
				button.image = wires[i].GetComponent<Image>();
				// Copied into a per-iteration local so each listener keeps its own slot; capturing
				// i itself would give every button the value 4 once the loop ends.
				int slot = i;
				button.onClick.AddListener(() => manager.OnWireClick(slot));
				wiresCut[i] = MiniGameObject(gameCanvas, "WireCut" + i, typeof(Image));
				wiresCut[i].SetActive(false);
				wiresCutTips[i] = MiniGameObject(wiresCut[i], "Tip", typeof(Image));
				// The back piece stays active under the canvas, while the tip is hidden along with
				// its cut wire.
				wiresCutTipsBack[i] = MiniGameObject(gameCanvas, "TipBack" + i, typeof(Image));
			}

			// The ranking's menu button leads back to a menu whose play button takes input again.
			Button.ButtonClickedEvent toMenu = MiniGameObject(ranking, "MenuButton", typeof(Button)).GetComponent<Button>().onClick;
			// Persistent listeners are invoked in the order they are added: menu camera on, bomb
			// canvas on, then ranking camera off.
			UnityEditor.Events.UnityEventTools.AddPersistentListener(toMenu, manager.SetMenuCameraOn);
			UnityEditor.Events.UnityEventTools.AddPersistentListener(toMenu, manager.SetBombCanvasOn);
			UnityEditor.Events.UnityEventTools.AddPersistentListener(toMenu, manager.SetRankingCameraOff);

			// Six ranking rows, Name0/Score0 to Name5/Score5, each pairing a name Text with a
			// score Text by index.
			var ranks = Enumerable.Range(0, 6).Select(i => new GameManager.RankingFields
			{
				name = MiniGameObject(ranking, "Name" + i, typeof(Text)).GetComponent<Text>(),
				score = MiniGameObject(ranking, "Score" + i, typeof(Text)).GetComponent<Text>()
			}).ToArray();

			// Awards 10 points per level. wiresButtons is read back from the same wires array, so
			// wiresButtons[i] is slot i's button. The menu and the pop-up each get their own
			// PlayButton, and both the menu and the score screen get a ranking button. Five fake
			// players with scores from 250 to 900 fill the ranking next to the player's name.
			manager
				.Set("Menu", menu)
				.Set("Game", game)
				.Set("Score", score)
				.Set("Ranking", ranking)
				.Set("menuPlayButton", MiniGameObject(menu, "PlayButton", typeof(Button)).GetComponent<Button>())
				.Set("popUpCanvas", popUp)
				.Set("popUpWires", popUpWires)
				.Set("popUpPlayButton", MiniGameObject(popUp, "PlayButton", typeof(Button)).GetComponent<Button>())
				.Set("gameCanvas", gameCanvas)
				.Set("pointsPerLevel", 10)
				.Set("gameScore", gameScore)
				.Set("gamePoints", gamePoints)
				.Set("pointsAnimator", pointsAnimator)
				.Set("winAudioSource", manager.gameObject.AddComponent<AudioSource>())
				.Set("clockText", MiniGameObject(gameCanvas, "Clock", typeof(Text)).GetComponent<Text>())
				.Set("wires", wires)
				.Set("wiresButtons", wires.Select(w => w.GetComponent<Button>()).ToArray())
				.Set("wiresCut", wiresCut)
				.Set("wiresCutTips", wiresCutTips)
				.Set("wiresCutTipsBack", wiresCutTipsBack)
				.Set("colors", WireColors.Select(c => new GameManager.ColorData { colorName = c.name, colorData = c.color }).ToArray())
				.Set("animGameOver", gameOver)
				.Set("gameOverAnimation", new AnimationClip { name = "GameOver", length = 1.5f })
				.Set("scorePoints", MiniGameObject(score, "Points", typeof(Text)).GetComponent<Text>())
				.Set("playAgainButton", MiniGameObject(score, "PlayAgainButton", typeof(Button)).GetComponent<Button>())
				.Set("facebookShare", MiniGameObject(score, "FacebookShareButton", typeof(Button)).GetComponent<Button>())
				.Set("bombAudioPlayer", MiniGameObject(game, "BombAudio", typeof(AudioSource)).GetComponent<AudioSource>())
				.Set("wiresAudioPlayer", MiniGameObject(game, "WiresAudio", typeof(AudioSource)).GetComponent<AudioSource>())
				.Set("explosion", new AudioClip { name = "explosion" })
				.Set("cutWire", new AudioClip { name = "cut_wire" })
				.Set("bombTimer", new AudioClip { name = "bomb_timer" })
				.Set("levels", MiniGameLevels())
				.Set("openRankingButtons", new[]
				{
					MiniGameObject(menu, "RankingButton", typeof(Button)).GetComponent<Button>(),
					MiniGameObject(score, "RankingButton", typeof(Button)).GetComponent<Button>()
				})
				.Set("closeRankingButton", MiniGameObject(ranking, "CloseButton", typeof(Button)).GetComponent<Button>())
				.Set("playerName", "You")
				.Set("rankingFields", ranks)
				.Set("fakePlayers", new[]
				{
					new GameManager.Players { name = "Lena", score = 250 },
					new GameManager.Players { name = "Marco", score = 900 },
					new GameManager.Players { name = "Aiko", score = 600 },
					new GameManager.Players { name = "Tom", score = 400 },
					new GameManager.Players { name = "Sara", score = 750 }
				});
		}

		/// <summary>
		/// Three levels: time ranges shrink from 25–30 s to 15–20 s and the wire-order display from
		/// 3 s to 2 s, while the win points rise from 100 to 200 and the coins from 50 to 100; only
		/// the first level allows three wires.
		/// </summary>
		private static LevelConfig MiniGameLevels()
		{
			var config = ScriptableObject.CreateInstance<LevelConfig>();
			config.Levels = new[]
			{
				MiniGameLevel(3, 4, new Vector2(25f, 30f), 3f, 100, 50),
				MiniGameLevel(4, 4, new Vector2(20f, 25f), 2.5f, 150, 75),
				MiniGameLevel(4, 4, new Vector2(15f, 20f), 2f, 200, 100)
			};
			return config;
		}

		/// <summary>
		/// lostAtNSecondsRemaining is the whole part of the range's upper end, so (25, 30) gives
		/// 30. Every level forces the first wire to index 0 and uses its timer.
		/// </summary>
		private static LevelConfig.Level MiniGameLevel(int minWires, int maxWires, Vector2 time, float showOrder, int points, int coins) =>
			new LevelConfig.Level
			{
				minWireAmount = minWires,
				maxWireAmount = maxWires,
				forcedFirstWireIndex = 0,
				useTimerForLevel = true,
				levelTimeRange = time,
				timeToShowWireOrder = showOrder,
				pointsWin = points,
				winCoins = coins,
				lostAtNSecondsRemaining = (int)time.y
			};

		/// <summary>
		/// Creates the named object with all given component types at once; a null parent leaves it
		/// at the scene root.
		/// </summary>
		private static GameObject MiniGameObject(GameObject parent, string name, params System.Type[] components)
		{
			var child = new GameObject(name, components);
			if (parent != null)
				child.transform.SetParent(parent.transform);
			return child;
		}
	}
}
