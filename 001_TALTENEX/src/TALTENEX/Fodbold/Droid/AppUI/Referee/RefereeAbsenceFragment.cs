/*
 * Shows a referee's absences as a page with a configurable header and a list section, and opens an
 * editor for adding or changing an absence. The constructor creates the view model and points its
 * AddAbsenceTrigger at the editor. On the first resume the fragment sets up navigation and Rx
 * subscriptions and runs the fetch command. Each time PageHeaderItems becomes non-null, the nested
 * data source rebuilds the page. List selections are written back to SelectedListIndexPath, and a
 * tapped item opens the editor with its payload.
 */
using AlreTor.BLL.DataSet;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Views;
using AndroidX.Fragment.App;
using AlreTor.BLL;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI;

using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;

using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{

    public class RefereeAbsenceFragment : FragmentBase, ReactiveUI.IViewFor<RefereeAbsenceViewModel>
	{
        /// <summary>
        /// Holds the most recently pushed editor; every call to OpenAbsenceEditor replaces it.
        /// </summary>
        RefereeAbsenceEditFragment _absenceEditor;

		#region ReactiveUI Overrides

		/// <summary>
		/// Typed view of BaseViewModel. The getter casts, so it throws InvalidCastException if
		/// BaseViewModel holds some other type.
		/// </summary>
		public new RefereeAbsenceViewModel ViewModel
		{
			get
			{
				return (RefereeAbsenceViewModel)BaseViewModel;
			}
			set
			{
				BaseViewModel = value;
			}
		}

		/// <summary>
		/// ReactiveUI's untyped access goes through the typed property, so assigning a value of
		/// another type throws on the cast.
		/// </summary>
		object ReactiveUI.IViewFor.ViewModel
		{
			get
			{
				return ViewModel;
			}
			set
			{
                ViewModel = (RefereeAbsenceViewModel)value;
			}
		}

        #endregion

        public RefereeAbsenceFragment() : base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("RefereeAbsencePage");
            UIFeatures = new[] { UIFeature.FloatingMenu, UIFeature.SectionedListView };

            ViewModel = new RefereeAbsenceViewModel();
            // The view model calls this trigger to ask for a new absence. It uses the
            // parameterless overload, so the editor opens with no existing item.
            ViewModel.AddAbsenceTrigger = (() => OpenAbsenceEditor());
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null PageHeaderItems value rebuilds the flexible controller. ObserveOn
            // uses the synchronization context that is current when this method runs, so InitView
            // runs on that context.
            valueObservables.Add(
              ViewModel
                .WhenAnyValue(vm => vm.PageHeaderItems)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                })
            );
        }

        public override void OnResume()
        {
            base.OnResume();
            // The check on resumeCount makes setup and fetching happen only on the first resume,
            // not on later ones. Execute() on a ReactiveCommand does nothing until it is
            // subscribed to, which is why Subscribe is called here.
            if (resumeCount == 1)
            {
                SetDefaultNavigationBarButtons();
                SetupRX();
                ViewModel.FetchAbsenceListCommand.Execute().Subscribe();
            }
        }

        void InitView()
        {
            // A new data source is built on every rebuild, so it reads the PageHeaderItems current
            // at that time.
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // The cast assumes every item's Payload is a RefAbsenceDTO; any other payload type
            // throws.
            var refAbsence = (RefAbsenceDTO)listItem.Payload;
            OpenAbsenceEditor(refAbsence);
        }

        void OpenAbsenceEditor()
        {
            OpenAbsenceEditor(null);
        }

        /// <summary>
        /// A null item builds a view model for a new absence; otherwise the view model is built
        /// from the item. In both cases IsTALTENEXReferee is passed in and IsRefExaminer is copied
        /// afterwards.
        /// </summary>
        void OpenAbsenceEditor(RefAbsenceDTO item)
        {
            RefereeAbsenceEditViewModel viewModel;
            if(item == null)
            {
                viewModel = new RefereeAbsenceEditViewModel(ViewModel.IsTALTENEXReferee);
            }
            else
            {
                viewModel = new RefereeAbsenceEditViewModel(item, ViewModel.IsTALTENEXReferee);
            }

            viewModel.IsRefExaminer = this.ViewModel.IsRefExaminer;

            _absenceEditor = new RefereeAbsenceEditFragment(viewModel);
            _absenceEditor.Push();
        }

        #region Nested Classes
        /// <summary>
        /// Supplies the header, the content header and the bottom list to the flexible controller,
        /// reading state through the owning fragment.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
		{
            RefereeAbsenceFragment _controller;

            public FlexibleDataSource(RefereeAbsenceFragment controller) : base(true)
            {
                this._controller = controller;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Takes the first header item whose Extras is a PageHeaderConfiguration. If the
                // factory returns null, the base header is used. Non-page-header items are handed
                // on only when such an item exists.
                var configItem = _controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if(configItem != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(configItem, _controller.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _controller.HandleNonPageHeaderConfigurationItems(_controller.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                return Header;
            }

            public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                // A null color falls back to BottomContentBackgroundColor, which the constructor
                // sets to gray.
                return new ViewHeaders.ContentViewHeader(_controller.Activity)
                {
                    BackgroundColor = color != null ? color.NativeColor() : _controller.BottomContentBackgroundColor
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // The recycler view comes back through the out parameter and is stored on the
                // fragment. Each selection callback writes its index path into the view model.
                var result = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                     _controller.Context,
                     _controller.UIFeatures,
                     (ip) =>
                     {
                         _controller.ViewModel.SelectedListIndexPath = ip;
                     },
                     out RecyclerViewExtended recyclerView
                 );
                _controller.RecyclerView = recyclerView;
                return result;
            }
        }
        #endregion
    }
}
