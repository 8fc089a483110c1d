/*
 * Checks the settings panel through its buttons. The settings and close buttons fire the panel
 * animator's show and hide triggers. The sound and vibration toggles switch the user's settings
 * off, and the settings stay off after a restart on the same data folder. The privacy and terms
 * buttons open their addresses.
 */
using System.Linq;
using Model.User;
using Raldetra.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsButtonOpensThePanelWhoseTogglesChangeAndSaveTheUsersSettings()
		{
			string data = Player.NewDataFolder();
			Screens.Start(data);
			var panel = Screens.Get<Animator>("SettingsPanel");

			Screens.Click("SettingsButton");
			Assert.Equal("SettingsPanel_Show", panel.Triggers.Last());

			Screens.Click("SettingsPanel/SoundButton");
			Screens.Click("SettingsPanel/VibrationButton");
			var user = Player.Resolve<User>();
			Assert.False(user.UserModel.SoundEnabled);
			Assert.False(user.UserModel.VibrationEnabled);
			Assert.Equal("vibrate", Haptic.vibrator.Calls.Last().Method);
			// The device's vibrator has no vibrate without a length.
			Assert.IsType<long>(Assert.Single(Haptic.vibrator.Calls.Last().Args));
			Assert.False(Screens.Get<ToggleButton>("SettingsPanel/SoundButton").IsEnable);

			Screens.Click("SettingsPanel/CloseButton");
			Assert.Equal("SettingsPanel_Hide", panel.Triggers.Last());

			// A second start on the same folder must load the switched-off values and show the
			// vibration toggle as off. One more sound click then turns sound back on for the newly
			// resolved user.
			Screens.Start(data);
			user = Player.Resolve<User>();
			Assert.False(user.UserModel.SoundEnabled);
			Assert.False(user.UserModel.VibrationEnabled);
			Assert.False(Screens.Get<ToggleButton>("SettingsPanel/VibrationButton").IsEnable);
			Screens.Click("SettingsPanel/SoundButton");
			Assert.True(Player.Resolve<User>().UserModel.SoundEnabled);
		}

		[Fact]
		public void PrivacyPolicyAndTermsButtonsOpenTheirLinks()
		{
			Screens.Start();
			Screens.Click("SettingsPanel/PrivacyPolicyButton");
			Assert.Equal(PrivacyPolicy.PrivacyPolicyUrl, Application.OpenedUrls.Last());
			Screens.Click("SettingsPanel/TermsOfUseButton");
			Assert.Equal(PrivacyPolicy.TermsOfUseUrl, Application.OpenedUrls.Last());
		}
	}
}
