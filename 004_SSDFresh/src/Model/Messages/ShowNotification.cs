using System;
using System.Windows;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Model.Messages
{
    /// <summary>
    /// A notification with translated title and description; the keys are looked up when shown.
    /// </summary>
    public class ShowNotification
    {
        public string TitleKey { get; }
        public string DescriptionKey { get; }
        public object[] DescriptionArguments { get; set; }
        public Action<bool> NotificationCheckBoxToggleAction { get; }
        public int HideAfterMs { get; }

        /// <summary>
        /// The popup has one look, so type, icon, text size and visibility are not kept; its check
        /// box shows when there is a check box action.
        /// </summary>
        public ShowNotification(string titleKey, string descriptionKey, NotificationViewModel.NotificationType type,
            NotificationViewModel.NotificationIconType iconType, NotificationViewModel.NotificationDescriptionTextSize descriptionTextSize,
            Visibility visibility, Action<bool> notificationCheckBoxToggleAction = null, int hideAfterMs = 0)
        {
            TitleKey = titleKey;
            DescriptionKey = descriptionKey;
            NotificationCheckBoxToggleAction = notificationCheckBoxToggleAction;
            HideAfterMs = hideAfterMs;
        }
    }
}
