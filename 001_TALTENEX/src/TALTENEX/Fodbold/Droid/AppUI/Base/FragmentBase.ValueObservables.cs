/*
 * Binds a fragment to its view model by subscribing to a long list of view-model properties and
 * turning each new value into Android UI work. That work covers filling list and scroll views,
 * creating and pushing or presenting pages, and showing dialogs, pickers and bottom sheets. It
 * also covers launching payment, dialer, mail, SMS, browser, calendar and tutorial actions, and
 * updating badges, menus and header buttons. Every WhenAnyValue pipeline is observed on the
 * synchronization context from AppUtils, and its disposable is stored in valueObservables so all
 * of them can be released together. Results travel back through delegates carried on the request
 * objects or exposed on the view model. The fields _recurrenceEditor, _paymentFragment and
 * _filterView hold the editor, payment page and filter view opened here, so later callbacks can
 * reach them.
 */
#nullable enable
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using AndroidX.Fragment.App;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using static TALTENEX.Fodbold.Droid.AppUI.Controls.FilterView;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;
using TALTENEX.Fodbold.Droid.AppUI.Map;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Scheduling;
using TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence;
using TALTENEX.Fodbold.Droid.AppUI.SelectableList;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using TALTENEX.Fodbold.Droid.AppUI.WebPage;
using TALTENEX.Fodbold.Droid.AppUI.Tutorial;

using ReactiveUI;

using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Sheets;

using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;
using SheetCaptionInfo = AlreTor.BLL.Sheets.SheetCaptionInfo;
using Typeface = Android.Graphics.Typeface;

namespace TALTENEX.Fodbold.Droid.AppUI.Base;

