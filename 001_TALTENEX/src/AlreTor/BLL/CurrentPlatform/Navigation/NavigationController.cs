/*
 * Manages a stack of fragments shown in one container through a FragmentManager and draws a
 * navigation bar for whichever fragment is on top: a title, a back button and right-hand buttons,
 * placed into views found on the activity. PushFragment and ShowFragment commit transactions and
 * set CurrentFragment at once. The pop methods set a flag so that the BackStackChanged handler
 * added in Configure reads the new top fragment once the pop has run, then redraws the bar.
 * Controllers can be nested: a child copies its parent's back button, container and title
 * settings, and when the child's back stack empties it pauses itself and resumes the parent.
 * Resume and Pause track which controller owns the bar. BarButtonItem and BarTitleItem describe
 * the buttons and the title text written into the bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using AndroidX.Fragment.App;

using Newtonsoft.Json;

using Java.Lang;


using AlreTor.BLL.CurrentPlatform.Extensions;
using AlreTor.BLL.CurrentPlatform.Views;

using IOPath = System.IO.Path;
using AndroidView = Android.Views.View;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace AlreTor.BLL.CurrentPlatform.Navigation
{
    public class NavigationController
    {
        /// <summary>
        /// Global switch: when false, Configure, Resume, Pause and UpdateNavigationBar return at
        /// once; the push, show and pop methods do not check it.
        /// </summary>
        public static bool Enabled { get; set; } = true;

        /// <summary>
        /// Gives each instance a new GUID as ID; no FragmentManager is set here, so one of the
        /// Configure overloads must run before any push, show or IsAtRoot call.
        /// </summary>
        public NavigationController(Activity context)
        {
            ID = System.Guid.NewGuid().ToString();

            this.context = context;

           
        }

        /// <summary>
        /// With a null parent the controller is left unconfigured, and Configure must be called
        /// later.
        /// </summary>
        public NavigationController(Activity context, NavigationController parentNavigationController, FragmentManager fragmentManager) : this(context)
        {
            if (parentNavigationController != null)
            {

                Configure(parentNavigationController, fragmentManager);
            }

        }

        public static int DefaultNavigationController_BackButtonIconRes { get; set; }

        public static int DefaultNavigationController_BackButtonContainerID { get; set; }

        public static int DefaultNavigationController_FragmentContainerID { get; set; }

        public static int DefaultNavigationController_RightButtonsContainerID { get; set; }

        public static int DefaultNavigationController_BarTitleItemTextViewRes { get; set; }

        public string ID { get; private set; }


        public string Name { get; set; }

        public BarButtonItem BackButton { get; set; }

        public int FragmentContainerID { get; set; }

        public Fragment CurrentFragment { get; private set; }

        public FragmentManager FragmentManager { get; set; }

        public int RightBarButtonsContainerID { get; set; }

        public bool Active { get; private set; }

        public bool IsRootNavigationController { get; set; }

        /// <summary>
        /// True when the back stack is empty, which includes the state after ShowFragment, since it
        /// adds no back stack entry; a null FragmentManager throws here.
        /// </summary>
        public bool IsAtRoot { get { return FragmentManager.BackStackEntryCount == 0; } }

        public BarTitleItem RootBarTitleItem { get; set; }

        /// <summary>
        /// A null CurrentFragment gives null; a current fragment that is not a ReactiveFragmentBase
        /// throws InvalidCastException on the cast.
        /// </summary>
        public ReactiveFragmentBase CurrentReactiveFragmentBase
        {
            get
            {
                return (ReactiveFragmentBase)CurrentFragment;

            }
        }

        private Activity context;
        private NavigationController parentNavigationController;
        /// <summary>
        /// Set by the pop methods so that the next BackStackChanged event takes the new top
        /// fragment as CurrentFragment; pushes never set it, because ShowFragment assigns
        /// CurrentFragment directly.
        /// </summary>
        private bool popping;

        /// <summary>
        /// Each call adds another BackStackChanged handler to the given manager, so configuring
        /// twice against the same manager makes every stack change run the handler twice.
        /// </summary>
        public void Configure(BarButtonItem backButton, int fragmentContainerID, FragmentManager fragmentManager)
        {
            if (!Enabled)
            {
                return;
            }

            BackButton = backButton;
            FragmentContainerID = fragmentContainerID;
            FragmentManager = fragmentManager;

            FragmentManager.BackStackChanged += (sender, e) =>
            {
                System.Console.WriteLine("FragmentManager.BackStackChanged");

                System.Console.WriteLine("Stack size: " + FragmentManager.BackStackEntryCount.ToString());

                // Pops run after PopBackStack has returned, so CurrentFragment can only be updated
                // here, once the manager reports the change; the flag is cleared so later pushes
                // are not overwritten.
                if (popping)
                {
                    CurrentFragment = FragmentManager.TopFragment();

                    popping = false;
                }

                TraceCurrentFragment();

                UpdateNavigationBar();

                // Hands the bar back when a child's stack empties: for example, after a child pops
                // its only entry the count is 0, so the child clears its buttons and the parent
                // becomes Active and redraws.
                if (IsAtRoot)
                {
                    if (this.parentNavigationController != null)
                    {
                        Pause();
                        this.parentNavigationController.Resume();
                    }
                }
            };
        }


        public void Configure(NavigationController parentNavigationController, FragmentManager fragmentManager)
        {
            Configure(parentNavigationController, fragmentManager, null);
        }


        /// <summary>
        /// The parent must not be null, and its RootBarTitleItem must be set, because both are
        /// dereferenced here; the child reuses the parent's back button and fragment container, but
        /// with its own FragmentManager.
        /// </summary>
        public void Configure(NavigationController parentNavigationController, FragmentManager fragmentManager, string name)
        {
            if (!Enabled)
            {
                return;
            }

            this.parentNavigationController = parentNavigationController;

            Configure(parentNavigationController.BackButton, parentNavigationController.FragmentContainerID, fragmentManager);

            // A separate copy lets the child keep its own title values, but the copy still writes
            // into the same TextView as the parent's.
            RootBarTitleItem = BarTitleItem.Clone(parentNavigationController.RootBarTitleItem);

            RightBarButtonsContainerID = parentNavigationController.RightBarButtonsContainerID;

            Name = name;
        }


        /// <summary>
        /// Does nothing if already Active; otherwise it pauses only the direct parent, so that
        /// parent's buttons are cleared before this controller redraws the bar.
        /// </summary>
        public void Resume()
        {
            if (!Enabled)
            {
                return;
            }

            if (Active)
            { 
                return;
            }

            System.Console.WriteLine("Resuming " + this.Name);
            
            Android.Util.Log.Info("NavigationController", "Resuming " + this.Name);


            this.parentNavigationController?.Pause();

            Active = true;

            UpdateNavigationBar();
        }

        /// <summary>
        /// Clears both button containers but leaves the title text as it is; the controller that
        /// resumes next is expected to redraw.
        /// </summary>
        public void Pause()
        {
            if (!Enabled)
            {
                return;
            }

            if (!Active)
            { 
                return;
            }

            System.Console.WriteLine("Pausing " + this.Name);

            Android.Util.Log.Info("NavigationController", "Pausing " + this.Name);

            Active = false;

            ClearNavigationBarLeftButton();

            ClearNavigationBarRightButtons();
        }

        /// <summary>
        /// Chooses the source of the bar: the current fragment, if it is attached and has no child
        /// back stack entries; otherwise the root title, for a root controller; otherwise the
        /// parent's current fragment. For example, a root controller with two back stack entries
        /// and an attached top fragment shows that fragment's title and right buttons, plus a back
        /// button, because the count is not 0.
        /// </summary>
        private void UpdateNavigationBar()
        {
            if (!Enabled)
            {
                return;
            }

            if (FragmentManager == null)
            { 
                return;
            }

            // Both containers are emptied first, so a fragment without buttons leaves the bar
            // empty instead of showing the previous fragment's buttons.
            ClearNavigationBarLeftButton();

            ClearNavigationBarRightButtons();

            if ((CurrentFragment != null) && (CurrentReactiveFragmentBase.IsAttached) && (CurrentReactiveFragmentBase.ChildFragmentManager.BackStackEntryCount == 0))
            {
                CurrentReactiveFragmentBase.NavigationBarTitle?.Apply();

                ShowNavigationBarRightBarButtons(CurrentReactiveFragmentBase.NavigationBarRightButtons);

                if (!IsAtRoot)
                {
                    ShowNavigationBarLeftButton();
                }
            }
            else
            {
                if (IsRootNavigationController && (RootBarTitleItem != null))
                {
                    RootBarTitleItem.Apply();
                }
                else
                { 
                    // Reached when this controller has no drawable fragment of its own, so the bar
                    // mirrors the parent's current fragment; the back button depends on the
                    // parent's stack, not this one.
                    if (parentNavigationController?.CurrentFragment != null)
                    {
                        parentNavigationController.CurrentReactiveFragmentBase.NavigationBarTitle?.Apply();

                        ShowNavigationBarRightBarButtons(parentNavigationController.CurrentReactiveFragmentBase.NavigationBarRightButtons);

                        if (!parentNavigationController.IsAtRoot)
                        { 
                            ShowNavigationBarLeftButton();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The controller is linked to the fragment only when the fragment's Attached callback
        /// runs, not at push time; the push adds a back stack entry, so the back button can pop it.
        /// </summary>
        public void PushFragment(ReactiveFragmentBase fragment)
        {
            fragment.Attached = () => { fragment.NavigationController = this;  }; 

            ShowFragment(fragment, true);
        }

        /// <summary>
        /// The title is stored on the fragment before the transaction, so it is in place when the
        /// bar is redrawn at the end of ShowFragment.
        /// </summary>
        public void PushFragment(ReactiveFragmentBase fragment, string title)
        {
            fragment.Attached = () => { fragment.NavigationController = this; };

            fragment.NavigationBarTitleText = title;

            ShowFragment(fragment, true);
        }

        public void PushFragment(ReactiveFragmentBase fragment, ICharSequence title)
        {
            fragment.Attached = () => { fragment.NavigationController = this; };

            fragment.NavigationBarTitleTextFormatted = title;

            ShowFragment(fragment, true);
        }

        /// <summary>
        /// Shows without a back stack entry, so the previous fragment cannot be reached by popping,
        /// and IsAtRoot stays true if the stack was empty.
        /// </summary>
        public void ShowFragment(ReactiveFragmentBase fragment)
        {
            ShowFragment(fragment, false);
        }

        /// <summary>
        /// A fragment without a title receives a copy of RootBarTitleItem, which must then be
        /// non-null; a title with no TextView borrows the root title's view.
        /// </summary>
        private void ShowFragment(ReactiveFragmentBase fragment, bool addToBackStack)
        {
            System.Console.WriteLine("Showing " + this.Name);

            
            Android.Util.Log.Info("NavigationController", "Showing " + this.Name);

            if (fragment.NavigationBarTitle == null)
            {
                fragment.NavigationBarTitle = BarTitleItem.Clone(RootBarTitleItem);
            }

            if (fragment.NavigationBarTitle.TextView == null)
            {
                fragment.NavigationBarTitle.TextView = RootBarTitleItem.TextView;
            }

            string fragmentTag = null;

            FragmentTransaction transaction = FragmentManager.BeginTransaction();

            // The outgoing fragment is hidden, not removed, and its OnPause is called by hand,
            // since a hide does not pause a fragment.
            if (CurrentFragment != null)
            {
                transaction.Hide(CurrentFragment);
                CurrentFragment.OnPause();
            }

            // A fragment that is already added is shown again and gets OnShow; a new one is added
            // with its ID as tag, and that tag also names the back stack entry, so popping by name
            // can find it.
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
                fragment.OnShow();
            }
            else
            {
                fragmentTag = fragment.ID;
                transaction.Add(FragmentContainerID, fragment, fragmentTag);
            }


            // CommitAllowingStateLoss lets the commit go through even after the activity has saved
            // its state, at the cost of the change possibly being lost if that state is restored.
            if (addToBackStack)
            {
                transaction.AddToBackStack(fragmentTag).CommitAllowingStateLoss();
            }
            else
            {
                transaction.CommitAllowingStateLoss();
            }

            //IF FRAGMENT.NavigationController != NULL; THE FRAGMENT IS A CHILD FRAGMENT.
            //SET CurrentFragment TO <FRAGMENT.NavigationController.CurrentFragment> AS SOON /
            //AS THE FRAGMENT.NavigationController.CurrentFragment IS SET BY THE CHILD FRAGMENT MANAGER
            //OTHERWISE WE RUN INTO ISSUES WHEN THE USER PRESSES BACK BEFORE THE ONRESUME HAS COMPLETED.
            CurrentFragment = fragment.NavigationController?.CurrentFragment ?? fragment;

            UpdateNavigationBar();
        }

        /// <summary>
        /// Detaches the leaving fragment's buttons and controller link before the pop;
        /// CurrentFragment still points at it until the BackStackChanged handler sees the popping
        /// flag.
        /// </summary>
        public void PopFragment()
        {
            if (CurrentFragment != null)
            {
                CurrentReactiveFragmentBase.NavigationBarRightButtons = null;
                CurrentReactiveFragmentBase.NavigationController = null;
            }

            popping = true;
            FragmentManager.PopBackStack();
        }

        /// <summary>
        /// Pops back to and including the named entry: with entries named A, B, C, popping "B"
        /// removes both B and C, leaving A on top.
        /// </summary>
        private void PopFragment(string name)
        {
            if (CurrentFragment != null)
            {
                CurrentReactiveFragmentBase.NavigationBarRightButtons = null;
                CurrentReactiveFragmentBase.NavigationController = null;
            }

            popping = true;
            FragmentManager.PopBackStack(name, (int)PopBackStackFlags.Inclusive);
        }

        /// <summary>
        /// Removes every entry from index 1 up, keeping entry 0: with four entries (0 to 3),
        /// entries 1, 2 and 3 go and the count becomes 1. With one entry or fewer nothing is
        /// popped, yet the flag stays set until the next stack change.
        /// </summary>
        public void PopToRootFragment()
        { 
            popping = true;

            if (FragmentManager.BackStackEntryCount > 1)
            {
                FragmentManager.PopBackStack(FragmentManager.GetBackStackEntryAt(1).Name, (int)PopBackStackFlags.Inclusive);
            }
        }

        /// <summary>
        /// Pops by the ID of entry 0, inclusive, so the whole stack goes; CurrentFragment is nulled
        /// here without setting the popping flag, and the handler then finds the stack at root,
        /// which for a child passes control to the parent.
        /// </summary>
        public void ClearFragmentBackStack()
        {
            if (FragmentManager.BackStackEntryCount > 0)
            {
                var backStackEntryAt0 = FragmentManager.GetBackStackEntryAt(0);

                //THIS DESTROYS ALL THE STACK FRAGMENTS BUT DOES NOT SET NAVIGATION BARS
                FragmentManager.PopBackStack(backStackEntryAt0.Id, (int)PopBackStackFlags.Inclusive); 
                CurrentFragment = null;
            }
        }

        /// <summary>
        /// Runs only when the back button has a positive container ID; it builds a 50 by 50 touch
        /// area holding a 25 by 25 centred icon, whose click pops this controller's top fragment.
        /// </summary>
        private void ShowNavigationBarLeftButton()
        {

            if ((BackButton?.ContainerID ?? 0) > 0)
            {
                // Clearing first keeps repeated redraws from stacking several back buttons in the
                // container.
                ClearNavigationBarLeftButton();

                var navBarLeftButtonsContainer = GetNavBarLeftButtonsContainer();

                if (navBarLeftButtonsContainer == null)
                {
                    return;
                }

                var backButtonLayout = new RelativeLayout(context);

                backButtonLayout.SetRelativeLayoutParameters(50.Pixels(), 50.Pixels());

                var backButton = new ImageView(context);

                backButton.SetImageResource(BackButton.IconRes);

                backButtonLayout.AddView(backButton);

                backButton.SetRelativeLayoutParameters(25.Pixels(), 25.Pixels(),
                new LayoutRuleInfo(LayoutRules.CenterInParent));

                backButtonLayout.Click += delegate {
                    PopFragment();
                };

                navBarLeftButtonsContainer.AddView(backButtonLayout);

            }
        }

        /// <summary>
        /// With no current fragment, the item is stored only on a root controller; with a current
        /// fragment, the bar is redrawn from that fragment's own title instead.
        /// </summary>
        private void SetNavigationBarTitleItem(BarTitleItem item)
        {
            if (CurrentFragment == null)
            {
                if (IsRootNavigationController)
                {
                    RootBarTitleItem = item;
                }
            }
            else
            {
                UpdateNavigationBar();
            }
        }

        /// <summary>
        /// Returns null when no fragment is current.
        /// </summary>
        private BarTitleItem GetNavigationBarTitleItem()
        {
            if (CurrentFragment != null)
            {
                return CurrentReactiveFragmentBase.NavigationBarTitle;
            }

            return null;
        }

        /// <summary>
        /// All buttons go into the container named by the first button's ContainerID, in array
        /// order, each as a 50 by 50 area with a 25 by 25 centred icon; a null or empty array, or a
        /// container that is not found, adds nothing.
        /// </summary>
        private void ShowNavigationBarRightBarButtons(BarButtonItem[] buttons)
        {
            ClearNavigationBarRightButtons();

            var container = GetNavBarRightButtonsContainer(buttons);

            if (buttons.NotNullAndAny() && container != null)
            {

                int i = 0;

                List<RelativeLayout> buttonList = new List<RelativeLayout>();
                
                buttons.ForEach(x =>
                {
                    var barButton = new RelativeLayout(context);

                    barButton.SetRelativeLayoutParameters(50.Pixels(), 50.Pixels());


                    var barButtonImageView = new ImageView(context);

                    barButtonImageView.SetImageResource(x.IconRes);

                    barButton.AddView(barButtonImageView);

                    barButtonImageView.SetRelativeLayoutParameters(25.Pixels(), 25.Pixels(),
                      new LayoutRuleInfo(LayoutRules.CenterInParent));

                    // A new layout has no tag, so the tags come out as "_0", "_1" and so on, the
                    // third button getting "_2".
                    barButton.Tag = barButton.Tag?.ToString() + "_" + i;

                    barButton.Click += delegate
                    {
                        // An exception from a button's action is written to the console instead of
                        // propagating out of the click handler.
                        try
                        {
                            x.TouchAction?.Invoke();
                        }
                        catch (System.Exception ex)
                        { 
                            System.Console.WriteLine(ex.Message);
                        }
                    };

                    container.AddView(barButton);

                    buttonList.Add(barButton);

                    i = i + 1;
                });
            }
        }

        private RelativeLayout GetNavBarLeftButtonsContainer()
        {
            if (BackButton == null)
            {
                return null;
            }
            else
            { 
            return context.FindViewById<RelativeLayout>(BackButton.ContainerID);
            }
        }

        /// <summary>
        /// Picks the container that was used for the current fragment's buttons: the first button's
        /// container when it has any, otherwise RightBarButtonsContainerID.
        /// </summary>
        private LinearLayout GetNavBarRightButtonsContainer()
        {
            if (CurrentFragment == null || !CurrentReactiveFragmentBase.NavigationBarRightButtons.NotNullAndAny())
            {
                return context.FindViewById<LinearLayout>(RightBarButtonsContainerID);
            }
            else
            {
                return context.FindViewById<LinearLayout>(CurrentReactiveFragmentBase.NavigationBarRightButtons.First().ContainerID);
            }
        }

        /// <summary>
        /// Returns null for a null or empty array, so the caller adds no buttons.
        /// </summary>
        private LinearLayout GetNavBarRightButtonsContainer(BarButtonItem[] buttons)
        {
            if (!buttons.NotNullAndAny())
            {
                return null;
            }
            else
            {
                return context.FindViewById<LinearLayout>(buttons.First().ContainerID);
            }
        }

        /// <summary>
        /// Uses the same positive-ID test as ShowNavigationBarLeftButton, so a back button with
        /// ContainerID 0 is never drawn or cleared.
        /// </summary>
        private void ClearNavigationBarLeftButton()
        {
            if ((BackButton?.ContainerID ?? 0) > 0)
            { 

                var navBarLeftButtonsContainer = GetNavBarLeftButtonsContainer();

                if (navBarLeftButtonsContainer != null)
                {
                    navBarLeftButtonsContainer.RemoveAllViews();
                }
            }
        }

        /// <summary>
        /// Only the container chosen from the current fragment's state is emptied, so buttons in
        /// another container stay.
        /// </summary>
        private void ClearNavigationBarRightButtons()
        {
            var navBarRightButtonsContainer = GetNavBarRightButtonsContainer();

            if (navBarRightButtonsContainer != null)
            {
                navBarRightButtonsContainer.RemoveAllViews();
            }
        }

        /// <summary>
        /// Launches through the current fragment, not the activity, so Android routes any result to
        /// that fragment; with no current fragment the call is dropped.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (CurrentFragment == null)
            {
                return;
            }

            CurrentFragment.StartActivity(intent);
        }

        /// <summary>
        /// Same routing as StartActivity, but the result comes back to the current fragment with
        /// this request code; it is dropped when no fragment is current.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (CurrentFragment == null)
            {
                return;
            }

            CurrentFragment.StartActivityForResult(intent, requestCode);
        }

        public void StartActivityForResult(Intent intent, int requestCode, Bundle options)
        {
            if (CurrentFragment == null)
            {
                return;
            }

            CurrentFragment.StartActivityForResult(intent, requestCode, options);
        }

        /// <summary>
        /// Writes the current fragment's ID and title text to the console after each back stack
        /// change.
        /// </summary>
        private void TraceCurrentFragment()
        {
            if (CurrentFragment != null)
            { 
            (CurrentFragment as ReactiveFragmentBase).With(x => System.Console.WriteLine("CurrentFragment - ID: " + x.ID + " - NavigationControllerBarTitleValue : " + x.NavigationBarTitle?.Text));
            }
            else
            {
                System.Console.WriteLine("CurrentFragment is null");
            }
        }

    }


    /// <summary>
    /// Describes one bar button: an icon resource, the view ID of the container it is placed in,
    /// and the action run on click.
    /// </summary>
    public class BarButtonItem
    {
        public int IconRes { get; set; }

        public int ContainerID { get; set; }

        public Action TouchAction { get; set; }


        public BarButtonItem() { }


        public BarButtonItem(int iconRes, int containerID)
        {
            IconRes = iconRes;
            ContainerID = containerID;
        }

        public BarButtonItem(int iconRes, int containerID, Action touchAction)
        {
            IconRes = iconRes;
            ContainerID = containerID;
            TouchAction = touchAction;
        }

        /// <summary>
        /// Shallow copy: the clone shares the same TouchAction delegate; a null item throws.
        /// </summary>
        public static BarButtonItem Clone(BarButtonItem item)
        {
            return new BarButtonItem
            {
                IconRes = item.IconRes,
                ContainerID = item.ContainerID,
                TouchAction = item.TouchAction
            };
        }
    }


    /// <summary>
    /// Title for the bar; setting Text or TextFormatted writes to the TextView at once through
    /// Apply.
    /// </summary>
    public class BarTitleItem
    {
        public NavigationController Controller { get; internal set; }

        public TextView TextView { get; internal set; }

        private string text;

        public string Text { get { return text; } internal set { text = value; Apply(); } }

        private ICharSequence textFormatted;

        public ICharSequence TextFormatted { get { return textFormatted; } internal set { textFormatted = value; Apply(); } }

        public BarTitleItem() { }

        public BarTitleItem(TextView textView)
        {
            TextView = textView;
        }

        /// <summary>
        /// Writes the text straight to the view without storing it, so Text stays null and a later
        /// Apply leaves that text on the view.
        /// </summary>
        public BarTitleItem(TextView textView, string text)
        {
            TextView = textView;
            textView.Text = text;
        }

        /// <summary>
        /// TextFormatted takes precedence over Text; when both are null, or there is no TextView,
        /// the view is left unchanged.
        /// </summary>
        public void Apply()
        {
            if (TextView != null)
            { 
                if (TextFormatted != null)
                {
                    TextView.TextFormatted = TextFormatted;
                }
                else if (Text != null)
                {
                    TextView.Text = Text;
                }
            }
        }

        /// <summary>
        /// The copy shares the original's TextView and Controller; because TextView is assigned
        /// first in the initializer, setting Text and TextFormatted runs Apply and writes the title
        /// to that shared view during cloning. A null item throws.
        /// </summary>
        public static BarTitleItem Clone(BarTitleItem item)
        {
            return new BarTitleItem
            {
                Controller = item.Controller,
                TextView = item.TextView,
                Text = item.Text,
                TextFormatted = item.TextFormatted
            };
        }


    }

}
