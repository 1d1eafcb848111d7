using System.Runtime.CompilerServices;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace System
{
    /// <summary>
    /// Represents an instance of an activity indicator model
    /// </summary>
    public class ActivityIndicatorModel : ReactiveObject
    {
        /// <summary>
        /// Null means no pending change. The Off overload that takes a target resets to null after
        /// signalling.
        /// </summary>
        [Reactive] public bool? IsOn { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ActivityIndicatorModel"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if is enabled; otherwise, <c>false</c>. Default is false.</value>
		public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the target view identifier which is updated.
        /// </summary>
        /// <value>The type of the target view identifier.</value>
        public string TargetViewIdentifier { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether UI interaction is blocked when on.
        /// </summary>
        /// <value><c>true</c> if block UI when on; otherwise, <c>false</c>.</value>
        public bool BlockUIWhenOn { get; set; }

        /// <summary>
        /// Gets or sets the indicator size.
        /// </summary>
        /// <value>The size of the indicator.</value>
        public float IndicatorSize { get; set; } = 20;

        /// <summary>
        /// Does nothing until a target has been set, so observers never get an untargeted "on".
        /// </summary>
        public void On()
        {
            if (this.TargetViewIdentifier != null)
            {
                this.IsOn = true;
            }
        }

        public void On(string targetViewIdentifier)
        {
            this.TargetViewIdentifier = targetViewIdentifier;
            this.IsOn = true;
        }

        public void Off()
        {
            // Unlike Off(target), this leaves IsOn at false rather than resetting it to null, so a
            // repeated Off raises no further change.
            this.IsOn = false;
        }

        public void Off(string targetViewIdentifier)
        {
            this.TargetViewIdentifier = targetViewIdentifier;
            this.IsOn = false;
			this.IsOn = null;
        }
    }
}
