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
        public NotificationViewModel.NotificationType Type { get; }
        public NotificationViewModel.NotificationIconType IconType { get; }
        public NotificationViewModel.NotificationDescriptionTextSize DescriptionTextSize { get; }
        public Visibility CheckBoxVisibility { get; }
        public Action<bool> NotificationCheckBoxToggleAction { get; }
        public int HideAfterMs { get; }

        public ShowNotification(string titleKey, string descriptionKey, NotificationViewModel.NotificationType type,
            NotificationViewModel.NotificationIconType iconType, NotificationViewModel.NotificationDescriptionTextSize descriptionTextSize,
            Visibility checkBoxVisibility, Action<bool> notificationCheckBoxToggleAction = null, int hideAfterMs = 0)
        {
            TitleKey = titleKey;
            DescriptionKey = descriptionKey;
            Type = type;
            IconType = iconType;
            DescriptionTextSize = descriptionTextSize;
            CheckBoxVisibility = checkBoxVisibility;
            NotificationCheckBoxToggleAction = notificationCheckBoxToggleAction;
            HideAfterMs = hideAfterMs;
        }
    }
}
