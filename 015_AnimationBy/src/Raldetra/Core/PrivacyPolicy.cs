using System;

namespace Raldetra.Core
{
    public static class PrivacyPolicy
    {
        public static bool IsGdprAccepted
        {
            // A null value means the player has not answered yet, and it reads as false until set.
            get => _isGdprAccepted ?? false;
            // Only this class can record the answer.
            private set => _isGdprAccepted = value;
        }

        /// <summary>
        /// Callers in other assemblies get these const strings baked in when built, so they must be
        /// rebuilt after a change.
        /// </summary>
        public const string PrivacyPolicyUrl = "https://publisher.example/privacy-policy";
        public const string TermsOfUseUrl = "https://publisher.example/terms-of-service";
        
        /// <summary>
        /// Nullable, so "never asked" stays distinct from "declined" inside this class.
        /// </summary>
        private static bool? _isGdprAccepted;

        private static Action<bool> m_callback;

        private static DialogTexts Gdpr { get; }
        private static DialogTexts PrivacyLinks { get; }

        public static void TryShowGdprPopup(string placement, bool firstCall = true, Action<bool> callback = null)
        {
        }

        public static void ShowLinksTermsAndPrivacy()
        {
        }

        private static void ShowGdprPopup(bool isFirstCall, string placement, Action<bool> callback = null)
        {
        }

        private static void OnDialogPopupCompleteTermsAccept(MessageState state)
        {
        }

        private static void OnDialogPopupCompleteLinks(MessageState state)
        {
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
