/*
 * Content of one notification popup: a fixed title and description, plus an optional check box
 * whose changes are handed to the caller's action. Each of the three style enums has a single
 * member.
 */
using System;
using System.Windows;
using AbCommons.ViewModels;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// Content of a notification popup; ticking its check box hands the new state to the action.
    /// </summary>
    public class NotificationViewModel : BaseViewModel
    {
        public enum NotificationType
        {
            OK
        }

        public enum NotificationIconType
        {
            Heart
        }

        public enum NotificationDescriptionTextSize
        {
            Small
        }

        private readonly Action<bool> _checkBoxToggleAction;
        private bool _isChecked;

        public string Title { get; }
        public string Description { get; }
        public Visibility CheckBoxVisibility { get; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // SetProperty's result limits the action to real changes, so setting the same
                // value again does not call it.
                if (SetProperty(ref _isChecked, value))
                {
                    _checkBoxToggleAction?.Invoke(value);
                }
            }
        }

        public NotificationViewModel(string title, string description, Action<bool> checkBoxToggleAction)
        {
            Title = title;
            Description = description;
            // The check box is visible only when there is an action to call.
            CheckBoxVisibility = checkBoxToggleAction != null ? Visibility.Visible : Visibility.Collapsed;
            _checkBoxToggleAction = checkBoxToggleAction;
        }
    }
}
