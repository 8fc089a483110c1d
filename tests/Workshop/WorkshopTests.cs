/*
 * Tests the workshop end to end through the static WorkshopPlayer helpers: StartWorkshop starts
 * it, Data exposes its WorkshopData, Player resolves services and makes data folders, and
 * EngineHost advances frames and records exceptions. A test that calls Player.NewDataFolder and
 * passes that folder to StartWorkshop twice checks that state written in the first run is read
 * back in the second. Scene objects are found with FindObjectOfType, and their spawned children
 * are checked by name through Children.
 */
using System;
using System.Linq;
using CALRIRO.Commands;
using CALRIRO.Model;
using Commands;
using Model.Item.Currency;
using Model.Item.Workshop;
using Model.User;
using Storage;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;
using static Game.Tests.Workshop.WorkshopPlayer;

namespace Game.Tests.Workshop
{
	public class WorkshopTests
	{
		[Fact]
		public void AFreshStartCreatesAndSavesTheWorkshopThenLoadsItsScene()
		{
			StartWorkshop();

			Assert.True(Object.FindObjectOfType<LoadingWorkshop>().IsLoaded);
			Assert.Equal(0, Data.Level.Value);
			Assert.Equal(0, Data.CashMachine.Level);
			// StartProduceTime must have been set during this start, so it has to fall within the
			// last minute.
			Assert.InRange(Data.StartProduceTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
			// Loading as object lets IsType check which type was actually stored under the
			// "Workshop" key.
			var saved = Player.Resolve<IStorage>().Load<object>("Workshop");
			Assert.Equal(Data.StartProduceTime, Assert.IsType<WorkshopData>(saved).StartProduceTime);
			// The start must not have recorded any engine exception.
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheSavedWorkshopIsReadBackAtTheNextStart()
		{
			// Both starts share this folder, so the second start reads what the save wrote.
			string folder = Player.NewDataFolder();
			StartWorkshop(folder);
			Data.Level.Value = 2;
			Data.LevelCoefficient.Value = 1;
			Data.CashMachine.Level = 1;
			Data.ReceiveLevelSkin(3);
			Data.EntityLevels["toolbox"] = 4;
			DateTime produce = Data.StartProduceTime = DateTime.Now.AddMinutes(-5);
			ICommand save = Player.Resolve<SaveWorkshopCommand.Factory>().Create();
			bool saved = false;
			// The assertion right after Execute expects Completed to have fired with true while
			// Execute ran.
			save.Completed += (command, result) => saved = result;
			save.Execute();
			Assert.True(saved);

			StartWorkshop(folder);

			Assert.Equal(2, Data.Level.Value);
			Assert.Equal(1, Data.LevelCoefficient.Value);
			Assert.Equal(1, Data.CashMachine.Level);
			Assert.True(Data.IsLevelSkinReceived(3));
			Assert.Equal(4, Data.GetToolboxLevel());
			Assert.Equal(produce, Data.StartProduceTime);
		}

		[Fact]
		public void ALevelSkinIsReceivedOnceAndUnknownEntitiesAreAtLevelZero()
		{
			var data = new WorkshopData();

			data.ReceiveLevelSkin(2);
			// The second call with the same skin must not add a duplicate entry.
			data.ReceiveLevelSkin(2);

			Assert.Equal(new[] { 2 }, data.ReceivedLevelSkins);
			// A missing "toolbox" entry reads as level 0, and setting the key changes the result.
			Assert.Equal(0, data.GetToolboxLevel());
			data.EntityLevels["toolbox"] = 3;
			Assert.Equal(3, data.GetToolboxLevel());
		}

		[Fact]
		public void StatusTellsWhetherEachUpgradeIsAtItsMaxAffordableOrOfferedThroughAVideo()
		{
			StartWorkshop();
			var status = Object.FindObjectOfType<WorkshopStatusManager>();
			Assert.False(status.IsCanUpgradeWorkshop);
			Assert.False(status.IsRewardVideoWorkshop);
			Assert.False(status.IsMaxWorkshop);

			// With 160 coins at level 0, the cash machine is both affordable and offered through a
			// video, while the coefficient gets neither.
			Player.Resolve<User>().AddItem(new CoinsCurrency { Value = 160 });
			Assert.True(status.IsCanUpgradeWorkshop);
			Assert.True(status.IsCanUpgradeCashMachine);
			Assert.True(status.IsRewardedVideoCashMachine);
			Assert.False(status.IsCanUpgradeCoefficient);
			Assert.False(status.IsRewardedVideoCoefficient);

			// At these levels the test expects 160 coins to no longer cover the workshop upgrade,
			// so a video is offered for it instead.
			Data.Level.Value = 1;
			Data.LevelCoefficient.Value = 1;
			Data.CashMachine.Level = 1;
			Assert.False(status.IsCanUpgradeWorkshop);
			Assert.True(status.IsRewardVideoWorkshop);
			Assert.True(status.IsRewardedVideoCoefficient);
			Assert.False(status.IsRewardedVideoCashMachine);

			// Levels 3, 2 and 2 are the maximums, so nothing can be bought or offered through a
			// video.
			Data.Level.Value = 3;
			Data.LevelCoefficient.Value = 2;
			Data.CashMachine.Level = 2;
			Assert.True(status.IsMaxWorkshop && status.IsMaxCoefficient && status.IsMaxCashMachine);
			Assert.False(status.IsCanUpgradeWorkshop || status.IsCanUpgradeCoefficient || status.IsCanUpgradeCashMachine);
			Assert.False(status.IsRewardVideoWorkshop || status.IsRewardedVideoCoefficient || status.IsRewardedVideoCashMachine);
		}

		[Fact]
		public void TheEnvironmentsShowTheirLevelsPrefab()
		{
			StartWorkshop();
			var machine = Object.FindObjectOfType<CashMachineCalculation>().GetComponent<UpdatingEnvironment>();
			Assert.Equal(new[] { "CashMachine0" }, Children(machine.transform, "CashMachine"));

			Assert.True(machine.LevelUpItem(1));
			// The new prefab is expected only after a frame has run.
			EngineHost.Frame();
			Assert.Equal(new[] { "CashMachine1" }, Children(machine.transform, "CashMachine"));
			// A level-up to 7 is refused, and the level 1 child stays in place.
			Assert.False(machine.LevelUpItem(7));
			Assert.Equal(new[] { "CashMachine1" }, Children(machine.transform, "CashMachine"));

			var workshop = Object.FindObjectsOfType<UpdatingEnvironment>().First(e => e.EnvironmentType == UpdatingEnvironment.TypeEnvironment.WorkshopItem);
			// RefreshItem is expected to swap the child without running a frame.
			workshop.RefreshItem(2);
			Assert.Equal(new[] { "Workshop2" }, Children(workshop.transform, "Workshop"));
		}

		[Fact]
		public void TheCustomizationShowsOnceTheUserGetsItsGiftAndStaysAfterARestart()
		{
			string folder = Player.NewDataFolder();
			StartWorkshop(folder);
			var lamp = Object.FindObjectOfType<UpdatingCustomEnvironment>();
			Assert.Empty(Children(lamp.transform, "Lamp"));

			// The gift is given from the lamp's own m_configItem, with "workshop" as its second
			// argument.
			Player.Resolve<GetCustomizationGift>().Apply(Player.Field<CustomizationGiftConfig>(lamp, "m_configItem"), "workshop");
			EngineHost.Frame();

			Assert.Equal(new[] { "Lamp" }, Children(lamp.transform, "Lamp"));
			Assert.True(Player.Resolve<User>().HasItem("customization_lamp"));
			StartWorkshop(folder);
			Assert.Equal(new[] { "Lamp" }, Children(Object.FindObjectOfType<UpdatingCustomEnvironment>().transform, "Lamp"));
		}

		[Fact]
		public void TheCharacterGiftGivesTheUserItsCharacterAndSaves()
		{
			string folder = Player.NewDataFolder();
			StartWorkshop(folder);
			// Level 1 of the view's cash machine config holds the character gift.
			var config = (CharacterGiftConfig)Player.Field<CashMachineConfig>(Object.FindObjectOfType<WorkshopView>(), "m_cashmachineConfig").GetLevel(1).m_characterItem;

			Player.Resolve<GetCharacterGift>().Apply(config);

			StartWorkshop(folder);
			// The restart proves the character item was saved with its rarity.
			var robot = Assert.IsType<CharacterItem>(Player.Resolve<User>().GetItem("character_robot"));
			Assert.Equal(CharacterItem.ECharacterRare.rare, robot.characterRare);
		}

		/// <summary>The names of the children made from the prefabs named with the prefix.</summary>
		private static string[] Children(Transform parent, string prefix) =>
			Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.name.StartsWith(prefix)).Select(c => c.name).ToArray();
	}
}
