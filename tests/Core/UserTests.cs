/*
 * Tests the user's inventory and time bonus, both in memory and after a save and a restart with
 * the same data folder.
 */
using System;
using Commands.custom;
using Model.Item;
using Model.Item.Currency;
using Model.User;
using Xunit;

namespace Game.Tests.Core
{
	public class UserTests
	{
		/// <summary>
		/// A bare item type used to test equipping and de-duplication by id.
		/// </summary>
		private class Skin : Item
		{
		}

		[Fact]
		public void InventoryAddsStacksEquipsAndSurvivesASaveAndLoad()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var user = Player.Resolve<User>();

			user.AddItem(new CoinsCurrency { Value = 10 });
			// Coins stack into one item: 10 + 5 - 3 = 12.
			user.AddItem(new CoinsCurrency { Value = 5 });
			user.AddItem(new Skin { Id = "red" });
			// A second "red" item is expected not to add a new entry, so only red and blue count.
			user.AddItem(new Skin { Id = "red" });
			user.AddItem(new Skin { Id = "blue" });
			user.DecreaseItem(new CoinsCurrency { Value = 3 });
			user.EquipItem("red");
			// Equipping an id that is not owned is expected to leave red equipped.
			user.EquipItem("missing");

			Assert.Equal(12, user.GetItem<CoinsCurrency>().Value);
			Assert.Equal("12", user.GetItem<CoinsCurrency>().ToString());
			Assert.Equal(2, user.GetItems<Skin>().Count);
			Assert.True(user.HasItem("blue"));
			Assert.Equal("red", user.GetEquippedItem(typeof(Skin)).Id);
			// Asking for the IItem type returns every equipped item, and red is the only one.
			Assert.Single(user.GetEquippedItems(typeof(IItem)));

			Player.Resolve<SaveUserCommand.Factory>().Create().Execute();
			Player.Start(folder);
			user = Player.Resolve<User>();

			// The reloaded coin value is read through ReactiveValue, the same 12.
			Assert.Equal(12, user.GetItem<CoinsCurrency>().ReactiveValue.Value);
			Assert.Equal("red", user.GetEquippedItem(typeof(Skin)).Id);
			user.UnequipItem(user.GetEquippedItem(typeof(Skin)));
			user.DecreaseItem(new Skin { Id = "blue" });
			Assert.Null(user.GetEquippedItem(typeof(Skin)));
			Assert.False(user.HasItem("blue"));
			Assert.Null(user.GetItem("blue"));
		}

		[Fact]
		public void TimeBonusAddsLevelTimeWhileItLastsAndSurvivesARestart()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var model = Player.Resolve<User>().UserModel;
			Assert.False(model.GetIsBonusTimeActive());
			Assert.Equal(100f, model.GetBonusTime(100f));

			// Adds 50 to a level time of 100, making 150, for 10 minutes. After the restart,
			// between 9 and 10 minutes must be left.
			model.SetBonusTime(50f, 10f);
			Player.Resolve<SaveUserCommand.Factory>().Create().Execute();
			Player.Start(folder);
			model = Player.Resolve<User>().UserModel;

			Assert.True(model.GetIsBonusTimeActive());
			Assert.Equal(150f, model.GetBonusTime(100f));
			Assert.InRange(model.GetBonusTimeLeft(), TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));

			// A negative duration ends the bonus right away, and the time left drops to zero.
			model.SetBonusTime(50f, -1f);
			Assert.False(model.GetIsBonusTimeActive());
			Assert.Equal(TimeSpan.Zero, model.GetBonusTimeLeft());
		}
	}
}
