/*
 * Runs a step-by-step editor for a match event: the public constructor builds the presented host
 * page, and in ViewDidLoad the host adds child pages made with the private constructor, each bound
 * to one editor step. The host and all its children share one EditViewInteraction object, which
 * carries the event, the report type and the Save and Exit callbacks. NextPage picks the next step
 * from the editor of the page being shown, the event type and the report type. It appends that
 * step as a child, puts the step's label in the header and subscribes to the child's NextPage
 * value, so a signal from the child advances the chain. When no further step applies, it calls
 * Save instead of adding a page.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using Java.Lang;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent;
public class MatchEventEditFragment : EditPageFragmentBase, IViewFor<MatchEventEditViewModel>
{
    ViewPager2 _pager;
    ViewPager2.OnPageChangeCallback _onPageChangeCallback;
    /// <summary>
    /// Typed view of BaseViewModel. The getter casts, so it throws InvalidCastException if the base
    /// holds any other view model type.
    /// </summary>
    public MatchEventEditViewModel ViewModel
    {
        get => (MatchEventEditViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }
    /// <summary>
    /// Explicit ReactiveUI IViewFor implementation that forwards to the typed property. Its setter
    /// casts, so a value of another type throws.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => this.ViewModel;
        set => this.ViewModel = (MatchEventEditViewModel)value;
    }

    /// <summary>
    /// Host constructor. The title and subtitle come from the interaction, and setting Editor to
    /// Pager is what makes ViewDidLoad start the chain of child steps.
    /// </summary>
    public MatchEventEditFragment(MatchEventEditViewModel.EditViewInteraction viewInteraction) : base(viewInteraction.ViewTitle, viewInteraction.ViewSubtitle)
    {
        PageBackgroundColor = StyleManager.AppColor.White.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
        Mode = PageMode.Presented;
        ReactiveInteractionEnabled = false;

        ViewModel = new MatchEventEditViewModel
        {
            Editor = MatchEventEditViewModel.Editors.Pager,
            ViewInteraction = viewInteraction
        };

        CloseButtonText = TXT.Cancel;
        AddUIFeature(UIFeature.PagerControl);
    }
    /// <summary>
    /// Child-step constructor, called only from NextPage. It passes no title because this page does
    /// not render its own page header. It shows a content header and a sectioned list for its
    /// single editor instead.
    /// </summary>
    private MatchEventEditFragment(MatchEventEditViewModel.EditViewInteraction viewInteraction, MatchEventEditViewModel.Editors editor) : base(null, null)
    {
        PageBackgroundColor = StyleManager.AppColor.White.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        Mode = PageMode.PagerChild;
        ReactiveInteractionEnabled = false;

        ViewModel = new MatchEventEditViewModel
        {
            Editor = editor,
            ViewInteraction = viewInteraction
        };
        AddUIFeature(UIFeature.SectionedListView);
        RenderPageHeader = false;
        RenderContentHeader = true;
    }

    public MatchEventEditFragment()
    {
        ReactiveInteractionEnabled = false;
    }
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // The host and its children share one ViewInteraction, so each fragment that loads
        // reassigns Exit, and the last one to load decides which page ClosePage acts on.
        ViewModel.ViewInteraction.Exit = () =>
        {
            ClosePage();
        };

        SetupRX();

        // Only the host starts the chain, because every child is built with a concrete step editor
        // rather than Pager.
        if (ViewModel.Editor == MatchEventEditViewModel.Editors.Pager)
        {
            NextPage();
        }
    }

    /// <summary>
    /// Advances the step sequence. For example, a Referee report of a yellow card runs TeamEvent,
    /// Person1, BookingMisconduct, MatchMinute and then Save. A Livescore yellow card runs
    /// TeamEvent, Person1 and then Save.
    /// </summary>
    private void NextPage()
    {
        MatchEventEditFragment editFragment = null;
        string viewSubtitle = "";
        // No non-null child yet means this is the first call. The first step is the interaction's
        // InitialEditor, or TeamEvent when that is Undefined.
        if (PagerSourceFragments.Where(x => x != null).NullOrEmpty())
        {
            var startEditor = ViewModel.ViewInteraction.InitialEditor != MatchEventEditViewModel.Editors.Undefined ? ViewModel.ViewInteraction.InitialEditor : MatchEventEditViewModel.Editors.TeamEvent;
            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, startEditor));
            viewSubtitle = GetInitialViewSubtitle();
        }
        else
        {
            // The next step depends on the editor of the page currently shown, read through
            // Pager.CurrentItem, and not on the last page that was added.
            var currentEditor = (PagerSourceFragments[Pager.CurrentItem] as MatchEventEditFragment).ViewModel.Editor;
            switch (currentEditor)
            {
                // Milestone events carry no people, so they go straight to the match minute.
                case MatchEventEditViewModel.Editors.MilestoneEvent:
                    AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                    viewSubtitle = "Kampminut";
                    break;
                case MatchEventEditViewModel.Editors.TeamEvent:
                    // This expects Event to be set by the time the team step advances, because its
                    // ID is read without a null check. GetInitialViewSubtitle is the place that
                    // handles a null Event.
                    var eventID = (MatchEventType)ViewModel.ViewInteraction.Event.ID;
                    switch (eventID)
                    {
                        case MatchEventType.LiveScore_Goal:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Målscorer";
                            break;
                        case MatchEventType.LiveScore_OwnGoal:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Selvmål";
                            break;
                        // All four penalty variants share the same shooter step and label.
                        case MatchEventType.LiveScore_Penalty:
                        case MatchEventType.LiveScore_PenaltyShootoutGoal:
                        case MatchEventType.LiveScore_PenaltyShootoutMiss:
                        case MatchEventType.LiveScore_PenaltyMiss:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Skytte";
                            break;
                        case MatchEventType.LiveScore_Substitution:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Skiftes ud";
                            break;
                        case MatchEventType.LiveScore_YellowCard:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Gult kort";
                            break;
                        case MatchEventType.LiveScore_SecondYellowCard:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "2. gule kort";
                            break;
                        case MatchEventType.LiveScore_RedCard:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person1));
                            viewSubtitle = "Rødt kort";
                            break;
                        // Any other event type needs no person and goes straight to the match
                        // minute.
                        default:
                            AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                            viewSubtitle = "Kampminut";
                            break;
                    }
                    break;
                case MatchEventEditViewModel.Editors.Person1:
                    // Only referee reports add a misconduct step after a booking. Every other type
                    // not listed here goes to the match minute.
                    if (ViewModel.ViewInteraction.ReportType == MatchEventReportType.Referee)
                    {
                        switch ((MatchEventType)ViewModel.ViewInteraction.Event.ID)
                        {
                            case MatchEventType.LiveScore_Goal:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person2));
                                viewSubtitle = "Assist";
                                break;
                            case MatchEventType.LiveScore_Substitution:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person2));
                                viewSubtitle = "Skiftes ind";
                                break;
                            // The three booking types share one misconduct step, which is then
                            // followed by the match minute.
                            case MatchEventType.LiveScore_YellowCard:
                            case MatchEventType.LiveScore_RedCard:
                            case MatchEventType.LiveScore_SecondYellowCard:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.BookingMisconduct));
                                viewSubtitle = "Forseelse";
                                break;
                            default:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                                viewSubtitle = "Kampminut";
                                break;
                        }
                    }
                    else
                    {
                        switch ((MatchEventType)ViewModel.ViewInteraction.Event.ID)
                        {
                            case MatchEventType.LiveScore_Goal:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person2));
                                viewSubtitle = "Assist";
                                break;
                            case MatchEventType.LiveScore_Substitution:
                                AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.Person2));
                                viewSubtitle = "Skiftes ind";
                                break;
                            // Outside referee reports, a Livescore event with a single person is
                            // saved right after Person1, skipping the minute. Other report types
                            // still ask for the minute.
                            default:
                                if (ViewModel.ViewInteraction.ReportType == MatchEventReportType.Livescore)
                                {
                                    ViewModel.ViewInteraction.Save?.Invoke(ViewModel.ViewInteraction);
                                }
                                else
                                {
                                    AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                                    viewSubtitle = "Kampminut";
                                }
                                break;
                        }
                    }
                    break;
                // Person2 is the last person step, so it leads to the same choice: Livescore saves
                // now and other report types add the match minute.
                case MatchEventEditViewModel.Editors.Person2:
                    if (ViewModel.ViewInteraction.ReportType == MatchEventReportType.Livescore)
                    {
                        ViewModel.ViewInteraction.Save?.Invoke(ViewModel.ViewInteraction);
                    }
                    else
                    {
                        AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                        viewSubtitle = "Kampminut";
                    }
                    break;
                // After the misconduct step, the minute is the only remaining input.
                case MatchEventEditViewModel.Editors.BookingMisconduct:
                    AddPagerChild(editFragment = new MatchEventEditFragment(ViewModel.ViewInteraction, MatchEventEditViewModel.Editors.MatchMinute));
                    viewSubtitle = "Kampminut";
                    break;
                // The match minute is always the final step, so it saves and adds no page.
                case MatchEventEditViewModel.Editors.MatchMinute:
                    ViewModel.ViewInteraction.Save?.Invoke(ViewModel.ViewInteraction);
                    break;
            }
        }

        // editFragment stays null when the branch called Save. In that case the header is left
        // unchanged and no new subscription is made.
        if (editFragment != null)
        {
            // The host's header summary names the step that was just added, such as the shooter or
            // assist step.
            PageHeader.ViewModel.ViewSummary = viewSubtitle;

            // Only non-null NextPage values advance the chain. Each one is observed on the current
            // synchronization context so that NextPage touches the UI there. Each child gets its
            // own subscription, and the next step is computed from whichever page is current when
            // the signal arrives.
            valueObservables.Add(editFragment.ViewModel.WhenAnyValue(vm => vm.NextPage).Where(x => x.HasValue).ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(x => NextPage()));
        }
    }
    /// <summary>
    /// Label for the first added step when the host starts. It returns Vælg while no event is
    /// chosen and an empty string for event types that have no person step here. Its labels match
    /// those used in NextPage's TeamEvent branch.
    /// </summary>
    private string GetInitialViewSubtitle()
    {
        if (ViewModel.ViewInteraction.Event == null)
        {
            return "Vælg";
        }
        
        switch ((MatchEventType)ViewModel.ViewInteraction.Event.ID)
        {
            case MatchEventType.LiveScore_Goal: return "Målscorer";
            case MatchEventType.LiveScore_OwnGoal: return "Selvmål";
            case MatchEventType.LiveScore_Penalty:
            case MatchEventType.LiveScore_PenaltyMiss: return "Skytte";
            case MatchEventType.LiveScore_Substitution: return "Skiftes ud";
            case MatchEventType.LiveScore_YellowCard: return "Gult kort";
            case MatchEventType.LiveScore_SecondYellowCard: return "2. gule kort";
            case MatchEventType.LiveScore_RedCard: return "Rødt kort";
            default: return "";
        }
    }

}
