/*
 * Holds the match-length values a view binds to; the ordinary total length is computed from half
 * length and number of halves and is never stored.
 */
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.MatchEvent {
    public class MatchEventReportMatchLengthViewInteraction : RxViewInteractionConfiguration {
        #region Properties
        public string MatchLengthInputText { get; set; }
        public bool ShowExtraTime { get; set; }
        public int NumberOfHalfs { get; set; }
        public int HalfLength { get; set; }
        public int ExtraTimeTotalLength { get; set; }
        public int OrdinaryTotalLength {
            get {
                return HalfLength * NumberOfHalfs;
            }
            // Only picks the number of halves: with HalfLength 45, setting 45 gives one half
            // (getter 45), while any other value, such as 70, gives two halves (getter 90).
            set {
                if (value == HalfLength) {
                    NumberOfHalfs = 1;
                }
                else {
                    NumberOfHalfs = 2;
                }
            }
        }

        #endregion
    }
}
