using ReactiveUI;

namespace AlreTor.BLL.ViewModels
{
    /// <summary>
    /// The state of one HUD (the centred progress/result overlay). The view shows it while it is
    /// handled, follows changes to Message, and closes it once RequestDismissal turns true.
    /// </summary>
    public class HudMessageViewModel : ReactiveObject
    {
        public enum ProgressionStates
        {
            InProgress,
            Success,
            Failure
        }

        public HudMessageViewModel()
        {
        }

        public HudMessageViewModel(string message = null, bool isSpinner = false)
        {
            this.message = message;
            IsSpinner = isSpinner;
        }

        private string message;
        public string Message
        {
            get => message;
            set => this.RaiseAndSetIfChanged(ref message, value);
        }

        private bool requestDismissal;
        public bool RequestDismissal
        {
            get => requestDismissal;
            private set => this.RaiseAndSetIfChanged(ref requestDismissal, value);
        }

        public bool IsSpinner { get; set; }

        /// <summary>
        /// True when a new Message should refresh the HUD already on screen instead of opening a new
        /// one. The view resets it after use.
        /// </summary>
        public bool IsUpdate { get; set; }

        public ProgressionStates ProgressionState { get; set; }

        private readonly System.DateTime created = System.DateTime.UtcNow;

        /// <summary>The shortest time the HUD stays on screen, in milliseconds.</summary>
        public int MinimumDisplayMilliseconds { get; set; } = 750;

        /// <summary>
        /// Milliseconds left of the minimum display time, counted from creation; 0 once it has
        /// passed, so a quick load does not make the HUD flash.
        /// </summary>
        public int CurrentDelay => System.Math.Max(0, MinimumDisplayMilliseconds - (int)(System.DateTime.UtcNow - created).TotalMilliseconds);

        /// <summary>Asks the view to close this HUD.</summary>
        public void Dismiss()
        {
            RequestDismissal = true;
        }
    }
}
