using System;

namespace AlreTor.BLL.Application
{
    /// <summary>
    /// Whether the app is in the foreground. Each screen activates it when it resumes and
    /// deactivates it when it pauses; going from one screen to the next (a pause followed by a
    /// resume within ActivitySwitchTime) is no return to the app, a later resume is.
    /// </summary>
    public class AppFocusManager
    {
        public static AppFocusManager Instance { get; } = new AppFocusManager();

        public static TimeSpan ActivitySwitchTime { get; set; } = TimeSpan.FromSeconds(1);

        public bool IsAppInForeground { get; private set; }

        DateTime? deactivatedAt;

        /// <summary>
        /// A screen resumed; when the app comes back from the background, onReturnToApp runs.
        /// </summary>
        public void Activate(Action onReturnToApp)
        {
            var returned = deactivatedAt.HasValue && DateTime.UtcNow - deactivatedAt.Value >= ActivitySwitchTime;
            deactivatedAt = null;
            IsAppInForeground = true;
            if (returned)
            {
                onReturnToApp?.Invoke();
            }
        }

        /// <summary>A screen paused.</summary>
        public void Deactivate()
        {
            IsAppInForeground = false;
            deactivatedAt = DateTime.UtcNow;
        }
    }
}
