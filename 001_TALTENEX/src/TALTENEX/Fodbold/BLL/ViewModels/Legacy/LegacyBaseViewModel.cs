/*
 * Base for the legacy view models. It provides four load, ready and failure events that subclasses
 * fire through protected helpers, standard INotifyPropertyChanged plumbing, an overridable no-op
 * LoadServiceData, and a messenger hub captured once from GlobalApp at construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlreTor.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Messaging.TinyMessenger;

namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy
{
    public class LegacyBaseViewModel : INotifyPropertyChanged
    {
        #region Events

        public event EventHandler<ViewModelEventArgs> OnServiceDataLoaded;
        public event EventHandler<ViewModelEventArgs> OnServiceDataLoadFailure;
        public event EventHandler<ViewModelEventArgs> OnDataReady;
        public event EventHandler<ViewModelEventArgs> OnFailure;

        #endregion

        #region Fields

        private readonly TinyMessengerHub messenger;

        #endregion

        #region Properties

        public string RawServiceResponse { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each Raise helper first checks for subscribers, so raising with none is a no-op. The
        /// failure variants wrap the exception in the event args.
        /// </summary>
        protected void RaiseOnServiceDataLoaded()
        {
            if (OnServiceDataLoaded != null)
                OnServiceDataLoaded(this, new ViewModelEventArgs());
        }

        protected void RaiseOnServiceDataLoadFailure(Exception ex)
        {
            if (OnServiceDataLoadFailure != null)
                OnServiceDataLoadFailure(this, new ViewModelEventArgs(ex));
        }

        protected void RaiseOnDataReady()
        {
            if (OnDataReady != null)
                OnDataReady(this, new ViewModelEventArgs());
        }

        protected void RaiseOnFailure(Exception ex)
        {
            if (OnFailure != null)
                OnFailure(this, new ViewModelEventArgs(ex));
        }

        protected TinyMessengerHub Messenger
        {
            get { return this.messenger; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing by default; subclasses override it to start their loading.
        /// </summary>
        public virtual void LoadServiceData()
        {
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can intercept every notification, including those sent through
        /// the string overload below.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Reads GlobalApp.Instance, so the app object must exist before any view model is
        /// constructed, including one created through HOViewModel.GetInstance.
        /// </summary>
        public LegacyBaseViewModel()
        {
            this.messenger = GlobalApp.Instance.MessengerHub;
        }

        #endregion
    }
}
