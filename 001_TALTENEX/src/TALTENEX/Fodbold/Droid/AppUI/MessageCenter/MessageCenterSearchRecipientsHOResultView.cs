/*
 * Shows the recipient search results for the HO view model and lets the user select or deselect
 * single recipients or all of them at once. The constructor sets the view model and
 * SelectAllAction before the base class builds its UI, so the footer select-all button gets
 * created. Reactive subscriptions redraw the list when MessageReceivers changes and relabel the
 * select-all button when AllRecipientsSelected changes. Every selection change goes through the
 * view model and then refills the adapter from MessageReceiverTreeWrappedAndGrouped.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using AContext = Android.Content.Context;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public class MessageCenterSearchRecipientsHOResultView : MessageCenterSearchRecipientsResultView, IViewFor<MessageCenterSearchRecipientsViewModelHO>
    {
        public new MessageCenterSearchRecipientsViewModelHO ViewModel { get; set; }

        /// <summary>
        /// The explicit interface setter casts, so assigning an object of any other type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (MessageCenterSearchRecipientsViewModelHO)value; }

        public MessageCenterSearchRecipientsHOResultView(AContext context, MessageCenterSearchRecipientsViewModelHO vm) : base(context, true)
        {
            ViewModel = vm;
            // This must be assigned in the constructor. The base InitView only creates the
            // select-all button, and only toggles the footer, if SelectAllAction is non-null when
            // it runs, which happens later when the view is added to its superview.
            SelectAllAction = () =>
            {
                if (ViewModel.AllRecipientsSelected)
                {
                    ViewModel.RemoveAllRecipients();
                }
                else
                {
                    ViewModel.AddAllRecipients();
                }

                // Refills the adapter so every row shows its new selection state after the bulk
                // change.
                FillRecyclerView();
            };
        }

        protected override void SetupRXBindings()
        {
            // Keeps the footer label in step with the view model's count text.
            _ = this.Bind(ViewModel, vm => vm.NumRecipientsSelectedDisplayText, v => v.NumRecipientsDisplayLabel.Text);
        }

        protected override void SetupRXValueObservables()
        {
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusyGettingMessageReceiverList).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current).Subscribe(x => { }));

            // SkipWhile ignores the initial null values. After the first list arrives, a later
            // null or empty list shows the no-result placeholder instead of rows.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MessageReceivers).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                if (x.NotNullAndAny())
                {
                    FillRecyclerView();
                }
                else
                {
                    ShowNoResult();
                }
            }));

            // SkipWhile leaves the button's initial text untouched until AllRecipientsSelected
            // first becomes true. After that, every change swaps between the unselect and select
            // texts.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.AllRecipientsSelected).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                SelectAllTitle = x ? TXT.Get("unselect", "all2") : TXT.Get("select", "all2");
                // Rebinds the visible rows so their selection indicators match the new bulk state.
                RecyclerView.Source.NotifyDataSetChanged();
            }));
        }

        protected override void InitView()
        {
            base.InitView();

            // Replaces the adapter created by the base class. It starts empty, and its rows are
            // supplied by FillRecyclerView once receivers arrive.
            FootballRecyclerViewAdapter recyclerViewAdapter = new()
            {
                Items = new List<ListItemModel>(),
            };
            recyclerViewAdapter.ItemClick += (sender, position) =>
            {
                HandleListRowSelected(position);
            };
            RecyclerView.Source = recyclerViewAdapter;
        }

        protected override void FillRecyclerView()
        {
            (RecyclerView.Source as FootballRecyclerViewAdapter).With(x =>
            {
                // Swaps in the grouped list as a whole and redraws it. The list itself is never
                // edited in place.
                x.Items = ViewModel.MessageReceiverTreeWrappedAndGrouped;
                x.NotifyDataSetChanged();
            });

            RecyclerView.FadeAlphaTo(1, 250);

            // The base call fades out the no-result placeholder and shows the footer.
            base.FillRecyclerView();
        }

        private void HandleListRowSelected(int index)
        {
            MessageReceiverListModel model = ViewModel.MessageReceiverTree[index];
            // Flips the receiver's own flag first, then syncs the view model. A newly selected
            // receiver is added as an object, and a deselected one is removed by its ReceiverID.
            model.Receiver.IsSelected = !model.Receiver.IsSelected;

            if (model.Receiver.IsSelected)
            {
                ViewModel.AddSelectedRecipient(model.Receiver);
            }
            else
            {
                ViewModel.RemoveSelectedRecipient(model.Receiver.ReceiverID);
            }

            FillRecyclerView();
        }
    }
}
