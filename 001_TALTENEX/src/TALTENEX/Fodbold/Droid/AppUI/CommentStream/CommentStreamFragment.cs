/*
 * Shows a pager-child page that lists comments for a team activity in a recycler view. The list is
 * backed by an HOCommentStreamViewModel built from the activity, team and player person id, with
 * tree structure on and Danish texts for the empty list and the private option. ViewDidLoad builds
 * the list, calls SetupRX, then runs GetComments once for that view model type. When an
 * AddCommentViewInteraction arrives, the page opens a CommentStreamFloatingInputView for it.
 * Closing the page or its pager calls the view model's CleanUp.
 */
using System;

using Android.Content;
using Android.Widget;

using ReactiveUI;

using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using AlreTor.BLL.DataSet;
using Square.Picasso;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    public class CommentStreamFragment : FragmentBase, IViewFor<CommentStreamViewModel>
    {
        /// <summary>
        /// Stored in BaseViewModel; the getter casts, so a view model of another type throws here.
        /// </summary>
        public new CommentStreamViewModel ViewModel
        {
            get => (CommentStreamViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// The non-generic IViewFor view casts on set, with the same type rule.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (CommentStreamViewModel)value; }



		/// <summary>
		/// Each new add-comment interaction replaces this reference without dismissing the previous
		/// bar.
		/// </summary>
		private CommentStreamFloatingInputView _floatingInputView;

        public CommentStreamFragment(TeamActivityPersonModel hoActivity, HOTeamDTO hoTeam, long playerPersonId)
        {
			Mode = PageMode.PagerChild;
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			// Keeps value observables subscribed while the page is hidden.
			UnsubscribeValueObservablesOnDisappear = false;

			AddUIFeatures(UIFeature.FlatListView);

            ViewModel = new BLL.ViewModels.HO.HOCommentStreamViewModel(hoActivity, hoTeam, playerPersonId);

            ViewModel.With(x => {
                x.ShowTreeStructure = true;
                x.NoResultMessage = "Der er ingen kommentarer til denne aktivitet";
                x.PrivateOptionName = "Kun synlig for træner-team";
                x.PrivateDisplayName = "Kun træner";
            });
        }

        public CommentStreamFragment() : base()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();

            SetupRX();

            if (ViewModel is BLL.ViewModels.HO.HOCommentStreamViewModel hoCommentViewModel)
            {
                // A ReactiveUI command's Execute does nothing until subscribed, so the Subscribe
                // call is what actually loads comments.
                hoCommentViewModel.GetComments.Execute().Subscribe();
            }
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            // The null-conditional covers a page built with the parameterless constructor, which
            // sets no view model.
            ViewModel?.CleanUp();
        }

		public override void PagerWillClose()
		{
			base.PagerWillClose();

			// Pager closing also cleans up, since a pager child may close through either path.
			ViewModel?.CleanUp();
		}

        private void InitView()
        {
            // Row selection writes the selected index path into the view model.
            RecyclerView = RecyclerViewFactory.Add(SafeView, onRowIndexPathSelected: ip => ViewModel.SelectedListIndexPath = ip, UIFeatures);
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // Other interaction types are ignored by this page.
            if (configuration is CommentStreamViewModel.AddCommentViewInteraction commentInteraction)
            {
                _floatingInputView = new CommentStreamFloatingInputView(this.Context, commentInteraction);
                _floatingInputView.Show();
            }
        }
    }
}
