/*
 * Exercises SnapchatManager and SnapchatRoomSharing against the SDK object, whose Calls list
 * records what was sent. Sharing while logged out shows a dialog whose first button logs the user
 * in and sets the selfie, without sending the sticker. The room sharing screen shows the room
 * picture and the selfie and writes the sticker file. Its share button passes that file's path to
 * userSelectedSticker and runs the continue callback once.
 */
using System.IO;
using System.Linq;
using NativeDialogs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Screens
{
	public class SharingTests
	{
		private static SnapchatManager Manager => Object.FindObjectOfType<SnapchatManager>();

		private static AndroidJavaObject SnapKit => Client.Instance.SnapchatSdkInstance;

		[Fact]
		public void LoggingInFromTheShareAlertLogsTheUserInWithTheirAvatarAndLoggingOutLogsThemOut()
		{
			Screens.Start();
			Assert.False(Manager.IsLoggedIn);

			Manager.ShareSticker("sticker.png");
			NativeDialogDevice.Last.Answer("0");
			Assert.True(Manager.IsLoggedIn);
			Assert.NotNull(Manager.Selfie);
			Assert.DoesNotContain(SnapKit.Calls, call => call.Method == "userSelectedSticker");

			Manager.Logout();
			Assert.False(Manager.IsLoggedIn);
		}

		[Fact]
		public void RoomSharingShowsTheRoomsPictureAndItsShareButtonSharesItAsASticker()
		{
			Screens.Start();
			var sharing = Screens.Get<SnapchatRoomSharing>("SnapchatRoomSharing");
			Assert.False(Screens.Get("SnapchatRoomSharing/Root").activeSelf);
			Manager.Login();
			int continued = 0;

			Assert.True(sharing.Show(() => continued++));
			Assert.True(Screens.Get("SnapchatRoomSharing/Root").activeSelf);
			Assert.NotNull(Screens.Get<RawImage>("SnapchatRoomSharing/Root/Picture").texture);
			Assert.Same(Manager.Selfie, Screens.Get<Image>("SnapchatRoomSharing/Root/Selfie").sprite);
			string sticker = Path.Combine(Application.dataPath, SnapchatManager.STICKER_FILE_NAME);
			// Only the first four bytes of the written sticker file are compared.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(sticker).Take(4));

			Screens.Click("SnapchatRoomSharing/Root/ShareButton");
			Assert.Equal(sticker, SnapKit.Calls.Last(call => call.Method == "userSelectedSticker").Args[0]);
			Assert.Equal(1, continued);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
