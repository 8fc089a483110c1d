/*
 * Drives the consent and links dialogs through NativeDialogDevice, which records each dialog shown
 * and lets the test choose a button. The first consent request shows exactly one dialog and
 * reports nothing until a button is chosen.
 */
using System.Linq;
using NativeDialogs;
using Raldetra.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class PrivacyTests
	{
		[Fact]
		public void ConsentDialogIsShownOnceAndRecordsTheAnswerAndTheLinksDialogOpensTheLinks()
		{
			Screens.Start();
			bool? answer = null;
			int shown = NativeDialogDevice.Shown.Count;

			PrivacyPolicy.TryShowGdprPopup("start", true, accepted => answer = accepted);
			Assert.Equal(shown + 1, NativeDialogDevice.Shown.Count);
			Assert.Null(answer);
			NativeDialogDevice.Last.Answer("0");
			Assert.True(answer);
			Assert.True(PrivacyPolicy.IsGdprAccepted);

			answer = null;
			PrivacyPolicy.TryShowGdprPopup("settings", false, accepted => answer = accepted);
			// The dialog count is still shown + 1: a second request shows no dialog, yet reports
			// the answer given earlier with button 0 at once.
			Assert.Equal(shown + 1, NativeDialogDevice.Shown.Count);
			Assert.True(answer);

			PrivacyPolicy.ShowLinksTermsAndPrivacy();
			// Button 1 opens the terms address and button 0 the privacy address.
			NativeDialogDevice.Last.Answer("1");
			Assert.Equal(PrivacyPolicy.TermsOfUseUrl, Application.OpenedUrls.Last());
			PrivacyPolicy.ShowLinksTermsAndPrivacy();
			NativeDialogDevice.Last.Answer("0");
			Assert.Equal(PrivacyPolicy.PrivacyPolicyUrl, Application.OpenedUrls.Last());
		}
	}
}
