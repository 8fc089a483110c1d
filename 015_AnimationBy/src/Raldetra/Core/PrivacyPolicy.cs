/*
 * Holds the player's privacy consent for the session in static state and shows native iOS dialogs
 * through IOSDialog. One dialog asks for acceptance. The other lets the player open either the
 * privacy policy or the terms of use. Each show method subscribes its handler to
 * onDialogPopupComplete just before creating the dialog. The handler unsubscribes itself when it
 * runs. The answer is kept only in a nullable static field, so the question is asked again until
 * the player answers.
 */
using System;
using UnityEngine;

namespace Raldetra.Core
{
    public static class PrivacyPolicy
    {
        public static bool IsGdprAccepted
        {
            // An unanswered state reads as false, so this property cannot tell a decline from
            // never asked. TryShowGdprPopup checks the field directly for that reason.
            get => _isGdprAccepted ?? false;
            private set => _isGdprAccepted = value;
        }

        public const string PrivacyPolicyUrl = "https://publisher.example/privacy-policy";
        public const string TermsOfUseUrl = "https://publisher.example/terms-of-service";
        
        private static bool? _isGdprAccepted;

        /// <summary>
        /// Only one pending callback is held. A second ShowGdprPopup before the answer replaces the
        /// first callback.
        /// </summary>
        private static Action<bool> m_callback;

        private static DialogTexts Gdpr { get; } = new DialogTexts
        {
            Title = "Privacy", Description = "Do you accept the privacy policy and the terms of use?",
            YesButton = "Accept", NoButton = "Decline"
        };
        private static DialogTexts PrivacyLinks { get; } = new DialogTexts
        {
            Title = "Privacy", Description = "Read the privacy policy or the terms of use.",
            YesButton = "Privacy policy", NoButton = "Terms of use"
        };

        /// <summary>
        /// Asks only while the player has not answered; once answered, the callback gets the answer at once.
        /// </summary>
        public static void TryShowGdprPopup(string placement, bool firstCall = true, Action<bool> callback = null)
        {
            // If an answer was already given, the callback runs at once with that answer and no
            // dialog appears.
            if (_isGdprAccepted.HasValue)
            {
                callback?.Invoke(IsGdprAccepted);
                return;
            }

            ShowGdprPopup(firstCall, placement, callback);
        }

        public static void ShowLinksTermsAndPrivacy()
        {
            IOSDialog.onDialogPopupComplete += OnDialogPopupCompleteLinks;
            IOSDialog.Create(PrivacyLinks.Title, PrivacyLinks.Description, PrivacyLinks.YesButton, PrivacyLinks.NoButton, true);
        }

        private static void ShowGdprPopup(bool isFirstCall, string placement, Action<bool> callback = null)
        {
            m_callback = callback;
            IOSDialog.onDialogPopupComplete += OnDialogPopupCompleteTermsAccept;
            IOSDialog.Create(Gdpr.Title, Gdpr.Description, Gdpr.YesButton, Gdpr.NoButton);
        }

        private static void OnDialogPopupCompleteTermsAccept(MessageState state)
        {
            // Unsubscribing first makes this handler run once per dialog.
            IOSDialog.onDialogPopupComplete -= OnDialogPopupCompleteTermsAccept;
            // Any state other than YES counts as a decline.
            IsGdprAccepted = state == MessageState.YES;
            m_callback?.Invoke(IsGdprAccepted);
            // Cleared so that a later dialog cannot invoke a stale callback.
            m_callback = null;
        }

        private static void OnDialogPopupCompleteLinks(MessageState state)
        {
            IOSDialog.onDialogPopupComplete -= OnDialogPopupCompleteLinks;
            // The Yes button opens the privacy policy, and any other result opens the terms of
            // use.
            Application.OpenURL(state == MessageState.YES ? PrivacyPolicyUrl : TermsOfUseUrl);
        }
        
        private class DialogTexts
        {
            public string Title;
            public string Description;
            public string YesButton;
            public string NoButton;
        }
    }
}
