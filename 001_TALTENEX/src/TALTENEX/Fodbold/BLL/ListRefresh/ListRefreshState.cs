using System;
using AlreTor.BLL;
using DataSet = AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ListRefresh
{
    /// <summary>
    /// Host för alla delar av listview hantering 
    /// </summary>
    public class ListRefreshState
    {
        /// <summary>
        /// Direction is the direction in time, not on screen; Backwards and Forward map the gesture
        /// through ListOrder.
        /// </summary>
        public enum RefreshDirection
        {
            None, Forward, Backward
        }

		public const string UpdateInPlaceTitle = "Slip for at opdatere";
		public bool OverallEnabled { get; set; } = true;
        public bool ForwardEnabled { get; set; }
        public string ForwardTitle { get; set; } = "Hent 14 dage længere frem";
        public bool BackwardEnabled { get; set; }
        public string BackwardTitle { get; set; } = "Slip for at søge tilbage";
        public RefreshDirection Direction { get; private set; }
        public bool CustomImplementation { get; set; }
        public AlreTor.BLL.SortOrder ListOrder { get; set; }

        public AlreTor.BLL.DateSectionResolution SearchBackwardUnitKind { get; set; } = AlreTor.BLL.DateSectionResolution.Months;
        public uint SearchBackwardUnitCount { get; set; } = 1;
        public AlreTor.BLL.DateSectionResolution SearchForwardUnitKind { get; set; } = AlreTor.BLL.DateSectionResolution.Days;
        public uint SearchForwardUnitCount { get; set; } = 14;

        /// <summary>
        /// Listens længde inden nedslæbt er udført
        /// </summary>
        public uint ListLengthBeforeRefresh { get; private set; }
        /// <summary>
        /// Listens længde efter nedslæbt er udført
        /// </summary>
        public uint ListLengthAfterRefresh { get; private set; }
        /// <summary>
        /// Forskellen i længde efter nedslæbs operation.
        /// Repræsentere antal elementer i listen, som er tilføjet
        /// </summary>
        /// <returns></returns>
        public int ListLengthRefreshDiff => (int)(ListLengthAfterRefresh - ListLengthBeforeRefresh);
        /// <summary>
        /// Indikator for at seneste nedslæb skulle udføres bagud i listen. Denne propperty giver mulighed for, at håndterer
        /// positionering i listview umiddelbart efter nedslæb er foretaget og før data er opdateret i viewet.
        /// </summary>
        public bool ListLengthBackwardRefreshHandlingPending { get; set; }
        /// <summary>
        /// Det efter nedslæb beregnede start indeksti for gruppe og datasæt.
        /// </summary>
        public DataSet.IndexPath ListBackwardRefreshRecalculatedStartIndexPath { get; set; }
        /// <summary>
        /// Indeks i det globale datasæt ved nedslæb bagud
        /// </summary>
        public int ListBackwardRefreshRecalculatedStartIndex { get; set; } = -1;

        /// <summary>
        /// The initial values are kept apart from the current window, which only grows.
        /// </summary>
        DateTime _startDateTime;
        DateTime _endDateTime;
        DateTime _initialStartDateTime;
        DateTime _initialEndDateTime;
        /// <summary>
        /// Startdato for listen tids kontinuum
        /// </summary>
        /// <value>Dato og tid</value>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                // Each setter raises OnUpdate, so one step raises it once, with the new start or
                // end.
                OnUpdate?.Invoke(this, (this.StartDateTime, this.EndDateTime));
            }
        }

        /// <summary>
        /// Slutdato for listen tids kontinuum
        /// </summary>
        /// <value>Dato og tid</value>
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                OnUpdate?.Invoke(this, (this.StartDateTime, this.EndDateTime));
            }
        }

        /// <summary>
        /// Callback for update af datointervallet
        /// </summary>
        public event EventHandler<(DateTime StartDateTime, DateTime EndDateTime)> OnUpdate;

        /// <summary>
        /// Setting the fields directly means construction raises no OnUpdate.
        /// </summary>
        public ListRefreshState(DateTime startDateTime, DateTime endDateTime)
        {
            _initialStartDateTime = startDateTime;
            _initialEndDateTime = endDateTime;
            _startDateTime = startDateTime;
            _endDateTime = endDateTime;
        }


        /// <summary>
        /// Step interval backward udfra ordering og fastsat simpel step.
        /// </summary>
        /// <returns><c>true</c>, if update container config was backwarded, <c>false</c> otherwise.</returns>
        public bool Backwards()
        {
            // With descending order the gesture at the older end moves forward in time, so it
            // extends the end date.
            Direction = this.ListOrder == AlreTor.BLL.SortOrder.Descending ? RefreshDirection.Forward : RefreshDirection.Backward;
            if (Direction == RefreshDirection.Backward)
            {
                StepBackward();
            }
            else if (Direction == RefreshDirection.Forward)
            {
                StepForward();
            }
            // Always returns false; callers learn the outcome from Direction and OnUpdate.
            return false;
        }

        /// <summary>
        /// Step interval forward udfra ordering og fastsat simpel step.
        /// </summary>
        /// <returns><c>true</c>, if update container config was fordwarded, <c>false</c> otherwise.</returns>
        public bool Forward()
        {
            Direction = this.ListOrder == AlreTor.BLL.SortOrder.Descending ? RefreshDirection.Backward : RefreshDirection.Forward;
            if (Direction == RefreshDirection.Forward)
            {
                StepForward();
            }
            else if (Direction == RefreshDirection.Backward)
            {
                StepBackward();
            }
            return false;
        }

        /// <summary>
        /// Only moves StartDateTime earlier, for example a start of 1 March moves to 1 February
        /// with the default of one month.
        /// </summary>
        void StepBackward()
        {
            switch (SearchBackwardUnitKind)
            {
                case AlreTor.BLL.DateSectionResolution.Weeks:
                    // The unit count is uint; the multiplication is converted to double before
                    // negating, so the result stays negative.
                    this.StartDateTime = this.StartDateTime.AddDays(-7 * this.SearchBackwardUnitCount);
                    break;
                case AlreTor.BLL.DateSectionResolution.Days:
                    this.StartDateTime = this.StartDateTime.AddDays(-this.SearchBackwardUnitCount);
                    break;
                case AlreTor.BLL.DateSectionResolution.Months:
                default:
                    this.StartDateTime = this.StartDateTime.AddMonths(-(int)this.SearchBackwardUnitCount);
                    break;
            }
        }

        /// <summary>
        /// Only moves EndDateTime later; the default of 14 days matches ForwardTitle.
        /// </summary>
        void StepForward()
        {
            switch (SearchForwardUnitKind)
            {
                case AlreTor.BLL.DateSectionResolution.Weeks:
                    this.EndDateTime = this.EndDateTime.AddDays(this.SearchForwardUnitCount * 7);
                    break;
                case AlreTor.BLL.DateSectionResolution.Days:
                    this.EndDateTime = this.EndDateTime.AddDays(this.SearchForwardUnitCount);
                    break;
                case AlreTor.BLL.DateSectionResolution.Months:
                default:
                    this.EndDateTime = this.EndDateTime.AddMonths((int)this.SearchForwardUnitCount);
                    break;
            }
        }

        /// <summary>
        /// Call after loading; the flag is set only for a backward step that started from a
        /// non-empty list and grew it, so the view can keep its position.
        /// </summary>
        public void InitRefreshHandling(uint lengthBeforeRefresh, uint lengthAfterRefresh)
        {
            this.ListLengthBeforeRefresh = lengthBeforeRefresh;
            this.ListLengthAfterRefresh = lengthAfterRefresh;
            this.ListLengthBackwardRefreshHandlingPending = Direction == RefreshDirection.Backward && lengthBeforeRefresh > 0 && this.ListLengthRefreshDiff > 0; 
        }
    }
}
