/*
 * Shows and hides a module and counts each event once for every real change of state.
 */
using Model.Item.Currency;
using UnityEngine;
using Xunit;

namespace Game.Tests.Core
{
	public class ModuleAndHelperTests
	{
		[Fact]
		public void ModuleShowAndHideChangeStateAndRaiseEachEventOncePerChange()
		{
			Player.Start();
			var module = new ModuleInstance { Name = "Workshop", Environment = new GameObject("Env"), UI = new GameObject("UI") };
			int shown = 0, hidden = 0, uiHidden = 0, uiShown = 0;
			module.OnModuleShowEvent += m => shown++;
			module.OnModuleHideEvent += m => hidden++;
			module.OnModuleHideUIEvent += () => uiHidden++;
			module.OnModuleShowUIEvent += () => uiShown++;

			// The environment is switched off first so that Show visibly turns it on.
			module.Environment.SetActive(false);
			module.Show();
			// The second Show, and later the second Hide, must raise no second event.
			module.Show();
			Assert.True(module.IsShowed);
			Assert.True(module.Environment.activeSelf);
			module.ShowUI();
			module.Hide();
			module.Hide();
			// ShowEnvironment after Hide turns the environment on again without marking the module
			// as shown.
			module.ShowEnvironment();

			Assert.Equal((1, 1, 1, 1), (shown, hidden, uiShown, uiHidden));
			Assert.False(module.IsShowed);
			Assert.True(module.Environment.activeSelf);
		}
	}
}
