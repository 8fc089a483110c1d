/*
 * Plays each bomb module the way a player would, through simulated touches and engine time. Play
 * starts a level from the menu by its place in Levels and stores the running bomb in s_bomb and
 * the list of solved modules in s_solved. Module, Part and the tap and drag helpers all read those
 * static fields, so every test must call Play before anything else. LeanTouch Down, Move, Up and
 * Tap press screen points that come from Player.OnScreen or Around. EngineHost then advances
 * frames or seconds so the game can react before each assertion. Most tests first show that a
 * partial or wrong action leaves the module unsolved, then finish it and check that it is in
 * s_solved.
 */
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Bomb
{
	/// <summary>Each module of the start's levels, played as a player does.</summary>
	public class ModuleTests
	{
		/// <summary>
		/// The bomb of the last Play call; Module and Part search only inside it, so a test that
		/// skips Play would read the previous test's bomb.
		/// </summary>
		private static BombInfo s_bomb;
		private static List<ModuleClass> s_solved;

		/// <summary>The player plays the named level from the menu; its bomb is started.</summary>
		private static BombInfo Play(string level)
		{
			// Levels is searched with an array index that starts at 0, and the +1 turns it into a
			// level number that starts at 1: a level at index 2 is played as level 3. A name
			// missing from Levels gives -1 and so level 0.
			s_solved = Player.PlayLevel(System.Array.IndexOf(Levels, level) + 1);
			return s_bomb = BombGameManager.instance.CurrentBomb;
		}

		/// <summary>
		/// GetComponentInChildren returns the first match in hierarchy order and skips inactive
		/// objects, so a module hidden at that moment comes back as null.
		/// </summary>
		private static T Module<T>() where T : ModuleClass => s_bomb.GetComponentInChildren<T>();

		/// <summary>
		/// The true argument includes inactive objects, so parts that are shown later, such as the
		/// hold bar, the clue or the panel, can still be looked up. If no object has the name,
		/// First throws. If several share it, the first in hierarchy order wins.
		/// </summary>
		private static GameObject Part(string name) => s_bomb.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;


		/// <summary>The player taps where the part is seen, then lets a few frames pass.</summary>
		private static void TapOn(GameObject part)
		{
			// The 0.3 seconds give button animations and sounds time to play out, so the
			// assertions after a tap see the settled state.
			LeanTouch.Tap(Player.OnScreen(part));
			EngineHost.RunFor(0.3f);
		}

		private static void TapOn(string part) => TapOn(Part(part));

		/// <summary>
		/// Reads the AudioManager's private soundSource field by its name and returns the name of
		/// the last one-shot clip played, or null when none has played.
		/// </summary>
		private static string LastSound() => Player.Field<AudioSource>(Player.Resolve<AudioManager>(), "soundSource").PlayedOneShots.LastOrDefault()?.name;

		/// <summary>
		/// Takes the first FeedbackView in the scene and the first TextMeshPro label under it.
		/// </summary>
		private static string FeedbackText() => Object.FindObjectOfType<FeedbackView>().GetComponentInChildren<TextMeshProUGUI>().text;

		[Fact]
		public void HoldButtonFillsItsBarWhileHeldAndCompletesWhenHeldLongEnough()
		{
			// After one second of holding, the bar is expected to be about half full (0.4 to 0.6),
			// which puts a full fill at roughly two seconds. That is why the second hold lasts 2.1
			// seconds.
			Play(ModuleLevels.HoldButton);
			var button = Module<ButtonModuleScript>();
			var bar = Part("Fill").GetComponent<Image>();
			Vector3 rest = button.transform.position;

			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part("HoldButton")));
			EngineHost.RunFor(1f);
			Assert.True(Part("HoldBar").activeSelf);
			Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
			// Releasing early must reset the fill to 0 and hide the bar after one frame, not let
			// it drain slowly.
			LeanTouch.Up(finger, false);
			EngineHost.Frame();
			Assert.Equal(0f, bar.fillAmount);
			Assert.False(Part("HoldBar").activeSelf);
			// The button the press lifted is let down again as the finger leaves it.
			Assert.Equal(rest.y, button.transform.position.y, 4);

			finger = LeanTouch.Down(0, Player.OnScreen(Part("HoldButton")));
			// Holding just past the full-fill time, then waiting 1.5 seconds after release, gives
			// the completion time to register.
			EngineHost.RunFor(2.1f);
			LeanTouch.Up(finger, false);
			EngineHost.RunFor(1.5f);
			Assert.True(button.IsCompleted);
			Assert.Contains(button, s_solved);
		}

		[Fact]
		public void KeypadTakesTheCodeTheScannerShowsAndStrikesAWrongOneWithItsClue()
		{
			Play(ModuleLevels.Keypad);
			var keypad = Module<KeypadScript>();
			var scanner = Part("Screen").GetComponent<TextMeshPro>();
			// RunUntil advances the engine until the condition holds or 2 seconds pass, and
			// returns false on timeout. The message tells a timeout apart from a wrong code.
			Assert.True(EngineHost.RunUntil(() => scanner.text == ModuleLevels.KeypadPassword, 2f), "the scanner did not show the card's code");
			var failed = new List<ModuleClass>();
			// Every failure report is collected, so the assertion after the wrong code can require
			// exactly one strike from this keypad.
			keypad.OnFailed += failed.Add;
			Vector3 confirmRest = Part("Confirm").transform.localPosition, clearRest = Part("Clear").transform.localPosition;

			foreach (char digit in "42")
				TapOn("Button" + digit);
			// The display shows four places and fills the untyped ones with dashes: "4" and "2"
			// give "42--".
			Assert.Equal("42--", Part("Display").GetComponent<TextMesh>().text);
			Assert.Equal("KeypadButton", LastSound());
			TapOn("Clear");
			Assert.Equal("", keypad.input);
			// The Clear and Confirm rest positions, saved before any tap, prove the buttons come
			// back up after they are pressed.
			Assert.Equal(clearRest.z, Part("Clear").transform.localPosition.z, 4);

			// The test relies on 1111 not being the code the scanner shows. Otherwise the strike
			// and clue assertions below would fail.
			foreach (char digit in "1111")
				TapOn("Button" + digit);
			TapOn("Confirm");
			Assert.Equal(new ModuleClass[] { keypad }, failed);
			Assert.Equal(confirmRest.z, Part("Confirm").transform.localPosition.z, 4);
			Assert.Equal("WRONG!", FeedbackText());
			Assert.True(Part("Clue").activeSelf);
			Assert.Equal(ModuleLevels.KeypadClue, Part("Clue").GetComponent<TextMesh>().text);
			Assert.False(keypad.IsCompleted);

			// The player types the code the scanner shows.
			foreach (char digit in scanner.text)
				TapOn("Button" + digit);
			TapOn("Confirm");
			Assert.True(keypad.IsCompleted);
			Assert.Contains(keypad, s_solved);
			// The keypad was the bomb's last module to solve: the bomb is defused.
			Assert.Equal(0, Object.FindObjectOfType<GameScreen>().ModulesLeft);
		}

		[Fact]
		public void ClockAddsAnHourPerTapAndCompletesWhenConfirmedAtTheWantedHour()
		{
			Play(ModuleLevels.Clock);
			// Each hour tap turns the pointer 30 degrees clockwise, which lowers its z angle. It
			// reads 270 after one tap and 210 after three, so it starts at 300.
			var clock = Module<ClockScript>();

			TapOn("HourButton");
			Assert.Equal(1, clock.hourPosition);
			Assert.Equal(270f, Part("HourPointer").transform.eulerAngles.z, 2);
			// Confirming at hour 1 must not complete the clock; only the third tap reaches the
			// wanted hour.
			TapOn("ConfirmButton");
			Assert.False(clock.IsCompleted);

			TapOn("HourButton");
			TapOn("HourButton");
			Assert.Equal(210f, Part("HourPointer").transform.eulerAngles.z, 2);
			TapOn("ConfirmButton");
			Assert.True(clock.IsCompleted);
			Assert.Contains(clock, s_solved);
			Assert.True(Part("Used").activeSelf);
		}

		/// <summary>Where the player sees the point at the angle (clockwise from up) and radius around the centre of the part's face.</summary>
		private static Vector2 Around(GameObject part, float radius, float degrees) =>
			Camera.main.WorldToScreenPoint(part.transform.position + Vector3.back * part.GetComponent<Collider>().bounds.extents.z
				+ new Vector3(Mathf.Sin(degrees * Mathf.Deg2Rad), Mathf.Cos(degrees * Mathf.Deg2Rad), 0f) * radius);

		/// <summary>The player puts a finger on the part off its centre and circles it there in steps of the given degrees.</summary>
		private static LeanFinger Circle(GameObject part, float radius, float fromDegrees, float stepDegrees, int steps)
		{
			// Every point lies on the same circle of the given radius around the face's centre, so
			// the drag traces an arc around the part.
			Vector2 At(float degrees) => Around(part, radius, degrees);
			LeanFinger finger = LeanTouch.Down(0, At(fromDegrees));
			// One frame between the press and the first move lets the touch register where it
			// landed before it travels.
			EngineHost.Frame();
			// Steps start at 1, so the finger ends at fromDegrees + steps × stepDegrees. For
			// example, 6 steps of 30 degrees from 0 ends at 180.
			for (int i = 1; i <= steps; i++)
			{
				LeanTouch.Move(finger, At(fromDegrees + i * stepDegrees));
				EngineHost.Frame();
			}
			// The finger is returned still down, so callers can keep moving it or lift it when
			// they choose.
			return finger;
		}

		[Fact]
		public void ValveTurnsWithTheFingerAndOpensAfterAFullTurnWithinItsWindow()
		{
			Play(ModuleLevels.Switches);
			var valve = Module<Valve.Valve>();
			Quaternion start = valve.transform.localRotation;

			// The first gesture sweeps 180 degrees (0 to 180). It turns the valve but must not
			// open it.
			LeanTouch.Up(Circle(valve.gameObject, 0.6f, 0f, 30f, 6), false);
			Assert.NotEqual(start, valve.transform.localRotation);
			Assert.False(valve.IsCompleted);

			// The second gesture starts where the first one ended and sweeps 7 × 30 = 210 degrees,
			// to 390. Only after this one is the valve expected to be open.
			LeanTouch.Up(Circle(valve.gameObject, 0.6f, 180f, 30f, 7), false);
			Assert.True(valve.IsCompleted);
			Assert.Contains(valve, s_solved);
		}

		[Fact]
		public void MovingKeyFollowsItsDragAlongTheSlotAndOpensAtTheEnd()
		{
			Play(ModuleLevels.MovingKey);
			var module = Module<MovingKeyScript>();
			Transform key = Part("KeyRoot").transform;
			// Maps a world x on the slot's line, at y 0.3 and z -1, to the screen point the finger
			// moves to.
			Vector2 At(float x) => Camera.main.WorldToScreenPoint(new Vector3(x, 0.3f, -1f));

			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part("KeyView")));
			EngineHost.Frame();
			// m_focused is the module's private field, read by its name. It shows that the press
			// on KeyView was taken as grabbing the key.
			Assert.True(Player.Field<bool>(module, "m_focused"));
			LeanTouch.Move(finger, At(0f));
			EngineHost.Frame();
			LeanTouch.Up(finger, false);
			EngineHost.Frame();
			// A drag to world x 0 leaves the key at its start (local x and y of 0), and the module
			// stays unsolved.
			Assert.Equal(0f, key.localPosition.x, 3);
			Assert.Equal(0f, key.localPosition.y, 3);
			Assert.False(module.IsCompleted);

			finger = LeanTouch.Down(0, Player.OnScreen(Part("KeyView")));
			EngineHost.Frame();
			LeanTouch.Move(finger, At(4f));
			EngineHost.Frame();
			LeanTouch.Up(finger, false);
			EngineHost.Frame();
			// The finger went to world x 4, yet the key is expected at local (2, 0, -1), the end
			// of its slot, and the module at that point is solved.
			Assert.Equal(new Vector3(2f, 0f, -1f), key.localPosition);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
		}

		[Fact]
		public void RotarySwitchKnobIsTurnedByDragAndCompletesNearItsMark()
		{
			Play(ModuleLevels.Switches);
			var rotary = Module<RotarySwitchMech.RotarySwitch>();
			Transform knob = Part("Knob").transform;

			// Two 20-degree steps sweep 40 degrees. The knob's X-axis angle is then expected 30 to
			// 50 degrees away from 180, which is not yet its mark.
			LeanFinger finger = Circle(knob.gameObject, 0.6f, 0f, 20f, 2);
			Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(RotarySwitchMech.AxisExtensions.GetAngle(knob, RotarySwitchMech.Axis.X), 180f)), 30f, 50f);
			Assert.False(rotary.IsCompleted);

			// Moving on from the third to the sixth step brings the sweep to 120 degrees while the
			// finger is still down.
			for (int i = 3; i <= 6; i++)
			{
				LeanTouch.Move(finger, Around(knob.gameObject, 0.6f, i * 20f));
				EngineHost.Frame();
			}
			LeanTouch.Up(finger, false);
			Assert.True(rotary.IsCompleted);
			Assert.Contains(rotary, s_solved);
			// After release the knob is expected to sit exactly at 360, which is the same as 0,
			// rather than at the finger's last angle.
			Assert.Equal(0f, Mathf.DeltaAngle(RotarySwitchMech.AxisExtensions.GetAngle(knob, RotarySwitchMech.Axis.X), 360f), 3);
		}

		[Fact]
		public void TimerCompletesWhenItsTimeEnds()
		{
			Play(ModuleLevels.Timer);
			var timer = Module<TimerModule>();

			// Not done after 1.5 seconds but done after 2.5 seconds in total, so the timer's
			// length lies between the two.
			EngineHost.RunFor(1.5f);
			Assert.False(timer.IsCompleted);
			EngineHost.RunFor(1f);
			Assert.True(timer.IsCompleted);
			Assert.Contains(timer, s_solved);
		}

		[Fact]
		public void BatteriesAreTakenOutOneByOneWhileTheFuseSpeedsUp()
		{
			Play(ModuleLevels.Removables);
			var module = Module<BatteryRemoveScript>();
			var fuse = Part("Fuse").GetComponent<Animator>();
			// The fuse animation speed starts at 0 and rises by one for each battery taken out: 2
			// after two batteries, 4 after all four.
			Assert.Equal(0f, fuse.GetFloat("animSpeed"));

			TapOn("Battery0");
			TapOn("Battery2");
			Assert.False(Part("Battery0").activeSelf || Part("Battery2").activeSelf);
			Assert.Equal(2f, fuse.GetFloat("animSpeed"));
			Assert.Equal("ButtonClick", LastSound());
			Assert.False(module.IsCompleted);

			TapOn("Battery1");
			TapOn("Battery3");
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
			Assert.Equal(4f, fuse.GetFloat("animSpeed"));
		}

		[Fact]
		public void BlockingPanelScrewsComeOutAfterTheirTapsAndThePanelOpens()
		{
			Play(ModuleLevels.Removables);
			var module = Module<BlockingPanelScript>();

			// A screw comes out on its third tap: after two taps it is still there.
			TapOn("PanelScrew0");
			TapOn("PanelScrew0");
			Assert.True(Part("PanelScrew0").activeSelf);
			TapOn("PanelScrew0");
			Assert.False(Part("PanelScrew0").activeSelf);
			// With one screw still in, the module is not solved and the panel has not appeared.
			Assert.False(module.IsCompleted || Part("Panel").activeSelf);

			for (int i = 0; i < 3; i++)
				TapOn("PanelScrew1");
			Assert.True(module.IsCompleted);
			Assert.True(Part("Panel").activeSelf);
			Assert.Contains(module, s_solved);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void TheCrateOpensOnceTheLevelsModulesAreDoneInEitherOrder(bool panelFirst)
		{
			Play(ModuleLevels.Removables);
			var crate = Part("Crate").GetComponent<Animator>();
			// Solves the battery module by tapping out all four batteries.
			void Batteries()
			{
				for (int i = 0; i < 4; i++)
					TapOn("Battery" + i);
			}
			// Taps the two screws in turns three times, so each gets the three taps it needs.
			void Screws()
			{
				for (int i = 0; i < 3; i++)
				{
					TapOn("PanelScrew0");
					TapOn("PanelScrew1");
				}
			}
			(panelFirst ? (System.Action)Screws : Batteries)();
			// Only one of the two modules is solved at this point, so the crate must not have had
			// its Open trigger set.
			Assert.DoesNotContain("Open", crate.Triggers);

			(panelFirst ? (System.Action)Batteries : Screws)();
			Assert.Contains("Open", crate.Triggers);
		}

		[Fact]
		public void PressureMeterFillsWhileHeldDrainsWhenReleasedAndCompletesWhenFull()
		{
			Play(ModuleLevels.PressureMeter);
			var meter = Module<PressureMeterModule>();

			// A one-second hold shows the pressed state. The second of waiting after release lets
			// the meter drain and the pressed state clear.
			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part("PressButton")));
			EngineHost.RunFor(1f);
			Assert.True(Part("Pressed").activeSelf);
			LeanTouch.Up(finger, false);
			EngineHost.RunFor(1f);
			Assert.False(Part("Pressed").activeSelf);
			Assert.False(meter.IsCompleted);

			finger = LeanTouch.Down(0, Player.OnScreen(Part("PressButton")));
			// From the drained meter, a 2.5-second hold is not enough, but 3.1 seconds are, so a
			// full fill takes between the two.
			EngineHost.RunFor(2.5f);
			Assert.False(meter.IsCompleted);
			EngineHost.RunFor(0.6f);
			Assert.True(meter.IsCompleted);
			Assert.True(Part("Complete").activeSelf);
			Assert.Contains(meter, s_solved);
			// The finger is lifted only after the assertions, so completion is shown to happen
			// while the button is still held.
			LeanTouch.Up(finger, false);
		}

		[Fact]
		public void ScreenProtectorFallsBackWhenPeeledLittleAndComesOffWhenPeeledPastHalf()
		{
			Play(ModuleLevels.ScreenProtector);
			var protector = Module<RemoveScreenProtector.ScreenProtector>();
			Vector2 start = Player.OnScreen(Part("ScreenProtector"));

			LeanFinger finger = LeanTouch.Down(0, start);
			// No frame runs between the move and the assertion, so a 40-pixel peel sets the
			// animation time to 0.2 at once.
			LeanTouch.Move(finger, start + new Vector2(40f, 0f));
			Assert.Equal(0.2f, protector.RemoveAnimationTime, 3);
			LeanTouch.Up(finger, false);
			// A one-second wait after the short peel lets the protector fall back to 0.
			EngineHost.RunFor(1f);
			Assert.Equal(0f, protector.RemoveAnimationTime);
			Assert.False(protector.IsCompleted);

			finger = LeanTouch.Down(0, start);
			// A 120-pixel peel goes past the halfway point. After release the animation runs on to
			// 1 and the protector ends at world y 7.
			LeanTouch.Move(finger, start + new Vector2(120f, 0f));
			LeanTouch.Up(finger, false);
			EngineHost.RunFor(1f);
			Assert.Equal(1f, protector.RemoveAnimationTime);
			Assert.True(protector.IsCompleted);
			Assert.Contains(protector, s_solved);
			Assert.Equal(7f, protector.transform.position.y, 2);
		}

		[Fact]
		public void CapScrewsAreTwistedOutByTapsNearThemAndTheModuleCompletesWhenNoneIsLeft()
		{
			Play(ModuleLevels.CapScrews);
			var module = Module<ScrewsTwisting.CapScrews>();
			GameObject screw = Part("CapScrew0");
			float startY = screw.transform.localPosition.y;

			// Each of the first two taps raises the screw by 0.2, for 0.4 in all, while its body
			// stays kinematic.
			for (int i = 0; i < 2; i++)
				TapOn(screw);
			Assert.Equal(startY + 0.4f, screw.transform.localPosition.y, 3);
			Assert.True(screw.GetComponent<Rigidbody>().isKinematic);
			// The third tap frees the screw's body to physics.
			TapOn(screw);
			Assert.False(screw.GetComponent<Rigidbody>().isKinematic);
			Assert.False(module.IsCompleted);

			TapOn(screw);
			// The fourth tap brings the screw to 0.6 above its start, yet the module waits for the
			// second screw's three taps.
			Assert.Equal(startY + 0.6f, screw.transform.localPosition.y, 3);
			for (int i = 0; i < 3; i++)
				TapOn("CapScrew1");
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
		}

		[Fact]
		public void CylinderLockShowsItsNumbersAndTurnsOnTapsUntilItsCodeOpensIt()
		{
			Play(ModuleLevels.CylinderLock);
			var cylinderLock = Module<CylinderLocks.CylinderLock>();
			TMP_Text Shown(string number) => Part(number + "Text").GetComponent<TMP_Text>();
			// Both numbers are compared together as a tuple, so one failure shows both texts.
			Assert.Equal(("0", "1"), (Shown("CurrentNumber").text, Shown("NextNumber").text));

			Vector3 nextPosition = Part("NextNumber").transform.position;
			TapOn("CylinderLock");
			Assert.Equal(("1", "2"), (Shown("CurrentNumber").text, Shown("NextNumber").text));
			// After a tap, the current number stands where the next number stood before it, so the
			// cylinder turns by exactly one place.
			Assert.Equal(nextPosition, Part("CurrentNumber").transform.position);
			TapOn("CylinderLock");
			// The number 2 is not the code, so two taps leave the lock closed; the third tap
			// reaches 3 and opens it.
			Assert.False(cylinderLock.IsCompleted);

			TapOn("CylinderLock");
			Assert.Equal("3", Shown("CurrentNumber").text);
			Assert.True(cylinderLock.IsCompleted);
			Assert.Contains(cylinderLock, s_solved);
		}

		[Fact]
		public void BioshokTilesTurnOnTapsUntilTheCurrentReachesTheEnd()
		{
			Play(ModuleLevels.Bioshok);
			var module = Module<Modules.Bioshok.Bioshok>();
			Modules.Bioshok.Tile Tile(int i) => Part("Tile" + i).GetComponent<Modules.Bioshok.Tile>();
			// Tile2 starts unconnected and is tapped once before Tile1 without connecting, showing
			// that a single tap is not enough for it.
			Assert.False(Tile(2).IsConnected.Value);

			TapOn("Tile2");
			TapOn("Tile1");
			// Connecting Tile1 swaps its material to Glow, but the current does not yet reach
			// Tile2.
			Assert.True(Tile(1).IsConnected.Value);
			Assert.Equal("Glow", Part("Tile1").GetComponent<MeshRenderer>().material.name);
			Assert.False(Tile(2).IsConnected.Value);
			Assert.False(module.IsCompleted);

			TapOn("Tile2");
			TapOn("Tile2");
			Assert.False(module.IsCompleted);
			// Tile2's fourth tap in all connects it, plays its particles and completes the module.
			TapOn("Tile2");
			Assert.True(Tile(2).IsConnected.Value);
			Assert.True(Tile(2).GetComponent<ParticleSystem>().isPlaying);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
		}

		[Fact]
		public void HourglassCompletesWhenEnoughDistinctBallsRollIntoItsFinishTrigger()
		{
			Play(ModuleLevels.HourGlass);
			var module = Module<HourGlassScript>();
			Assert.True(Part("CutMesh").activeSelf);
			Assert.False(Part("NormalMesh").activeSelf);

			// The player turns the glass: physics rolls the balls into the finish trigger (one out and back in), which tells of each entry.
			Vector3 finish = Part("FinishTrigger").transform.position;
			// Moves a ball straight to a position and runs one frame so the physics trigger sees
			// it enter.
			void Roll(int ball, Vector3 to)
			{
				Part("Ball" + ball).transform.position = to;
				EngineHost.Frame();
			}
			for (int i = 0; i < 3; i++)
				Roll(i, finish);
			// Ball 0 leaves the trigger and enters it again, so three different balls are inside
			// even though four entries happened.
			Roll(0, finish + Vector3.up * 3f);
			Roll(0, finish);
			EngineHost.RunFor(2.5f);
			// Three different balls are not enough to complete the module, even after 2.5 seconds.
			Assert.False(module.IsCompleted);
			// Ball 0, which entered the trigger, is expected to have friction 1, while ball 4,
			// which never rolled, keeps 0.6.
			Assert.Equal(1f, Part("Ball0").GetComponent<Collider>().material.dynamicFriction);
			Assert.Equal(0.6f, Part("Ball4").GetComponent<Collider>().material.dynamicFriction);

			// A fourth different ball finishes it: ball 4 then stops colliding, and after 2.5
			// seconds the cut mesh gives way to the normal mesh at the module's position.
			Roll(3, finish);
			Assert.False(Part("Ball4").GetComponent<Rigidbody>().detectCollisions);
			EngineHost.RunFor(2.5f);
			Assert.True(Part("NormalMesh").activeSelf);
			Assert.False(Part("CutMesh").activeSelf);
			Assert.Equal(module.transform.position, Part("NormalMesh").transform.position);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ChipDraggedIntoItsSocketGoesInAndCompletesElseGoesBack()
		{
			Play(ModuleLevels.InsertChip);
			var chip = Module<InsertChip.Chip>();
			Vector3 start = Part("Chip").transform.position;

			// A chip dropped away from the socket goes back exactly to its start.
			Player.Drag(Part("Chip"), start + Vector3.up * 2f);
			Assert.Equal(start, Part("Chip").transform.position);
			Assert.False(chip.IsCompleted);

			// A drop that is off by (0.3, 0.2) from the socket still snaps to the socket's exact
			// position and locks the chip.
			Player.Drag(Part("Chip"), Part("Socket").transform.position + new Vector3(0.3f, 0.2f, 0f));
			Assert.Equal(Part("Socket").transform.position, Part("Chip").transform.position);
			Assert.IsType<InsertChip.ChipLockState>(chip.State);
			Assert.True(chip.IsCompleted);
			Assert.Contains(chip, s_solved);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ConnectAPlugCompletesWhenEveryCablesChipIsInItsSocket()
		{
			Play(ModuleLevels.ConnectAPlug);
			var module = Module<ConnectAPlug>();
			// The second cable starts two units above the first one.
			Assert.Equal(Part("Cable0").transform.position + Vector3.up * 2f, Part("Cable1").transform.position);

			Player.Drag(Part("Cable0"), Part("PlugSocket0").transform.position);
			Assert.Equal(Part("PlugSocket0").transform.position, Part("Cable0").transform.position);
			// With only one cable plugged in, the module stays unsolved.
			Assert.False(module.IsCompleted);

			Player.Drag(Part("Cable1"), Part("PlugSocket1").transform.position);
			Assert.Equal(Part("PlugSocket1").transform.position, Part("Cable1").transform.position);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void SlotMachineSpinsOnAPullStopsOnTheConfigsValuesAndSavesTheWinWithItsPassword()
		{
			Play(ModuleLevels.SlotMachine);
			var machine = Module<SlotMachine>();

			// Pulling the handle does not complete the machine right away; RunUntil gives the
			// reels up to 5 seconds to stop.
			TapOn("Handle");
			Assert.False(machine.IsCompleted);
			Assert.True(EngineHost.RunUntil(() => machine.IsCompleted, 5f), "the rolls did not stop on their values");
			int[] shown = s_bomb.GetComponentsInChildren<SlotMachineItem>().Select(item => item.Id).ToArray();
			// The reels are expected to stop on 9, 0, 0, and the password is those ids joined in
			// order: "900".
			Assert.Equal(new[] { 9, 0, 0 }, shown);
			Assert.True(machine.IsPasswordReady);
			Assert.Equal("900", machine.Password);
			// The win is stored in PlayerPrefs under CompletedKey, and the handle is hidden so the
			// machine cannot be pulled again.
			Assert.Equal(1, PlayerPrefs.GetInt(SlotMachineProgress.CompletedKey));
			Assert.Equal("Enabled", Part("Body").GetComponent<MeshRenderer>().material.name);
			Assert.False(Part("Handle").activeSelf);
			Assert.Contains(machine, s_solved);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void CrossScrewIsDraggedOutAndTheJamsCarsLeaveAsTheirTypeSays()
		{
			Play(ModuleLevels.ParkingJam);
			var screw = Module<ScrewCross>();
			var (driver, block, red) = (Part("CarFourDirect"), Part("CarBlock"), Part("CarRed"));
			Vector3 driverStart = driver.transform.position, redStart = red.transform.position;
			Assert.True(Part("ScrewFx").activeSelf);
			// The scene controller starts with a Horde of 1 before the screw is touched.
			Assert.Equal(1, ParkingJamSceneController.Instance.Horde);

			// The player grabs the screw and drags it out, away from where it sat.
			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(screw.gameObject));
			// The finger moves to screen point (5, 5), far from where the screw sat, and one frame
			// lets the screw follow it.
			LeanTouch.Move(finger, new Vector2(5f, 5f));
			EngineHost.Frame();
			// Out of its place, the screw is seen at the finger's height.
			Assert.InRange(Player.OnScreen(screw.gameObject).y, 4f, 6f);
			Assert.True(Part("Hint").activeSelf);
			Assert.False(screw.IsCompleted);
			// Two more frames pass before release; completion is checked only after the finger is
			// lifted.
			EngineHost.RunFrames(2);
			LeanTouch.Up(finger, false);
			Assert.True(screw.IsCompleted);
			Assert.Contains(screw, s_solved);
			Assert.Contains(screw, ParkingJamSceneController.Instance.ScrewDrivers);
			Assert.False(Part("Hint").activeSelf);

			// Taking the screw out hides the blocking car and sets the driver's pj_run trigger.
			Assert.False(block.activeSelf);
			Assert.Contains("pj_run", driver.GetComponent<Animator>().Triggers);
			EngineHost.RunFor(1.5f);
			// After 1.5 seconds both cars are moving: the driver forward along z and the red car
			// upward.
			Assert.True(driver.transform.position.z > driverStart.z && red.transform.position.y > redStart.y);
			EngineHost.RunFor(3f);
			// By 4.5 seconds the driver has gone exactly 10 forward and the red car 30 up, and
			// both are then hidden.
			Assert.Equal(driverStart + Vector3.forward * 10f, driver.transform.position);
			Assert.Equal(redStart + Vector3.up * 30f, red.transform.position);
			Assert.False(driver.activeSelf || red.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void IkeaShakesItsPartsApartAndIsAssembledBackByDraggingEachIntoPlace()
		{
			Play(ModuleLevels.Ikea);
			var module = Module<Ikea>();
			// At 0.3 seconds the module is still shaking. By 1.5 seconds it is level again and its
			// parts have gone to their away positions, while PartTop is already in its place.
			EngineHost.RunFor(0.3f);
			Assert.False(module.transform.localRotation == Quaternion.identity);
			EngineHost.RunFor(1.2f);
			Assert.True(module.transform.localRotation == Quaternion.identity);
			Assert.Equal(Part("PartAAway").transform.position, Part("PartA").transform.position);
			Assert.Equal(Part("PartTopPlace").transform.position, Part("PartTop").transform.position);
			Assert.True(Part("Disassembled").activeSelf && !Part("Assembled").activeSelf);

			// The player drags a part into its place, whose trigger physics tells of the contact.
			void DragIntoPlace(string part)
			{
				// A single move straight to the part's place, then one frame, must carry the part
				// within 0.1 of that place.
				LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part(part)));
				LeanTouch.Move(finger, Player.OnScreen(Part(part + "Place")));
				EngineHost.Frame();
				Assert.True((Part(part).transform.position - Part(part + "Place").transform.position).magnitude < 0.1f);
				LeanTouch.Up(finger, false);
				// Half a second after release the part sits exactly on its place, which the
				// trigger contact causes.
				EngineHost.RunFor(0.5f);
				Assert.Equal(Part(part + "Place").transform.position, Part(part).transform.position);
			}
			DragIntoPlace("PartA");
			Assert.False(module.IsCompleted);
			DragIntoPlace("PartB");
			// The extra half second lets the module register that the last part is in place before
			// completion is checked.
			EngineHost.RunFor(0.5f);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, s_solved);
			Assert.True(Part("Assembled").activeSelf && !Part("Disassembled").activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>The player draws with one finger through the named cells, in order, and lets go.</summary>
		private static void DrawThrough(params string[] cells)
		{
			// Waiting 0.1 seconds after the press and after every move lets each cell register in
			// order before the next one.
			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part(cells[0])));
			EngineHost.RunFor(0.1f);
			foreach (string cell in cells.Skip(1))
			{
				LeanTouch.Move(finger, Player.OnScreen(Part(cell)));
				EngineHost.RunFor(0.1f);
			}
			LeanTouch.Up(finger, false);
			// The 0.3 seconds after lifting let the game accept or take back the finished path.
			EngineHost.RunFor(0.3f);
		}

		[Fact]
		public void DotsAreZoomedInByTheirButtonAndCompleteWhenEachPairOfGeneratorsIsJoined()
		{
			Play(ModuleLevels.Dots);
			var dots = Module<Modules.Dots.Dots>();
			// The module starts by asking for a zoom, and the zoom button both zooms it in and
			// clears that request.
			Assert.True(dots.NeedZoomIn);
			TapOn("ZoomButton");
			Assert.Equal(GameModeModule.ZoomState.ZoomedIn, dots.CurZoomState);
			Assert.False(dots.NeedZoomIn);

			// Joining the dots of column 2 from Dot02 to Dot22 joins one pair only, so the module
			// is not done until column 0 is joined too.
			DrawThrough("Dot02", "Dot12", "Dot22");
			Assert.False(dots.IsCompleted);
			DrawThrough("Dot00", "Dot10", "Dot20");
			Assert.True(dots.IsCompleted);
			Assert.Contains(dots, s_solved);
		}

		[Fact]
		public void DotsPathDoesNotCrossAnotherPathAndOneLiftedShortIsTakenBack()
		{
			Play(ModuleLevels.Dots);
			var dots = Module<Modules.Dots.Dots>();
			// The first path goes from Dot00 through the middle column to Dot20, taking cells
			// Dot01, Dot11 and Dot21.
			DrawThrough("Dot00", "Dot01", "Dot11", "Dot21", "Dot20");

			// This path tries to cross the first one at Dot01 and must not complete the module.
			DrawThrough("Dot02", "Dot01", "Dot11", "Dot21", "Dot22");
			Assert.False(dots.IsCompleted);
			// Refused at the blue path and lifted there, the red path leaves no open cell behind.
			DrawThrough("Dot02", "Dot12", "Dot11");
			// The path lifted at Dot11, a cell of the other path, is taken back, so Dot02 is left
			// closed rather than open.
			Assert.False(Part("Dot02").GetComponent<Module.Dots.Tile>().Collider.IsOpen);

			// Going around the first path, down column 2, joins the second pair and completes the
			// module.
			DrawThrough("Dot02", "Dot12", "Dot22");
			Assert.True(dots.IsCompleted);
		}
	}
}