public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
{
    /// <summary>
    /// Creates one subscription per view-model property. ReactiveUI's WhenAnyValue emits the
    /// current value as soon as it is subscribed, so most pipelines first drop null, -1, None or
    /// another idle value; otherwise an unset request would fire during setup. Each handler then
    /// runs on the synchronization context from AppUtils, where the Android view calls inside the
    /// handlers are made.
    /// </summary>
    protected override void SetupRXValueObservables()
    {
        // Without a view model there is nothing to observe, so no subscription is created at all,
        // not even the busy indicator.
        if (BaseViewModel == null) return;

        // The busy-state binding is added first and does not depend on the page's UI features.
        valueObservables.Add(UiUtils.DefaultViewModelIsBusyDisposable(this, _rootLayout));

        // The list and context-menu subscriptions are wired only for features the page declares.
        // With null UIFeatures the page gets none of them, while every subscription after this
        // block still applies.
        if (UIFeatures != null)
        {
            if (UIFeatures.Contains(UIFeature.SectionedListView))
            {
                // Rebuilds the recycler view each time a new section list arrives. The last item
                // of the last section is colorized before filling; for sections [[a,b],[c]] item c
                // is passed. An empty outer list or an empty last section skips the colorizing but
                // still fills the view.
                valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SectionedListItems)
                    .Where(x => x != null)
                    .ObserveOn(AppUtils.GetSynchronizationContext())
                    .Subscribe(x =>
                    {
                        // The recycler view may not exist yet when a value arrives; in that case
                        // the list is dropped, not kept for later.
                        if (RecyclerView != null)
                        {
                            if (x.Count > 0 && x[^1].NotNullAndAny())
                            {
                                var itemsInLastSection = x[^1];
                                ColorizeListRefreshForwardListItemForRecyclerView(itemsInLastSection[^1]);
                            }
                            FillRecyclerView(RecyclerView, x);
                            RevealPageTopBackgroundImageIfNeeded ();
                        }
                    }));

                // Item3 of the change carries the full section list after a section was collapsed
                // or expanded. It is written into the view model silently, and the adapter gets
                // the flattened rows, so adapter and view model agree before the list reloads.
                valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ListSectionCollapsibleStateChanged)
                    .WhereNotNull()
                    .ObserveOn(AppUtils.GetSynchronizationContext())
                    .Subscribe(x =>
                    {
                        // Set SectionedListItems before table reload, so the dataset reflects correct state
                        if (RecyclerView != null && BaseViewModel != null && BaseViewModel.SectionedListItems is not null)
                        {
                            // Nothing happens unless the view model already holds sections; a
                            // collapse change alone never creates a list.
                            BaseViewModel.SilentUpdateSectionedListItems(x.Value.Item3);
                            (RecyclerView.Source as FootballRecyclerViewAdapter)!.Items = x.Value.Item3.Flatten();
                        }
                    }));
            }

            // Works like the sectioned case for a single-level list: the last item is colorized
            // when the list is not empty, then the recycler view is filled and the top background
            // is revealed if needed.
            if (UIFeatures.Contains(UIFeature.FlatListView))
            {
                valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.FlatListItems)
                    .Where(x => x != null)
                    .ObserveOn(AppUtils.GetSynchronizationContext())
                    .Subscribe(x =>
                    {
                        if (RecyclerView != null)
                        {
                            if (x.Any())
                            {
                                ColorizeListRefreshForwardListItemForRecyclerView(x[^1]);
                            }
                            FillRecyclerView(RecyclerView, x);
                            RevealPageTopBackgroundImageIfNeeded ();
                        }
                    }));
            }

            // Scroll view content is filled only once the page has its scroll view; there is no
            // colorizing step here.
            if (UIFeatures.Contains(UIFeature.ScrollView))
            {
                valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ScrollViewListItems)
                    .Where(x => x != null)
                    .ObserveOn(AppUtils.GetSynchronizationContext())
                    .Subscribe(x =>
                    {
                        if (ScrollView != null)
                        {
                            FillScrollView(ScrollView, x);
                            RevealPageTopBackgroundImageIfNeeded ();
                        }
                    }));
            }

            // A non-null menu item set opens the context menu at once.
            if (UIFeatures.Contains(UIFeature.ContextMenu))
            {
                valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ContextMenuItems)
                    .Where(x => x != null)
                    .ObserveOn(AppUtils.GetSynchronizationContext())
                    .Subscribe(x =>
                    {
                        ContextMenuRequested(x);
                    }));
            }
        }

        // Any non-null header item set triggers the hook; the items themselves are not passed and
        // must be read from the view model by OnPageHeaderItemsWasSet.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnPageHeaderItemsWasSet();
            }));

        // Turns a page request into a page. News item requests go to their own handler. For any
        // other request the page type is looked up by PageName; an unknown name produces neither a
        // page nor an error. Exceptions from the lookup or from construction end in an alert
        // instead of leaving the observable.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PageRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                try
                {
                    if (x is NewsItemPageRequest npq)
                    {
                        HandleNewsItemPageRequest(npq);
                    }
                    else
                    {
                        // True for a request whose runtime type derives from PageRequest, false
                        // for a plain PageRequest instance. This decides which constructor the
                        // target page is built with below.
                        var baseTypeIsPageRequest = x.GetType().IsSubclassOf(typeof(PageRequest));
                        var targetType = SharedInstance.GetPageType(x.PageName);
                        if (targetType != null)
                        {
                            // With AllowUpdate, an open page of the same type gets a chance to
                            // absorb the request. Only a true return from UpdateFromPageRequest
                            // stops a new page from being created.
                            if (x.AllowUpdate)
                            {
                                if (App.CurrentPageFragment?.GetType() == targetType && App.CurrentPageFragment is FragmentBase pageToUpdate)
                                {
                                    if (pageToUpdate.UpdateFromPageRequest(x))
                                    {
                                        return;
                                    }
                                }
                            }

                            FragmentBase? destPageFragment = null;
                            if (baseTypeIsPageRequest)
                            {
                                // Derived requests always go to a constructor that takes the
                                // request; if there is none, a MissingMethodException is thrown
                                // and caught below.
                                destPageFragment = (FragmentBase?)Activator.CreateInstance(targetType, x);
                            }
                            else
                            {
                                // A plain PageRequest first tries the parameterless constructor,
                                // then the one taking the request. pf1 holds the page, while mme1
                                // and e1 record the latest failure of each kind.
                                FragmentBase? pf1 = null;
                                Exception? e1 = null;
                                MissingMethodException? mme1 = null;
                                try
                                {
                                    pf1 = (FragmentBase?)Activator.CreateInstance(targetType);
                                }
                                catch (Exception e)
                                {
                                    if (e is MissingMethodException mme)
                                    {
                                        mme1 = mme;
                                    }
                                    else
                                    {
                                        e1 = e;
                                    }
                                }

                                if (pf1 == null)
                                {
                                    try
                                    {
                                        // Success here clears both failure variables, so an error
                                        // from the parameterless attempt does not surface once the
                                        // request constructor works.
                                        pf1 = (FragmentBase)Activator.CreateInstance(targetType, x)!;
                                        mme1 = null;
                                        e1 = null;
                                    }
                                    catch (Exception e)
                                    {
                                        if (e is MissingMethodException mme)
                                        {
                                            mme1 = mme;
                                        }
                                        else
                                        {
                                            e1 = e;
                                        }
                                    }
                                }

                                // When both attempts fail, a MissingMethodException takes
                                // precedence over any other recorded exception. For example, a
                                // page whose parameterless constructor throws
                                // InvalidOperationException and which has no request constructor
                                // reports the MissingMethodException.
                                if (mme1 != null)
                                {
                                    throw mme1;
                                }
                                else if (e1 != null)
                                {
                                    throw e1;
                                }
                                else
                                {
                                    destPageFragment = pf1;
                                }
                            }

                            if (destPageFragment != null)
                            {
                                // The new page keeps the request it was built from before it is
                                // shown.
                                destPageFragment.PageRequestOrigin = x;

                                // Present shows the page modally; any other presentation mode
                                // pushes it onto the stack.
                                if (x.PresentationMode == PagePresentationMode.Present)
                                {
                                    destPageFragment.Present();
                                }
                                else
                                {
                                    destPageFragment.Push();
                                }
                            }
                        }
                    }
                }
                catch (MissingMethodException mme)
                {
                    // Both catch blocks show the same user message. In dev builds the exception
                    // kind and message are appended after two new lines.
                    var errMsg = TXT.PageCreationErrorMessage;
                    if (Global.IsDev)
                    {
                        errMsg += $"{ControlChars.NewLines(2)}Udviklerbesked (vises kun i testversioner): [MissingMethodException] {mme.Message}";
                    }
                    ShowAlertDialog(errMsg, TXT.Error, TXT.Ok);
                }
                catch (Exception e)
                {
                    var errMsg = TXT.PageCreationErrorMessage;
                    if (Global.IsDev)
                    {
                        errMsg += $"{ControlChars.NewLines(2)}Udviklerbesked (vises kun i testversioner): [Exception] {e.Message}";
                    }
                    ShowAlertDialog(errMsg, TXT.Error, TXT.Ok);
                }
            }));

        // Opens the recurrence rule editor. Without an initial rule the editor opens directly;
        // with one, a picker first offers edit, reset or cancel.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.RecurrenceEditor)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (x.InitialRecurrenceRule.NullOrEmpty())
                {
                    // The submit callback reads _recurrenceEditor when it runs, which is after the
                    // field is assigned here, to pass the editor's current mode settings along
                    // with the chosen rule.
                    _recurrenceEditor = new RecurrenceEditorFragment(rule =>
                    {
                        x.OnSubmit(new(rule, _recurrenceEditor.RecurrenceEditorModeSettings));
                    });
                    _recurrenceEditor.Present();
                    return;
                }

                var holders = new List<RecyclerViewHolderModel>();
                holders.AddMany(
                    new RecyclerViewHolderModel(TXT.Edit),
                    new RecyclerViewHolderModel(TXT.Reset),
                    new RecyclerViewHolderModel(TXT.Cancel)
                );

                // The picker is hosted on the current activity when that is a FragmentActivity,
                // otherwise on the fragment's own activity. The index in the callback follows the
                // order of holders above.
                AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowPickerList(SSApplication.CurrentActivity as FragmentActivity ?? Activity, "", holders, null, false, index =>
                {
                    switch (index)
                    {
                        // Index 0 reopens the editor prefilled with the initial rule and settings.
                        // Index 1 resets the rule. Index 2, cancel, has no case and does nothing.
                        case 0:
                            _recurrenceEditor = new RecurrenceEditorFragment(x.InitialRecurrenceRule, x.InitialEditorSettings, rule =>
                            {
                                x.OnSubmit(new(rule, _recurrenceEditor.RecurrenceEditorModeSettings));
                            });
                            _recurrenceEditor.Present();
                            break;
                        case 1:
                            x.OnReset();
                            break;
                    }
                });
            }));

        // Calls a method by reflection from a request made of a view class path, a method name and
        // an argument array. The class path is mapped to a UI class name through
        // AppLayerInteractionUtils and resolved with Type.GetType.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.InvokeUIMethodRequest).Where(x => x != null).ObserveOn(AppUtils.GetSynchronizationContext()).Subscribe(x =>
        {
            try
            {
                var (viewClassPath, methodName, parms) = x!.Value;
                var myUIClass = Type.GetType(AppLayerInteractionUtils.GetUIClassPath(viewClassPath));
                // Parameter types come from the runtime types of the arguments, so the overload is
                // matched on those exact types; arguments ("a", 3) look up Method(string, int).
                // With no arguments the method is looked up by name alone, which throws
                // AmbiguousMatchException for an overloaded name and lands in the catch below.
                var parameterTypes = parms?.Any() == true ? Type.GetTypeArray(parms) : null;
                var method = parameterTypes == null ? myUIClass!.GetMethod(methodName) : myUIClass!.GetMethod(methodName, parameterTypes);

                if (method != null)
                {
                    // Only static methods are invoked, with a null target; an instance method
                    // leads to an alert instead.
                    if (method.IsStatic)
                    {
                        method?.Invoke(null, parms);
                    }
                    else
                    {
                        DialogUtils.ShowAlert(Activity, "Only static methods supported in the current version");
                    }
                }
                else
                {
                    DialogUtils.ShowAlert(Activity, "Method not found with the required name or signature");
                }
            }
            catch (Exception e)
            {
                // Any failure is logged to the console and shown as the same not-found alert,
                // including an unresolved class whose null result is dereferenced above.
                e.WriteToConsole();
                DialogUtils.ShowAlert(Activity, "Method not found with the required name or signature");
            }
        }));

        // Any non-null value triggers the refresh; the value itself is not read.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.UpdateFloatingMenuUserMenuMainItemRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                UpdateFloatingMenuUserMenuMainItem();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.CloseMainMenuRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(async x =>
            {
                // The menu closes with a slide only for the Slide transition. For any transition
                // other than None, the handler waits 300 ms before running the follow-up action in
                // Item1; with None the action runs at once.
                CloseMainMenu(x.Value.Item2 == BasicTransition.Slide);

                if (x.Value.Item2 != BasicTransition.None)
                {
                    await Task.Delay(300);
                }

                x.Value.Item1?.Invoke();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.AlertFootballDialogRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Item3 is passed as the extra argument only when it has visible characters. Item2
                // and Item1 are handed to ShowAlert in that order, swapped against the tuple.
                if (x.Value.Item3.HasVisibleCharacters())
                {
                    FootballDialog.ShowAlert(Context, x.Value.Item2, x.Value.Item1, x.Value.Item3);
                }
                else
                {
                    FootballDialog.ShowAlert(Context, x.Value.Item2, x.Value.Item1);
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.TextPromptFootballDialogRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // dialogView is declared before the button actions so they can capture it. It is
                // assigned only after ShowTextPrompt returns, and the actions rely on that because
                // they run later, on a button tap.
                FootballDialog.FootballDialogTextPromtContentView? dialogView = null;

                ButtonConfiguration? btn1Config = null;
                if (x.Button1Action != null)
                {
                    btn1Config = new ButtonConfiguration().SetText(x.Button1Action.Name).SetStyle(ToAppButtonStyle(x.Button1Action)).SetSize(SizeCategory.Large)
                        .SetButtonRole(x.Button1Action.IsCancel ? ButtonConfiguration.ButtonRole.Cancel : ButtonConfiguration.ButtonRole.Normal)
                        .SetAction(() => {
                            // With a TextWarning requirement that has text, an empty entry on a
                            // non-cancel button shows that text as an info alert and keeps the
                            // prompt open. Otherwise the trimmed text becomes the action's
                            // payload, the action runs and the dialog closes.
                            if (
                                x.OutputRequirements is {Mode: TextPromptOutputRequirements.RequirementMode.TextWarning} &&
                                x.OutputRequirements.Text.HasVisibleCharacters() &&
                                dialogView!.Text.NullOrEmpty() &&
                                !x.Button1Action.IsCancel
                               )
                            {
                                ShowAlertDialog(x.OutputRequirements.Text, TXT.Info, TXT.Ok);
                                return;
                            }
                            // The payload is set before Invoke so the action sees the entered
                            // text; an entry of "  Team A " arrives as "Team A".
                            x.Button1Action.Payload = dialogView!.Text.Trim();
                            x.Button1Action.Invoke();
                            dialogView.CloseDialogRequest?.Invoke();
                        });
                }

                ButtonConfiguration? btn2Config = null;
                if (x.Button2Action != null)
                {
                    btn2Config = new ButtonConfiguration().SetText(x.Button2Action.Name).SetStyle(ToAppButtonStyle(x.Button2Action)).SetSize(SizeCategory.Large)
                        .SetButtonRole(x.Button2Action.IsCancel ? ButtonConfiguration.ButtonRole.Cancel : ButtonConfiguration.ButtonRole.Normal)
                        .SetAction(() => {
                            // Button 2 follows the same rules as button 1, checked against its own
                            // IsCancel flag.
                            if (
                                x.OutputRequirements is {Mode: TextPromptOutputRequirements.RequirementMode.TextWarning} &&
                                x.OutputRequirements.Text.HasVisibleCharacters() &&
                                dialogView!.Text.NullOrEmpty() &&
                                !x.Button2Action.IsCancel
                               )
                            {
                                ShowAlertDialog(x.OutputRequirements.Text, TXT.Info, TXT.Ok);
                                return;
                            }
                            x.Button2Action.Payload = dialogView!.Text.Trim();
                            x.Button2Action.Invoke();
                            dialogView.CloseDialogRequest?.Invoke();
                        });
                }

                dialogView = FootballDialog.ShowTextPrompt(Context, x.Title, x.Message, x.Modal, x.OutputRequirements, btn1Config, btn2Config);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.FormControlsFootballDialogRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Form dialogs have no text check: each button runs its action and then closes the
                // dialog. The controls themselves are driven by ViewInteraction and
                // ControlConfigurations.
                FootballDialog.FootballDialogFormControlsContentView? dialogView = null;

                ButtonConfiguration? btn1Config = null;
                if (x.Button1Action != null)
                {
                    btn1Config = new ButtonConfiguration().SetText(x.Button1Action.Name).SetStyle(ToAppButtonStyle(x.Button1Action)).SetSize(SizeCategory.Large)
                        .SetButtonRole(x.Button1Action.IsCancel ? ButtonConfiguration.ButtonRole.Cancel : ButtonConfiguration.ButtonRole.Normal)
                        .SetAction(() => {
                            x.Button1Action.Invoke();
                            dialogView!.CloseDialogRequest?.Invoke();
                        });
                }

                ButtonConfiguration? btn2Config = null;
                if (x.Button2Action != null)
                {
                    btn2Config = new ButtonConfiguration().SetText(x.Button2Action.Name).SetStyle(ToAppButtonStyle(x.Button2Action)).SetSize(SizeCategory.Large)
                        .SetButtonRole(x.Button2Action.IsCancel ? ButtonConfiguration.ButtonRole.Cancel : ButtonConfiguration.ButtonRole.Normal)
                        .SetAction(() => {
                            x.Button2Action.Invoke();
                            dialogView!.CloseDialogRequest?.Invoke();
                        });
                }

                dialogView = FootballDialog.ShowFormControls(Context, x.Title, x.Message, x.Modal, btn1Config, btn2Config,
                    x.ViewInteraction, x.ControlConfigurations);
            }));

        // -1 is the idle value, so any index from 0 upward switches the pager: without animation
        // here and with animation in the next subscription. A missing pager ignores the request.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PagerItemRequest)
            .Where(x => x > -1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                PagerController?.ShowPage(x);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PagerItemAnimatedRequest)
            .Where(x => x > -1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                PagerController?.ShowPage(x, true);
            }));

        // A selected item and a selected index path arrive through separate properties and go to
        // separate hooks; long presses below follow the same split.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SelectedListItem)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnListItemSelected(x);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SelectedListIndexPath)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The view model's position is converted to an IndexPath, which takes the row
                // first and the section second.
                OnListIndexPathSelected(new IndexPath(x.Row, x.Section));
            }));

        // Only section indices from 0 upward reach the fold toggle handler.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SectionHeaderCollapseToggled)
            .Where(x => x > -1)
            .SkipWhile(x => x == -1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(OnListSectionHeaderFoldToggled));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LongPressedListItem)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnListItemLongPressed(x!);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LongPressedListIndexPath)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnListIndexPathLongPressed(new IndexPath(x!.Row, x.Section));
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PhoneDialerRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // All numbers are handed to the dialer, while the SMS composer below receives only
                // the first number, or null when the list is empty.
                PhoneDialer.Dial(Context, x.Numbers);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.EmailSenderRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                MailSender.Compose(x.EmailAddress, x.Subject, x.BodyText);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SMSSenderRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                SMSUtils.Compose(x.Numbers.FirstOrDefault());
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.InvokeIcal)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Subscribes the calendar URL from Item1 for the user given in Item2; success
                // shows a confirmation dialog.
                var icalHelper = new ICalHelper(Context);
                var icalUrl = x.Value.Item1;
                icalHelper.SubscribeWithUser(icalUrl, x.Value.Item2, () =>
                {
                    DialogUtils.ShowSuccess(Context);
                }, () =>
                {
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.InvokeHelpPage)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The help HTML from the request is shown in a full-screen overlay that closes on
                // its negative button or on any tap.
                FullScreenOverlayView.FullScreenOverlayView.Create(Context).With(o =>
                {
                    o.SetContentType(FullScreenOverlayView.FullScreenOverlayView.ContentType.HelpContentHtml);
                    o.SetSource(x!);
                    o.SetLayout(FullScreenOverlayView.FullScreenOverlayView.Layout.Default);
                    o.SetMargins(new Margins(0, 0, 0, 1));
                    o.NegativeButtonClick += (sender, e) => {
                        o.Close();
                    };
                    o.Click += (sender, e) => {
                        o.Close();
                    };
                    o.Show();
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.FullscreenImages)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The images travel as JSON in the "slideShowImages" extra, so
                // ImageSlideShowActivity must read the same key.
                var intent = new Android.Content.Intent(Context, typeof(ImageSlideShowActivity));
                intent.PutExtra("slideShowImages", x.ToJson());
                StartActivity(intent);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.MapRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The request's Data is required here and is dereferenced with the null-forgiving
                // operator.
                new MapFragment(x.Data!).Push();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.BrowserRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                BrowserUtils.LaunchBrowser(x.Url);
            }));

        // Opens a payment page only when PaymentManager registers the request and returns a
        // session. The page watches its own navigation for the completion and cancel URL
        // substrings instead of letting the web view follow them.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PaymentSessionRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (PaymentManager.Instance.RegisterPayment(x, out var session))
                {
                    _paymentFragment = new FootballWebPageFragment(session.Request.PaymentUrl, x.PaymentWindowTitle);
                    // The MobilePay flag is set on both the page and the session request in one
                    // assignment.
                    _paymentFragment.HandleMobilePay = session.Request.HandleMobilePay = true;
                    _paymentFragment.RouteNavigationToWebView = false;
                    _paymentFragment.NavigationMonitoringOptions = [
                        new WebViewNavigationMonitoringOptions
                        {
                            // Both the completion and cancel substrings are watched. A match
                            // cancels the navigation and hides the web view before the callback
                            // runs.
                            MonitorUrlSubstring = x.CompletionUrlSubstring,
                            MonitorUrlSubstrings = [x.CompletionUrlSubstring, x.CancelUrlSubstring],
                            CancelNavigation = true,
                            HideWebView = true,
                            OnTriggeredBy = uss =>
                            {
                                SSLogger.Log("PAYMENT ## _paymentFragment CompletionUrlSubstring Triggered by -> " + uss);

                                // Whichever substring matched, the page is marked complete. The
                                // session is completed or cancelled by comparing the matched
                                // substring, then the page is popped and OnProcessed receives the
                                // session identifier.
                                _paymentFragment.PaymentComplete = true;

                                if (uss == x.CompletionUrlSubstring)
                                {
                                    session.Complete();
                                }
                                else if (uss == x.CancelUrlSubstring)
                                {
                                    session.Cancel();
                                }

                                NavigationUtils.Pop();
                                x.OnProcessed?.Invoke(session.Identifier);
                            }
                        }
                    ];
                    // Leaving the page by back navigation reports the session identifier through
                    // OnPaymentWindowClosed, separately from OnProcessed.
                    _paymentFragment.OnNavigatedBack = () => {
                        x.OnPaymentWindowClosed?.Invoke(session.Identifier);
                    };
                    // The payment page runs inside its own host activity, not in the current
                    // fragment stack.
                    FragmentHostActivity.Start(_paymentFragment);
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ShareLocalImageRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                ShareLocalImage(x);
            }));

        // OpenRemoteFile is the subscriber itself and receives each non-null request directly.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.OpenRemoteFileRequest).Where(x => x != null).ObserveOn(AppUtils.GetSynchronizationContext()).Subscribe(OpenRemoteFile));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.MatchProgramRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                UnifiedMatchProgramFragment.CreateStandalone(x).Push();
            }));

        // Item1 is the sheet caption, Item2 the items, and Item3 is passed through to the picker.
        // Holders are built in the order of Item2, so the index the picker returns maps straight
        // back to the item model.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                var holders = new List<RecyclerViewHolderModel>();
                x.Item2.ForEach(y => holders.Add(new RecyclerViewHolderModel
                {
                    Identifier = y.Identifier,
                    TitleText = y.Title,
                    DetailText = y.Subtitle,
                    Payload = y,
                    IsEnabled = y.IsEnabled,
                    LeftIcon = y.LeftSideImage,
                    LeftIconAlpha = y.LeftIconAlpha,
                    ShowSelected = y.ShowSelected
                }));

                AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowPickerList(SSApplication.CurrentActivity as FragmentActivity ?? Activity!, x.Item1, holders, x.Item3, false,
                    index =>
                    {
                        var itemModel = x.Item2[index];
                        itemModel.ItemSelected?.Invoke(itemModel);
                    });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.MultipleSelectionPickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                var holders = new List<RecyclerViewHolderModel>();

                {
                    // i counts positions in Item2, so Item3 lists the indices of preselected
                    // items. When Item3 is null, each item keeps its own ShowSelected; otherwise
                    // the flag is overwritten, so Item3 = [2, 0] selects items 0 and 2 and clears
                    // the rest.
                    var i = 0;
                    x.Item2.ForEach(y =>
                    {
                        if (x.Item3 != null)
                        {
                            y.ShowSelected = x.Item3.Contains(i);
                        }

                        holders.Add(new RecyclerViewHolderModel
                        {
                            Identifier = y.Identifier,
                            TitleText = y.Title,
                            DetailText = y.Subtitle,
                            Payload = y,
                            IsEnabled = y.IsEnabled,
                            LeftIcon = y.LeftSideImage,
                            LeftIconAlpha = y.LeftIconAlpha,
                            ShowSelected = y.ShowSelected
                        });
                        i++;
                    });
                }

                // The broker starts with the items marked selected above. The first entry of Item3
                // becomes the initially focused row, 2 for [2, 0], and -1 when Item3 is null or
                // empty. Item5 runs when the sheet is dismissed.
                var broker = new SheetBroker
                {
                    SourceItems = holders.ToArray(),
                    SelectedItems = x.Item2.Where(y => y.ShowSelected).ToArray(),
                    CaptionInfo = x.Item1,
                    InitiallyFocusedIndex = x.Item3.NotNullAndAny() ? x.Item3[0] : -1,
                    AllowsMultipleSelection = true,
                    SheetDismissed = x.Item5
                };

                // The sheet variable is declared null first so the tap callback can refer to the
                // sheet it belongs to; the callback runs only after the assignment.
                SSBottomSheetRecyclerView? pickerSheet = null;
                pickerSheet = (SSBottomSheetRecyclerView) AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowPickerList(SSApplication.CurrentActivity as FragmentActivity ?? Activity!, broker, index =>
                {
                    var itemModel = x.Item2[index];
                    // Each tap updates the broker's selection, then copies the item's new state
                    // onto the holder with the same Identifier. It then runs the item's own
                    // callback, redraws the sheet and sends the whole current selection to Item4.
                    broker.UpdateSelection(itemModel);

                    var correspondingInterop = holders.SingleOrDefault(y => y.Identifier == itemModel.Identifier);
                    if (correspondingInterop != null)
                    {
                        correspondingInterop.ShowSelected = itemModel.ShowSelected;
                    }
                    itemModel.ItemSelected?.Invoke(itemModel);
                    pickerSheet!.ReloadData();

                    x.Item4?.Invoke(broker.SelectedItems);
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SearchablePickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Builds the holders the same way, but the searchable picker reports the chosen
                // holder rather than an index, so the item model is looked up again by Identifier.
                // Duplicate identifiers in Item2 make SingleOrDefault throw. The picker closes
                // after one choice.
                var holders = new List<RecyclerViewHolderModel>();
                x.Item2.ForEach(y => holders.Add(new RecyclerViewHolderModel
                {
                    Identifier = y.Identifier,
                    TitleText = y.Title,
                    DetailText = y.Subtitle,
                    Payload = y,
                    IsEnabled = y.IsEnabled,
                    LeftIcon = y.LeftSideImage,
                    LeftIconAlpha = y.LeftIconAlpha,
                    ShowSelected = y.ShowSelected
                }));

                var picker = new SearchFilterPickerListFragment(holders, x.Item1, x.Item3);
                picker.Present();
                picker.ItemSelected = y =>
                {
                    var itemModel = x.Item2.SingleOrDefault(a => a.Identifier == y.Item1.Identifier)!;
                    itemModel.ItemSelected?.Invoke(itemModel);
                    picker.Dismiss();
                };
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.SearchableMultipleSelectionPickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Preselection, focus and the broker are set up as in the non-searchable multiple
                // picker, except that Item5 receives the selection and Item6 the dismissal.
                var holders = new List<RecyclerViewHolderModel>();

                {
                    var i = 0;
                    x.Item2.ForEach(y =>
                    {
                        if (x.Item3 != null)
                        {
                            y.ShowSelected = x.Item3.Contains(i);
                        }

                        holders.Add(new RecyclerViewHolderModel
                        {
                            Identifier = y.Identifier,
                            TitleText = y.Title,
                            DetailText = y.Subtitle,
                            Payload = y,
                            IsEnabled = y.IsEnabled,
                            LeftIcon = y.LeftSideImage,
                            LeftIconAlpha = y.LeftIconAlpha,
                            ShowSelected = y.ShowSelected
                        });
                        i++;
                    });
                }

                var broker = new SheetBroker
                {
                    SourceItems = holders.ToArray(),
                    SelectedItems = x.Item2.Where(y => y.ShowSelected).ToArray(),
                    CaptionInfo = x.Item1,
                    InitiallyFocusedIndex = x.Item3.NotNullAndAny() ? x.Item3[0] : -1,
                    AllowsMultipleSelection = true,
                    SheetDismissed = x.Item6
                };

                var pickerSheet = new SearchFilterPickerListFragment(broker);
                pickerSheet.Present();
                // The tapped holder is matched back to its model by Identifier for the same reason
                // as in the single searchable picker.
                pickerSheet.ItemSelected = y =>
                {
                    var itemModel = x.Item2.SingleOrDefault(c => c.Identifier == y.Item1.Identifier)!;
                    broker.UpdateSelection(itemModel);

                    var correspondingInterop = holders.SingleOrDefault(a => a.Identifier == itemModel.Identifier);
                    if (correspondingInterop != null)
                    {
                        correspondingInterop.ShowSelected = itemModel.ShowSelected;
                    }

                    itemModel.ItemSelected?.Invoke(itemModel);
                    pickerSheet.ReloadData();

                    x.Item5?.Invoke(broker.SelectedItems);

                    // The sheet is dismissed only when the broker reports single selection.
                    if (!broker.AllowsMultipleSelection)
                    {
                        pickerSheet.Dismiss();
                    }
                };
            }));

        // Shows a picker whose title area carries an informational text box built from Item4. The
        // sheet is prepared rather than shown, so the extra view can be attached before Build.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.InformativePickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                var holders = new List<RecyclerViewHolderModel>();
                x.Item2.ForEach(y => holders.Add(new RecyclerViewHolderModel
                {
                    Identifier = y.Identifier,
                    TitleText = y.Title,
                    DetailText = y.Subtitle,
                    Payload = y,
                    IsEnabled = y.IsEnabled,
                    LeftIcon = y.LeftSideImage,
                    LeftIconAlpha = y.LeftIconAlpha,
                    ShowSelected = y.ShowSelected
                }));

                BottomSheetViewBase? sheet = null;
                // The first callback maps the chosen holder back to its model by Identifier. The
                // second readjusts the sheet for a hidden keyboard using the last detected
                // keyboard height.
                sheet = AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.PreparePickerList(Activity!, x.Item1, holders, x.Item3, false,
                    selected =>
                    {
                        var itemModel = x.Item2.SingleOrDefault(e => e.Identifier == selected.Item1.Identifier)!;
                        itemModel.ItemSelected?.Invoke(itemModel);
                    }, () => {
                        sheet!.AdjustForKeyboardVisibility(false, _keyboardDetectedHeight);
                    });

                var textView = new InfoBoxView(Activity!, false);
                var typeface = AppResources.GetFont(MontserratFontWeight.Regular);
                textView.Build();
                textView.ShowBoxed();
                textView.Label.AddAttributedText(x.Item4.Text, typeface, 14, StyleManager.AppColor.Black.Color);
                textView.Label.RenderAttributedText();
                // The text height is measured with the same 14 sp font, within the screen width
                // minus the box's horizontal gutter; adding the vertical gutter gives the space
                // reserved for the box. Text measured at 60 px in a box with 24 px of vertical
                // gutter reserves 84 px.
                var textHeight = x.Item4.Text.StringSize(14.Sp(), typeface, Screen.Width - textView.TotalHorizontalGutter).Height;
                sheet.TitleExtraView = textView;
                sheet.TitleExtraViewHeight = textHeight + textView.TotalVerticalGutter;

                // Build runs only after the extra view and its height are set, and the static
                // sheet is shown after that.
                sheet.Build();
                AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowStaticBottomSheet(Activity!);
            }));

        // Skip(1) drops the value WhenAnyValue emits on subscription, and later nulls return at
        // once, so only requests set after setup open the sheet. The year and numeric range
        // pickers below use the same guard.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.DateRangePickerSheetRequest)
            .Skip(1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (x == null)
                {
                    return;
                }

                var valuesChanged = false;
                var wasCancelled = false;

                // A missing start or end date becomes default(DateTime) before it is handed to the
                // sheet and used in the comparison below.
                var inputStartValue = x.Item1 ?? default;
                var inputEndValue = x.Item2 ?? default;

                // Without a caption in Item3, a fixed title is used.
                this.ShowDateRangePickerSheet(x.Item3 == null ? "Vælg start/slut dato" : x.Item3.Text, inputStartValue, inputEndValue, (dt1, dt2) =>
                    {
                        BaseViewModel?.OnDateRangePickerSheetValueChanged?.Invoke((dt1, dt2));

                        // valuesChanged compares dates only and ignores the time of day. An input
                        // start of 10:00 and a chosen 08:00 on the same day counts as unchanged;
                        // any day difference at either end counts as changed. Each change is
                        // compared against the original input, not the previous choice.
                        valuesChanged = dt1.Midnight().Ticks != inputStartValue.Midnight().Ticks || dt2.Midnight().Ticks != inputEndValue.Midnight().Ticks;
                    },
                    () =>
                    {
                        // On dismissal the view model first gets the dismiss callback, then the
                        // session result with the changed and cancelled flags gathered during the
                        // session.
                        BaseViewModel?.OnDateRangePickerSheetDismissed?.Invoke();
                        BaseViewModel?.OnPickerSheetSessionCompleted?.Invoke((valuesChanged, wasCancelled));
                    },
                    () => {
                        // The cancel callback only records the flag; the flag is reported when the
                        // sheet is dismissed.
                        wasCancelled = true;
                    });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.YearRangePickerSheetRequest)
            .Skip(1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (x == null)
                {
                    return;
                }
                // Years run downward from next year to 1900 inclusive, so the first entry is the
                // current year plus one. Both wheels use the same list, and Item1 and Item2
                // preselect the start and end.
                var items = new List<int>();
                for (var y = DateTime.Now.Year + 1; y >= 1900; y--)
                {
                    items.Add(y);
                }

                var config = new NumericRangePickerView.RequestConfiguration("Vælg startår", "Vælg slutår", items.ToArray(), items.ToArray(), x.Item1, x.Item2, TXT.Ok);

                this.ShowNumericRangePickerSheet(
                    config,
                    (startYear, endYear) =>
                    {
                        BaseViewModel?.OnYearRangePickerSheetValueChanged?.Invoke((startYear, endYear));
                    },
                    () =>
                    {
                        BaseViewModel?.OnYearRangePickerSheetDismissed?.Invoke();
                    });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.NumericRangePickerSheetRequest)
            .Skip(1)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (x == null)
                {
                    return;
                }

                this.ShowNumericRangePickerSheet(
                    x,
                    (startYear, endYear) =>
                    {
                        // The picker's NotChosenItemData marker becomes -1 for the view model, so
                        // a chosen start of 5 with an unchosen end arrives as (5, -1).
                        var r1 = startYear == NumericRangePickerView.NotChosenItemData ? -1 : startYear;
                        var r2 = endYear == NumericRangePickerView.NotChosenItemData ? -1 : endYear;
                        BaseViewModel?.OnNumericRangePickerSheetValueChanged?.Invoke((r1, r2));
                    },
                    () =>
                    {
                        BaseViewModel?.OnNumericRangePickerSheetDismissed?.Invoke();
                    });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.DatePickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // A missing initial date falls back to now through ValueOrNow, and the dismiss
                // callback carries whether the user cancelled. The time picker below reports into
                // the same two view-model callbacks.
                this.ShowDatePickerSheet(x.Title, x.InitialDateTime.ValueOrNow(), dt =>
                {
                    BaseViewModel?.OnDateTimePickerSheetValueChanged?.Invoke(dt);
                }, cancelled =>
                {
                    BaseViewModel?.OnDateTimePickerSheetDismissed?.Invoke(cancelled);
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.TimePickerSheetRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                this.ShowTimePickerSheet(x.Title, x.InitialDateTime.ValueOrNow(), dt =>
                {
                    BaseViewModel?.OnDateTimePickerSheetValueChanged?.Invoke(dt);
                }, cancelled =>
                {
                    BaseViewModel?.OnDateTimePickerSheetDismissed?.Invoke(cancelled);
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.FilterSheetRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // While a filter sheet is open, a new request updates its filter view in place
                // instead of opening a second sheet.
                if (_filterView != null)
                {
                    _filterView.Update(x);
                }
                else
                {
                    var sheetView = new SheetView(Context!, new SheetCaptionInfo(), x);
                    // On dismissal the request is told first. After 300 ms the filter view is
                    // disposed and the field cleared, and only then is FilterSheetDismissed
                    // called, so a request set in that callback opens a fresh sheet.
                    AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowView(Activity!, sheetView, async () => {
                        x.FilterSheetWillDismiss?.Invoke();
                        await Task.Delay(300);
                        _filterView!.Dispose();
                        _filterView = null;
                        x.FilterSheetDismissed?.Invoke();
                    });
                    // The field is filled from the newly shown sheet and stays set until the
                    // dismiss callback above clears it.
                    _filterView = sheetView.FilterView;
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ListReloadRequest).Where(x => x != null).ObserveOn(AppUtils.GetSynchronizationContext()).Subscribe(x =>
        {
            // Item1 is tried as a sectioned list first, then as a flat list. If it is neither, for
            // example null, the view model's current lists are reloaded, with sections preferred
            // over the flat list.
            var sectionList = x!.Value.Item1 as List<List<ListItemModel>>;
            if (sectionList != null)
            {
                RefreshRecyclerView(sectionList);
                return;
            }

            var itemList = x.Value.Item1 as List<ListItemModel>;
            if (itemList != null)
            {
                RefreshRecyclerView(itemList);
                return;
            }

            if (BaseViewModel?.SectionedListItems != null)
            {
                RefreshRecyclerView(BaseViewModel.SectionedListItems);
            }
            else if (BaseViewModel?.FlatListItems != null)
            {
                RefreshRecyclerView(BaseViewModel.FlatListItems);
            }
        }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ListEnableRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // false disables the recycler view and true enables it; null values never reach
                // this point.
                if (!x!.Value)
                {
                    RecyclerView?.Disable();
                }
                else
                {
                    RecyclerView?.Enable();
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.CloseViewRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Close, dismiss-keyboard and navigate-to-root requests carry no data that is
                // used; any non-null value triggers them.
                ClosePage();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.DismissKeyboardRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                DismissKeyboard();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.NavigateToRootRequest)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                NavigationUtils.PopToRoot(Context!);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.NavigationIdentifierRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Navigates only once NavigationUtils grants the identifier, which may require
                // logging in first. Item2 is passed as the "allow_modality" option.
                NavigationUtils.GrantNavigationOrLogin(x!.Value.Item1, () =>
                {
                    NavigationUtils.Navigate(x.Value.Item1, false, new Dictionary<string, object> { { "allow_modality", x.Value.Item2 } });
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PopLevelsRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                NavigationUtils.PopLevels(x!.Value.Item1, x.Value.Item2);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ScrollPageToTopRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnScrollPageToTopRequest (x!.Value);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ScrollContentToTopRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                OnScrollContentToTop (x!.Value);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ShowFloatingMenuRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Every non-null request shows the floating menu with false; the request's value
                // is not read.
                ShowFloatingMenu(false);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.HapticFeedbackRequest)
            .Where(x => x != HapticFeedbackTypes.None)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // None is filtered out as the idle value. Success, warning and error map to
                // confirm, long-press and reject feedback on the root layout, and any other value
                // does nothing.
                switch (x)
                {
                    case HapticFeedbackTypes.Success:
                        HapticUtils.ConfirmFeedback(_rootLayout!);
                        break;
                    case HapticFeedbackTypes.Warning:
                        HapticUtils.LongPressFeedback(_rootLayout!);
                        break;
                    case HapticFeedbackTypes.Error:
                        HapticUtils.RejectFeedback(_rootLayout!);
                        break;
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ListViewEditing)
            .SkipWhile(x => x == ListViewEditingMode.None)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ListRefreshUpdate)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The refresh receives the request's time range and direction, and the refresh
                // control ends when OnListRefresh calls back.
                OnListRefresh ((x.StartDateTime, x.EndDateTime), x.Direction, () =>
                {
                    EndRefreshControl ();
                });
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.TabBarBadgeValueUpdate)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // A page without a tab bar ignores badge updates.
                TabBar?.UpdateBadgeValue(x!.Item1, x.Item2);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.AnalyticsScreenTrackingInfo)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Screen views and events are logged through AnalyticsTracker with the fragment's
                // context.
                AnalyticsTracker.LogScreen(Context!, x!);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.AnalyticsEventTrackingInfo)
            .Where(x => x != null)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                AnalyticsTracker.LogEvent(Context!, x!.EventName, x.Parameters);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LoginRequest2)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // If a user is logged in, LoginRequest2 and LoginRequest1 run the logged-in action
                // at once; otherwise they show the login page, and only LoginRequest2 also passes
                // DestroyedAction. LoginRequest below always shows the login page.
                if (AuthorizationUtils.IsUserLoggedIn())
                {
                    x.LoggedInAction?.Invoke();
                }
                else
                {
                    LoginPresenter.Present(Activity!, x.LoggedInAction, x.DestroyedAction);
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LoginRequest1)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                if (AuthorizationUtils.IsUserLoggedIn())
                {
                    x.LoggedInAction?.Invoke();
                }
                else
                {
                    LoginPresenter.Present(Activity!, x.LoggedInAction);
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LoginRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                LoginPresenter.Present(Activity!, x.LoggedInAction);
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LoadingActivityRequest)
            .SkipWhile(x => !x.HasValue)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // SkipWhile drops the leading nulls, including the value emitted on subscription.
                // After the first value, null hides the loading view, and a value shows it with
                // Item1's color and Item3.
                if (!x.HasValue)
                {
                    HideLoadingActivity();
                }
                else
                {
                    ShowLoadingActivity(SafeView!, x.Value.Item1.NativeColor(), x.Value.Item3);
                }
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.OpenTeamCardRequest)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                BeginOpenTeamCard(x.Match, x.DeepLinkContacts, x.DeepLinkFormation, x.HOActivityId);
            }));

        // Push Notitications --->
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.ApplicationBadgeCountChange)
            .SkipWhile(x => x == int.MinValue)
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The unread count is adjusted by the change: 0 resets it, and any other value is
                // added to it. The result is clamped at 0, so a count of 3 with a change of -5
                // becomes 0. int.MinValue is the idle value skipped at the start.
                var value = GlobalApp.Instance.UnReadMessageAmount;
                if (x == 0)
                {
                    value = 0;
                }
                else
                {
                    value += x;
                }

                GlobalApp.Instance.UnReadMessageAmount = value.Clamp(0, int.MaxValue);
                SetNavigationBarMessageCenterButtonBadge(GlobalApp.Instance.UnReadMessageAmount);
            }));
        // Push Notitications <---

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.TutorialSlides)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The slides are copied into a list before TutorialActivity.Launch receives them.
                TutorialActivity.Launch(x.ToList());
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.PersonValidationDialogRequest)
            .Where(x => x.GetValueOrDefault())
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // Only a true value opens the dialog; null and false are filtered out.
                ShowPersonValidationDialog();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.UpdateFloatingMenu)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                UpdateFloatingMenu();
            }));

        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.UpdateDynamicButtons)
            .WhereNotNull()
            .ObserveOn(AppUtils.GetSynchronizationContext())
            .Subscribe(x =>
            {
                // The header buttons are rebuilt only when the page has a pager and its header is
                // a DynamicHeaderFragment.
                if (PagerController == null)
                {
                    return;
                }
                if (_headerFragment == null)
                {
                    return;
                }
                if (_headerFragment is DynamicHeaderFragment dynHeader)
                {
                    // The button group is looked up with the DynamicButtonsIdentifier of the
                    // fragment on the pager's current page. If that fragment is not a
                    // ReactiveFragmentBase, the buttons stay as they are.
                    var latestSourceFragment = PagerController.SourceFragments[PagerController.CurrentPageIndex] as ReactiveFragmentBase;
                    if (latestSourceFragment != null)
                    {
                        dynHeader.UpdateHeaderButtons(
                            [
                                BaseViewModel.GetButtonGroupConfiguration(latestSourceFragment.DynamicButtonsIdentifier)
                            ]);
                    }
                }
            }));
    }
}
