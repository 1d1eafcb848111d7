/*
 * Carries a referee's approval of a match report to a view: the report model, a flag for a penalty
 * shootout after a draw, a save callback and fixed Danish titles and subtitles for the
 * ordinary-time, extra-time and penalty sections.
 */
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.RxUI;
using System;

namespace TALTENEX.Fodbold.BLL.MatchEvent {
    public class MatchEventReportRefereeApproveViewInteraction : RxViewInteractionConfiguration {
        #region Properties

        public RefereeMatchReportApproveModel RefMatchReportApproveModel { get; set; }
        public bool HasPenaltyAfterDraw { get; set; }
        /// <summary>
        /// Takes an instance of this class, so the handler can read the approval model and the
        /// penalty flag from it.
        /// </summary>
        public Action<MatchEventReportRefereeApproveViewInteraction> Save { get; set; }
        public string RefReportApproveOrdinaryTitle {
            get {
                return "Ordinær kamp:";
            }
        }

        public string RefReportApproveExtraTimeTitle {
            get {
                return "Forlænget:";
            }
        }

        public string RefReportApproveExtraTimeSubtitle {
            get {
                return "Samlet stilling efter forlænget spilletid";
            }
        }

        public string RefReportApprovePenaltyTitle {
            get {
                return "Straffe:";
            }
        }

        public string RefReportApprovePenaltySubtitle {
            get {
                return "Samlet stilling efter straffesparkskonkurrence";
            }
        }

        #endregion
    }
}
