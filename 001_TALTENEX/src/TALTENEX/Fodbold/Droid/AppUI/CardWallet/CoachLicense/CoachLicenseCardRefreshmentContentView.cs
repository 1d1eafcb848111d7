/*
 * Shows a dialog body for a coach license's refreshment (maintenance) information. The body starts
 * empty and waits for the view model's Refreshments list. The constructor starts the view model's
 * command that fetches the list, and a subscription on Refreshments chooses what to draw. A
 * non-empty list gives a scrollable stack of CoachLicenseRefreshmentView rows, but only for
 * refreshments whose Id matches the first license's TypeId. An empty list gives a centred no-data
 * message. The dialog height follows the scroll content, capped at a share of the screen.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
    public class CoachLicenseCardRefreshmentContentView : FootballDialogContentViewBase, IViewFor<CoachLicenseViewModel>
    {
        /// <summary>
        /// Created only when refreshments are shown; its content size drives this view's height.
        /// </summary>
        private ScrollViewExtended _scrollView;
        /// <summary>
        /// Container that centres the no-data message; it and _noContentView stay null until
        /// ShowNoInfo runs.
        /// </summary>
        private RelativeLayout _noContentViewContainer;
        private NoDataDescriptionView _noContentView;

        /// <summary>
        /// Typed view over the base class's BaseViewModel, so both accessors read and write the
        /// same stored object.
        /// </summary>
        public new CoachLicenseViewModel ViewModel
        {
            get { return (CoachLicenseViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        /// <summary>
        /// IViewFor implementation; the setter casts, so assigning any other type throws
        /// InvalidCastException.
        /// </summary>
        object? IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (CoachLicenseViewModel)value; }
        }

        protected override void SetupRXValueObservables()
        {
            // SkipWhile drops the leading null values, so nothing is drawn before the list first
            // arrives; a null that comes later still reaches the handler. ObserveOn captures the
            // SynchronizationContext current at subscription time, so view creation runs on that
            // thread.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Refreshments).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                if (x.NotNullAndAny())
                    ShowRefreshments();
                else
                    ShowNoInfo();
            }));
        }

        /// <summary>
        /// The view model is assigned before SetupRX because SetupRXValueObservables dereferences
        /// ViewModel.
        /// </summary>
        public CoachLicenseCardRefreshmentContentView(Context context, CoachLicenseViewModel vm) : base(context)
        {
            ViewModel = vm;

            SetupRX();
            
            // A ReactiveUI command's Execute observable is cold, so the empty Subscribe is what
            // actually starts the fetch; its result reaches the UI only through the Refreshments
            // subscription.
            var challenge = ViewModel.GetCoachLicenseRefreshmentList.Execute();
            challenge.Subscribe();
        }

        /// <summary>
        /// Requires CoachLicenses to hold at least one entry, since each refreshment is compared
        /// against index 0 and indexing an empty list throws.
        /// </summary>
        private void ShowRefreshments()
        {
            _scrollView = new ScrollViewExtended(Context);
            _scrollView.VerticalFadingEdgeEnabled = false;
            AddViewWithId(_scrollView);
            _scrollView.FillLayout();

            ViewModel.Refreshments.ForEach(x =>
            {
                // Refreshments for other license types are skipped, so a list with no match leaves
                // the scroll view empty rather than showing the no-data view.
                if(x.Id == ViewModel.CoachLicenses[0].TypeId)
                {
                    var summaryView = new CoachLicenseRefreshmentView(Context, x, ViewModel.CoachLicenses[0]);
                    _scrollView.AddStackedSubview(summaryView);
                    // BuildView runs after the row is added to the scroll view; the row's
                    // constructor only stores its data.
                    summaryView.BuildView();
                }
            });

            var dialogHeight = Screen.Height.Percent(66);
            // Height tracks content, capped at dialogHeight. If dialogHeight is 1320 px, 800 px of
            // content gives 800 and 1800 px gives 1320.
            _scrollView.ContentSizeChanged = sizeChange =>
            {
                this.SetLayoutHeight(_scrollView.ContentSize.Height.Clamp(0, dialogHeight));
            };
            // Starts at the cap until the first content size change shrinks it.
            this.SetLayoutHeight(dialogHeight);
        }

        private void ShowNoInfo()
        {

            // The message is built only once; later calls do nothing.
            if (_noContentView == null)
            {
                _noContentViewContainer = new RelativeLayout(Context);
                _noContentViewContainer.LayoutParameters =
                    new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                AddViewWithId(_noContentViewContainer);

                _noContentView = new NoDataDescriptionView(Context);
                _noContentView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent);

                (_noContentView.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
                {
                    x.LeftMargin = StyleManager.Dimension.FormControlInnerPadding;
                    x.RightMargin = StyleManager.Dimension.FormControlInnerPadding;
                    x.TopMargin = StyleManager.Dimension.FormControlInnerPadding;
                    x.AddRule(LayoutRules.CenterInParent);
                });

                _noContentViewContainer.AddView(_noContentView);
                _noContentView.Show(TXT.Get("coachlicense_no_refreshment_data"));
            }
        }
    }
}
