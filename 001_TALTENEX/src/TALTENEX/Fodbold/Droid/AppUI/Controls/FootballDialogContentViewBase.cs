/*
 * Connects a dialog view's view model to Android UI actions. Once a view model is set,
 * SetupRXValueObservables subscribes to its request properties and performs the matching platform
 * action for each new value: busy state, page navigation, reflective UI calls, dialer, SMS, mail,
 * browser, match program, picker sheets and a date-range sheet. Every subscription is added to
 * ValueObservables, and every handler runs on the SynchronizationContext captured when the
 * subscriptions are built. The view interaction given to the constructor is linked to the dialog's
 * close request each time the dialog is about to show. Picker requests turn view-model items into
 * RecyclerViewHolderModel rows and route taps back to those items by index or identifier.
 */
#nullable enable
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using TALTENEX.Fodbold.Droid.AppUI.SelectableList;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Sheets;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// A subclass must assign BaseViewModel before SetupRXValueObservables runs; otherwise that
    /// method returns without subscribing to anything.
    /// </summary>
    public abstract class FootballDialogContentViewBase : SSDialogContentViewBase
    {
        /// <summary>
        /// Leaves ViewInteraction null, so OnDialogWillShow wires no close request.
        /// </summary>
        public FootballDialogContentViewBase(Context context) : base(context)
        {

        }

        /// <summary>
        /// Keeps the interaction so OnDialogWillShow can hand it a way to close this dialog.
        /// </summary>
        public FootballDialogContentViewBase(Context context, FootballDialogViewInteraction viewInteraction)
            : base(context)
        {
            this.ViewInteraction = viewInteraction;
        }

        /// <summary>
        /// Source of every request observed in SetupRXValueObservables; only this type and its
        /// subclasses can set it, and subclasses may override it.
        /// </summary>
        public virtual ViewModelBase? BaseViewModel { get; protected set; }

        protected FootballDialogViewInteraction? ViewInteraction { get; set; }

        public override void OnDialogWillShow()
        {
            base.OnDialogWillShow();
            // The lambda reads CloseDialogRequest when it is called, not now, so a handler
            // assigned later is still reached and a null one is ignored. Each show replaces any
            // delegate set by an earlier show.
            if (ViewInteraction != null)
                ViewInteraction.CloseDialogRequest = () => CloseDialogRequest?.Invoke();
        }

        /// <summary>
        /// Each block below watches one view-model property with WhenAnyValue, which also emits the
        /// current value on subscription. A non-null request already set when this runs is
        /// therefore acted on at once; the date-range block skips that first value.
        /// SynchronizationContext.Current is read here, once per chain, and Rx's ObserveOn rejects
        /// a null context, so this must run on a thread that has one, such as the UI thread.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            // Assigning BaseViewModel afterwards does not subscribe by itself; this method has to
            // run again.
            if (BaseViewModel == null)
                return;
            //IsBusy
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.IsBusy)
                               .SkipWhile(x => x == false)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // SkipWhile drops the leading false values, so the first action
                                   // is always showing the spinner. After the first true every
                                   // value passes, and each false dismisses the HUD. Example:
                                   // false, false, true, false shows the spinner once and then
                                   // dismisses it.
                                   if (x == true)
                                   {
                                       DialogUtils.Hud.ShowSpinner(Context);
                                   }

                                   else
                                   {
                                       DialogUtils.Hud.Dismiss(Context);
                                   }
                               }));

            //PageRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.PageRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // True only for a strict subclass of PageRequest; an instance
                                   // of PageRequest itself takes the constructor-probing branch
                                   // below.
                                   bool isPageRequest = x.GetType().IsSubclassOf(typeof(PageRequest));
                                   // A page name with no registered type gives null, and the
                                   // request is dropped without any message.
                                   var type = SharedInstance.GetPageType(x.PageName);
                                   if (type != null)
                                   {
                                       // With AllowUpdate, a visible fragment of the same type may
                                       // absorb the request. If UpdateFromPageRequest returns
                                       // false, a new fragment is still created and shown.
                                       if (x.AllowUpdate)
                                       {
                                           if (App.CurrentPageFragment?.GetType() == type)
                                           {
                                               var fragment = App.CurrentPageFragment;
                                               if (fragment != null)
                                               {
                                                   if (fragment.UpdateFromPageRequest(x))
                                                       return;
                                               }
                                           }
                                       }

                                       FragmentBase? pushFragment = null;
                                       if (isPageRequest)
                                       {
                                           // Subclass requests need a constructor that takes the
                                           // request; an exception from this call is not caught
                                           // here.
                                           pushFragment = (FragmentBase?)Activator.CreateInstance(type, new object[] { x });
                                       }
                                       else
                                       {
                                           // Other requests try a parameterless constructor first
                                           // and then one taking the request, logging each
                                           // failure, so a fragment type may offer either form.
                                           FragmentBase? pushFragmentInner = null;
                                           try
                                           {
                                               pushFragmentInner = (FragmentBase?)Activator.CreateInstance(type);
                                           }
                                           catch (Exception ex)
                                           {
                                               ex.WriteToConsole();
                                           }

                                           if (pushFragmentInner == null)
                                           {
                                               try
                                               {
                                                   pushFragmentInner = (FragmentBase?)Activator.CreateInstance(type, new object[] { x });
                                               }
                                               catch (Exception ex)
                                               {
                                                   ex.WriteToConsole();
                                               }
                                           }
                                           pushFragment = pushFragmentInner;
                                       }
                                       // Present is used only for PagePresentationMode.Present;
                                       // every other mode pushes the fragment.
                                       if (pushFragment != null)
                                       {
                                           if (x.PresentationMode == PagePresentationMode.Present)
                                           {
                                               pushFragment.Present();
                                           }
                                           else
                                           {
                                               pushFragment.Push();
                                           }

                                       }
                                       else
                                       {
                                           // When no fragment could be built, an alert appears
                                           // only when Global.IsDev is set; otherwise the request
                                           // is dropped silently.
                                           if (Global.IsDev)
                                           {
                                               RxInteraction.Command.ShowAlertDialog("Sidetypen kunne ikke åbnes", TXT.Info, TXT.Ok);
                                           }
                                       }
                                   }
                               }));

            //InvokeUIMethodRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.InvokeUIMethodRequest)
                               .Where(x => x.HasValue)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // The request is a (className, methodName, parameters) tuple.
                                   // AppLayerInteractionUtils turns the class name into a type
                                   // path, which Type.GetType resolves.
                                   try
                                   {
                                       (var className, var methodName, var parameters) = x!.Value;

                                       var classType = Type.GetType(AppLayerInteractionUtils.GetUIClassPath(className));
                                       // With arguments, the lookup uses their runtime types, so a
                                       // null argument makes Type.GetTypeArray throw into the
                                       // catch below. Without arguments, the lookup is by name
                                       // only, and an overloaded name throws
                                       // AmbiguousMatchException.
                                       var typesArray = parameters.NotNullAndAny() ? Type.GetTypeArray(parameters) : null;
                                       var method = typesArray == null ? classType.GetMethod(methodName) : classType.GetMethod(methodName, typesArray);
                                       if (method != null)
                                       {
                                           // Only static methods are invoked, with null as the
                                           // target; an instance method produces an alert instead.
                                           if (method.IsStatic)
                                           {
                                               method?.Invoke(null, parameters);
                                           }
                                           else
                                           {
                                               //missing instance
                                               DialogUtils.ShowAlert(this.Context, "Only static methods supported in the current version", "");
                                           }
                                       }
                                       else
                                       {
                                           DialogUtils.ShowAlert(this.Context, "Method not found with the required name or signature", "");
                                       }
                                   }
                                   catch (Exception ex)
                                   {
                                       // Any failure here, such as an unresolved class, a lookup
                                       // error or an exception from the invoked method wrapped by
                                       // reflection, is logged and reported with the same
                                       // not-found alert.
                                       ex.WriteToConsole();
                                       DialogUtils.ShowAlert(this.Context, "Method not found with the required name or signature", "");
                                   }
                               }));
            //PhoneDialerRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.PhoneDialerRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // The whole number collection goes to the dialer.
                                   PhoneDialer.Dial(this.Context, x.Numbers);
                               }));


            //SMSSenderRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.SMSSenderRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // Only the first number is used; an empty collection passes
                                   // null to Compose.
                                   SMSUtils.Compose(x.Numbers.FirstOrDefault());
                               }));

            //EmailSenderRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.EmailSenderRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   MailSender.Compose(x.EmailAddress, x.Subject, x.BodyText);
                               }));

            //BrowserRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.BrowserRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   BrowserUtils.LaunchBrowser(x.Url);
                               }));


            //MatchProgramRequest
            ValueObservables.Add(BaseViewModel
                               .WhenAnyValue(vm => vm.MatchProgramRequest)
                               .Where(x => x != null)
                               .ObserveOn(SynchronizationContext.Current)
                               .Subscribe((x) =>
                               {
                                   // Each match program request pushes a new standalone fragment
                                   // built from that request.
                                   UnifiedMatchProgramFragment.CreateStandalone(x).Push();
                               }));
            //PickerSheetRequest
            ValueObservables.Add(BaseViewModel
                .WhenAnyValue(vm => vm.PickerSheetRequest)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe((x) =>
                {
                    // Item1 is the caption, Item2 the view-model items, and Item3 is passed
                    // through to ShowPickerList. Each item becomes a row that carries the item
                    // itself as Payload.
                    var models = new List<RecyclerViewHolderModel>();
                    x.Item2.ForEach((y) =>
                    {
                        models.Add(new RecyclerViewHolderModel()
                        {
                            Identifier = y.Identifier,
                            TitleText = y.Title,
                            DetailText = y.Subtitle,
                            Payload = y,
                            IsEnabled = y.IsEnabled,
                            LeftIcon = y.LeftSideImage,
                            LeftIconAlpha = y.LeftIconAlpha,
                            ShowSelected = y.ShowSelected,
                        });
                    });

                    BottomSheet.ShowPickerList((FragmentActivity)this.Context,
                                               x.Item1,
                                               models,
                                               x.Item3,
                                               false,
                                               (index) =>
                                               {
                                                   // The tapped index is mapped back into Item2, which
                                                   // works because rows were built in the same order as
                                                   // Item2.
                                                   var itemModel = x.Item2[index];
                                                   itemModel.ItemSelected?.Invoke(itemModel);
                                               });
                }));

            //MultipleSelectionPickerSheetRequest
            ValueObservables.Add(BaseViewModel
               .WhenAnyValue(vm => vm.MultipleSelectionPickerSheetRequest)
               .Where(x => x != null)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe((x) =>
               {
                   // Item1 is the caption, Item2 the items, Item3 the indices to mark as selected,
                   // Item4 a callback that receives the selection after every tap, and Item5 the
                   // dismissal handler.
                   var models = new List<RecyclerViewHolderModel>();
                   int counter = 0;
                   x.Item2.ForEach((y) =>
                   {
                       // A non-null Item3 overwrites ShowSelected on the view-model items
                       // themselves, by position; a null Item3 keeps each item's current flag.
                       // Example: three items with Item3 = [2, 0] select items 0 and 2 and clear
                       // item 1.
                       if (x.Item3 != null)
                           y.ShowSelected = x.Item3.Contains(counter);

                       models.Add(new RecyclerViewHolderModel()
                       {
                           Identifier = y.Identifier,
                           TitleText = y.Title,
                           DetailText = y.Subtitle,
                           Payload = y,
                           IsEnabled = y.IsEnabled,
                           LeftIcon = y.LeftSideImage,
                           LeftIconAlpha = y.LeftIconAlpha,
                           ShowSelected = y.ShowSelected,
                       });
                       counter++;
                   });

                   // SelectedItems holds view-model items, while SourceItems holds rows. The focus
                   // index is the first entry of Item3, not the smallest: for [2, 0] it is 2. A
                   // null or empty Item3 gives -1.
                   var broker = new SheetBroker()
                   {
                       SourceItems = models.ToArray(),
                       SelectedItems = x.Item2.Where(y => y.ShowSelected == true).ToArray(),
                       CaptionInfo = x.Item1,
                       InitiallyFocusedIndex = x.Item3.NotNullAndAny() ? x.Item3![0] : -1,
                       AllowsMultipleSelection = true,
                       SheetDismissed = x.Item5
                   };

                   // Declared first so the tap callback can capture the sheet and reload it; the
                   // cast requires ShowPickerList to return an SSBottomSheetRecyclerView.
                   SSBottomSheetRecyclerView? pickerSheet = null;
                   pickerSheet = (SSBottomSheetRecyclerView)BottomSheet.ShowPickerList((FragmentActivity)this.Context,
                                                                                       broker,
                                                                                       (index) =>
                                                                                       {
                                                                                           // Each tap updates the selection through the broker,
                                                                                           // copies the item's new ShowSelected onto its row,
                                                                                           // runs the item's own handler, redraws, and then
                                                                                           // reports the full selection. Rows are matched by
                                                                                           // Identifier, and SingleOrDefault throws if two rows
                                                                                           // share one.
                                                                                           var itemModel = x.Item2[index];
                                                                                           broker.UpdateSelection(itemModel);
                                                                                           var model = models.SingleOrDefault(y => y.Identifier == itemModel.Identifier);
                                                                                           if (model != null)
                                                                                               model.ShowSelected = itemModel.ShowSelected;
                                                                                           itemModel.ItemSelected?.Invoke(itemModel);

                                                                                           pickerSheet.ReloadData();
                                                                                           x.Item4?.Invoke(broker.SelectedItems);
                                                                                       });
               }));

            //SearchableMultipleSelectionPickerSheetRequest
            ValueObservables.Add(BaseViewModel
               .WhenAnyValue(vm => vm.SearchableMultipleSelectionPickerSheetRequest)
               .Where(x => x != null)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe((x) =>
               {
                   // Same tuple layout as the multiple-selection sheet, except that Item5 receives
                   // the selection and Item6 is the dismissal handler.
                   var models = new List<RecyclerViewHolderModel>();
                   int counter = 0;
                   x.Item2.ForEach((y) =>
                   {
                       if (x.Item3 != null)
                           y.ShowSelected = x.Item3.Contains(counter);

                       models.Add(new RecyclerViewHolderModel()
                       {
                           Identifier = y.Identifier,
                           TitleText = y.Title,
                           DetailText = y.Subtitle,
                           Payload = y,
                           IsEnabled = y.IsEnabled,
                           LeftIcon = y.LeftSideImage,
                           LeftIconAlpha = y.LeftIconAlpha,
                           ShowSelected = y.ShowSelected,
                       });
                       counter++;
                   });

                   var broker = new SheetBroker()
                   {
                       SourceItems = models.ToArray(),
                       SelectedItems = x.Item2.Where(y => y.ShowSelected == true).ToArray(),
                       CaptionInfo = x.Item1,
                       InitiallyFocusedIndex = x.Item3.NotNullAndAny() ? x.Item3![0] : -1,
                       AllowsMultipleSelection = true,
                       SheetDismissed = x.Item6
                   };
                   // ItemSelected is assigned right after Present, within the same UI callback.
                   var pickerSheet = new SearchFilterPickerListFragment(broker);
                   pickerSheet.Present();
                   pickerSheet.ItemSelected = (y) =>
                   {
                       // The tapped entry is matched back to Item2 by Identifier rather than by
                       // index. An identifier absent from Item2 leaves itemModel null, and a
                       // duplicate one makes SingleOrDefault throw.
                       var itemModel = x.Item2.SingleOrDefault(c => c.Identifier == y.Item1.Identifier);
                       broker.UpdateSelection(itemModel!);
                       var model = models.SingleOrDefault(a => a.Identifier == itemModel!.Identifier);
                       if (model != null)
                           model.ShowSelected = itemModel!.ShowSelected;
                       itemModel!.ItemSelected?.Invoke(itemModel);

                       pickerSheet!.ReloadData();
                       x.Item5?.Invoke(broker.SelectedItems);
                       if (!broker.AllowsMultipleSelection)
                           pickerSheet.Dismiss();
                   };
               }));

            //PickerSheetDateRangeRequest
            ValueObservables.Add(BaseViewModel
               .WhenAnyValue(vm => vm.DateRangePickerSheetRequest)
               .Skip(1)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe((x) =>
               {
                   // Skip(1) drops the value emitted on subscription, so only requests set after
                   // setup open the sheet. Null values are returned from here rather than filtered
                   // out upstream.
                   if (x == null)
                       return;
                   var valuesChanged = false;
                   var wasCancelled = false;
                   // A null start or end becomes default(DateTime), that is DateTime.MinValue.
                   var inputStartValue = x.Item1.GetValueOrDefault();
                   var inputEndValue = x.Item2.GetValueOrDefault();

                   // The sheet is hosted by the current page fragment; when there is none, the
                   // request is dropped.
                   var top = App.CurrentPageFragment;
                   if (top == null)
                       return;

                   // The three callbacks handle value changes, dismissal and cancel, and share the
                   // two flags above so dismissal can report both.
                   top.ShowDateRangePickerSheet("Vælg start/slut dato", inputStartValue, inputEndValue,
                                                (dt1, dt2) =>
                                                {
                                                    this.BaseViewModel?.OnDateRangePickerSheetValueChanged?.Invoke((dt1, dt2));
                                                    // Recomputed on every change against the original
                                                    // input at midnight, so only calendar days count and
                                                    // the last change decides. Example: a range ending
                                                    // on day 5 moved to day 7 and then back gives false,
                                                    // and a start moved from 10:00 to 18:00 on the same
                                                    // day also gives false.
                                                    valuesChanged = dt1.Midnight().Ticks != inputStartValue.Midnight().Ticks || dt2.Midnight().Ticks != inputEndValue.Midnight().Ticks;
                                                },
                                                () =>
                                                {
                                                    // The view model is told of the dismissal first, and
                                                    // the session is then reported as (valuesChanged,
                                                    // wasCancelled) with whatever the flags hold at that
                                                    // moment.
                                                    this.BaseViewModel?.OnDateRangePickerSheetDismissed?.Invoke();
                                                    this.BaseViewModel?.OnPickerSheetSessionCompleted?.Invoke((valuesChanged, wasCancelled));
                                                },
                                                () =>
                                                {
                                                    // Only records the cancel; the dismissal callback
                                                    // reports it.
                                                    wasCancelled = true;
                                                });
               }));
        }
    }
}
