/*
 * Shows a top-anchored popup menu as a dialog fragment that slides down while fading in, and
 * reports what the user picked. ContextMenu builds one ContextMenuItem row per item in its view
 * model and turns taps on enabled rows into the view model's SelectedItem. A reactive subscription
 * on SelectedItem runs the exit animation, dismisses the dialog, and then raises ItemSelected and
 * runs the item's own action. A tap on the surrounding area dismisses the menu without a
 * selection. Dismissed fires last in both cases, from a delayed main-thread callback.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform.Animation;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu
{
    /// <summary>
    /// Dialog fragment that also acts as the view model's IContextMenu, so the view model is given
    /// a reference to this menu when it is constructed.
    /// </summary>
    public class ContextMenu : ReactiveFragmentBase, ContextMenuViewModel.IContextMenu, IViewFor<ContextMenuViewModel>
    {
        #region Properties
        public ContextMenuViewModel ViewModel { get; set; }
        /// <summary>
        /// Non-generic IViewFor access casts to ContextMenuViewModel, so assigning any other type
        /// throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (ContextMenuViewModel)value; }

        public bool IsOpen { get; private set; } = false;
        #endregion

        #region Views
        LinearLayout _dialogView;
        #endregion

        #region EventHandlers
        public event EventHandler<ContextMenuItemSelectedEventArgs> ItemSelected;
        public event EventHandler<ContextMenuDismissedEventArgs> Dismissed;
        public event EventHandler<EventArgs> Cancelled;
        #endregion

        #region Methods
        protected override void SetupRXValueObservables()
        {
            // SelectedItem is reset to null after each selection is handled, and the null filter
            // keeps that reset from starting a second dismissal.
            ViewModel.WhenAnyValue(vm => vm.SelectedItem).Where(x => x != null).Subscribe(x =>
            {
                // The callback runs only after the exit animation and Dismiss, inside
                // BeginDismiss's delayed post. Listeners of ItemSelected therefore see the menu
                // already closed.
                BeginDismiss(() =>
                {
                    ItemSelected?.Invoke(this, new ContextMenuItemSelectedEventArgs(x));
                    x.SelectAction?.Invoke();
                    // The reset happens inside the dismissed action. BeginDismiss reads
                    // SelectedItem before calling that action, so Dismissed still receives the
                    // chosen item.
                    ViewModel.SelectedItem = null;
                });
            });
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Vertical top margin of the menu panel while hidden. The entry animation moves the panel
        /// from 30 px above the window top to 60 px below it, and the exit animation reverses this.
        /// </summary>
        private int startPositionY = -30.Px();
        private int endPositionY = 60.Px();
        /// <summary>
        /// Chosen once in the constructors. A light or missing background colour gives
        /// BackgroundGray, and only a background whose average colour is dark gives DeepRed.
        /// </summary>
        private Color _backgroundColor;
        #endregion

        #region Constructor
        public ContextMenu(BLL.ViewContext viewContext)
        {
            // Each constructor makes the fragment show as a dialog without a title bar. It then
            // creates the view model around this instance, with either a view context or an
            // explicit item list.
            IsDialog = true;
            SetStyle((int)Android.App.DialogFragmentStyle.NoTitle, Resource.Style.DialogStyle);
            ViewModel = new ContextMenuViewModel(this, viewContext);
            _backgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        }

        public ContextMenu(List<ContextMenuViewModel.ItemViewModel> items)
        {
            IsDialog = true;
            SetStyle((int)Android.App.DialogFragmentStyle.NoTitle, Resource.Style.DialogStyle);
            ViewModel = new ContextMenuViewModel(this, items);
            _backgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        }

        public ContextMenu(BLL.ViewContext viewContext, Android.Graphics.Color backgroundColor)
        {
            IsDialog = true;
            SetStyle((int)Android.App.DialogFragmentStyle.NoTitle, Resource.Style.DialogStyle);
            ViewModel = new ContextMenuViewModel(this, viewContext);
            _backgroundColor = backgroundColor.AverageColorIsDark() ? StyleManager.AppColor.DeepRed.Color : StyleManager.AppColor.BackgroundGray.Color;
        }

        public ContextMenu(List<ContextMenuViewModel.ItemViewModel> items, Android.Graphics.Color backgroundColor)
        {
            IsDialog = true;
            SetStyle((int)Android.App.DialogFragmentStyle.NoTitle, Resource.Style.DialogStyle);
            ViewModel = new ContextMenuViewModel(this, items);
            _backgroundColor = backgroundColor.AverageColorIsDark() ? StyleManager.AppColor.DeepRed.Color : StyleManager.AppColor.BackgroundGray.Color;
        }


        /// <summary>
        /// Sets nothing, so ViewModel stays null. OnViewCreated, SetupRXValueObservables and
        /// BeginDismiss all read ViewModel, so it has to be assigned before the view is created.
        /// </summary>
        public ContextMenu() { }
        #endregion

        #region Fragment Lifecycle
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The full-window root catches taps outside the menu panel and dismisses with no
            // action. The resulting Dismissed event reports DismissActionSupplied as false.
            RelativeLayout layout = new RelativeLayout(Context);

            layout.Click += (s, e) => { BeginDismiss(null); };

            _dialogView = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            layout.Add(_dialogView);
            // The panel starts invisible at the hidden offset. EnterAnimation later fades and
            // moves it into place.
            _dialogView.Alpha = 0;
            _dialogView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), startPositionY, 10.Px(), 0));
            _dialogView.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, 2.Px(), 10.Px());


            // The dialog window is pinned to the top, dims what is behind it by 20 percent, and
            // draws behind the system bars with a transparent status bar.
            WindowManagerLayoutParams wmlp = Dialog.Window.Attributes;
            wmlp.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.DimBehind;
            wmlp.DimAmount = 0.2f;
            wmlp.Gravity = GravityFlags.Top;

            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(StyleManager.AppColor.Transparent.Color));
            // The window spans the screen height minus the status bar height, so the root layout
            // covers everything below the status bar.
            Dialog.Window.SetLayout(LP.MatchParent, Screen.Height - AlreTor.BLL.CurrentPlatform.Helpers.DisplayHelper.SharedInstance.StatusBarHeight);
            Dialog.Window.SetStatusBarColor(StyleManager.AppColor.Transparent.Color);

            return layout;
        }

        public async override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // One row is added per item, in list order. Each row gets its ViewModel before Build,
            // because Build reads the subtitle and the checked state from it.
            ViewModel.Items.ForEach(x =>
            {
                ContextMenuItem item = new ContextMenuItem(Context, x.Title, x.Icon) { ViewModel = x };
                _dialogView.Add(item);
                item.SetLinearLayoutParameters(LP.MatchParent, 58.Px());
                item.Build();
                // SetEnabled must follow Build, because it changes the alpha of the icon and label
                // that Build creates.
                item.SetEnabled(x.Enabled);
                // Disabled rows still receive clicks, but the IsEnabled check stops them from
                // setting SelectedItem.
                item.Click += (sender, e) => { if ((sender as ContextMenuItem).IsEnabled) ViewModel.SelectedItem = (sender as ContextMenuItem).ViewModel; };
            });

            //wait until the animations are ready to play
            await System.Threading.Tasks.Task.Delay(30);

            // SetupRX runs after the entry animation starts, so selection handling is only wired
            // once the rows exist and the menu is appearing.
            EnterAnimation();
            SetupRX();
        }

        /// <summary>
        /// Alpha fades to 1 while a 200 ms delayed transition animates the margin change from
        /// startPositionY to endPositionY. Nothing happens if the panel has no RelativeLayout
        /// parent.
        /// </summary>
        private void EnterAnimation()
        {
            (_dialogView.Parent as RelativeLayout).With(x =>
            {
                _dialogView.FadeAlphaTo(1);
                x.BeginDelayedTransition(200);
                _dialogView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), endPositionY, 10.Px(), 0));
            });
        }

        /// <summary>
        /// Mirrors EnterAnimation back to the hidden offset and alpha 0. It returns the transition
        /// length in milliseconds so the caller can wait for it to finish.
        /// </summary>
        private int ExitAnimation()
        {
            (_dialogView.Parent as RelativeLayout).With(x =>
            {
                _dialogView.FadeAlphaTo(0);
                x.BeginDelayedTransition(200);
                _dialogView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), startPositionY, 10.Px(), 0));
            });

            // This value must stay in step with the BeginDelayedTransition duration above.
            // Otherwise Dismiss would cut the animation short or leave a pause after it.
            return 200;
        }
        

        /// <summary>
        /// Uses the current activity's support fragment manager under a fixed tag. It assumes that
        /// activity is an AppCompatActivity; any other activity type becomes null here. The method
        /// always returns true.
        /// </summary>
        public bool Show()
        {
            this.Show(((AlreTor.BLL.CurrentPlatform.SSApplication.CurrentActivity as AndroidX.AppCompat.App.AppCompatActivity)).SupportFragmentManager, "ContextMenu_Tag");
            return true;
        }

        /// <summary>
        /// Runs in a fixed order: exit animation, wait for its reported duration, dismiss the
        /// dialog, then after another 250 ms on the main looper run the supplied action and raise
        /// Dismissed.
        /// </summary>
        public async void BeginDismiss(Action dismissedAction)
        {
            await System.Threading.Tasks.Task.Delay(ExitAnimation());
            Dismiss();
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                // Captured before dismissedAction runs, because the selection action resets
                // SelectedItem to null.
                var selectedItem = ViewModel.SelectedItem;
                dismissedAction?.Invoke();
                // Delayed is always true from this path. DismissActionSupplied is true only when a
                // callback was passed, which is the item-selection path.
                Dismissed?.Invoke(this, new ContextMenuDismissedEventArgs(delayed: true, dismissedAction != null, selectedItem));
                IsOpen = false;
            }, 250);
        }
        #endregion
    }

    /// <summary>
    /// Carries the outcome of a dismissal. SelectedItem is null when the menu was closed by tapping
    /// outside it.
    /// </summary>
    public class ContextMenuDismissedEventArgs : EventArgs
    {
        public bool Delayed { get; private set; }

        public bool DismissActionSupplied { get; private set; }

        public Fodbold.BLL.ViewModels.ContextMenuViewModel.ItemViewModel SelectedItem { get; private set; }

        public ContextMenuDismissedEventArgs(bool delayed, bool dismissActionSupplied, Fodbold.BLL.ViewModels.ContextMenuViewModel.ItemViewModel selectedItem)
        {
            Delayed = delayed;
            DismissActionSupplied = dismissActionSupplied;
            SelectedItem = selectedItem;
        }
    }

    /// <summary>
    /// One menu row: a tinted icon on the left, a title with an optional smaller subtitle, and a
    /// faint one-pixel separator along the bottom.
    /// </summary>
    public class ContextMenuItem : RelativeLayout
    {
        #region Enums
        public enum TitleTextAlignmentMode
        {
            Left,
            Center,
            CenterRelativeToIcon,
            Right,
            AdjustedRelativeToIcon
        }

        public enum SpinnerAlignment
        {
            Left,
            Center,
            Right
        }

        public const int DEFAULT_TITLE_FONTSIZE = 14;
        public const int DEFAULT_HEIGHT = 58;
        #endregion

        #region Private Variables
        private string title;
        private int titleFontSize;
        private Controls.FDK.FDKLabel label;
        private BLL.IconType icon;
        private ImageView iconImageView;
        private ImageView checkedIconImageView;

        public Fodbold.BLL.ViewModels.ContextMenuViewModel.ItemViewModel ViewModel { get; set; }

        public bool IsEnabled { get; private set; }

        private Android.Graphics.Color _tintColor;
        #endregion

        #region Constructor
        public ContextMenuItem(Context context, string title, BLL.IconType icon) : this(context, title, titleFontSize: 13, icon)
        {

        }

        /// <summary>
        /// Only stores the values and the black tint. No child views exist until Build is called.
        /// </summary>
        public ContextMenuItem(Context context, string title, int titleFontSize, BLL.IconType icon) : base(context)
        {
            this.title = title;
            this.titleFontSize = DEFAULT_TITLE_FONTSIZE;
            this.icon = icon;
            _tintColor = StyleManager.AppColor.FootballBlack.Color;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Requires ViewModel to be set first and must be called once before SetEnabled. It creates
        /// the icon view, label and separator and adds them to this row.
        /// </summary>
        public void Build()
        {
            int iconSize = 24.Px();

            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

            iconImageView = new ImageView(Context) { Alpha = 0.5f };
            iconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
            this.AddView(iconImageView);
            iconImageView.SetRelativeLayoutParameters(iconSize, iconSize, new Margins(8.Pixels(), 0, 0, 0), new LayoutRuleInfo(LayoutRules.CenterVertical));
            // Called after iconImageView exists; SetIcon returns early if it runs before that.
            SetIcon(icon);

            label = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context, StyleManager.AppFont.Regular(), titleFontSize);

            var titleString = new SpannableTextBuilder();
            titleString.Append(title, TALTENEX.Fodbold.Droid.AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(StyleManager.AppFont.Medium()), new Android.Text.Style.ForegroundColorSpan(_tintColor));

            // With a visible subtitle, the label becomes two lines: the title in medium weight,
            // then the subtitle in light weight at 0.85 of the title size, with line spacing
            // raised to 1.15.
            if (ViewModel.Subtitle.HasVisibleCharacters())
            {
                label.SetLineSpacingMultiplier(1.15f);
                titleString.AppendNewLine();
                titleString.Append(ViewModel.Subtitle, TALTENEX.Fodbold.Droid.AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(StyleManager.AppFont.Light()), new Android.Text.Style.ForegroundColorSpan(_tintColor), new Android.Text.Style.RelativeSizeSpan(0.85f));
            }

            label.TextFormatted = titleString.Build();
            this.AddView(label);
            // The left margin keeps the text clear of the icon. The right margin is widened from 5
            // to 40 when the item is checked.
            label.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(38.Pixels(), 0, ViewModel.Checked ? 40.Pixels(): 5.Pixels(), 0), new LayoutRuleInfo(LayoutRules.CenterVertical));

            FrameLayout seperator = new FrameLayout(Context) { Alpha = 0.1f };
            seperator.SetBackgroundColor(StyleManager.AppColor.FootballBlack.Color);
            this.AddView(seperator);
            // The separator is a 1 px black strip at alpha 0.1, pinned to the row's bottom edge.
            seperator.SetRelativeLayoutParameters(LP.MatchParent, 1.Pixels(), new LayoutRuleInfo(LayoutRules.AlignParentBottom));
        }

        /// <summary>
        /// Maps each known icon type to a drawable resource name tinted with the row's tint colour.
        /// Any unlisted type clears the image, leaving an empty icon slot.
        /// </summary>
        private void SetIcon(BLL.IconType i)
        {
            if(iconImageView == null)
            {
                return;
            }

            switch (i)
            {
                case BLL.IconType.ChevronRight:
                    iconImageView.SetResourceImageWithTint("ic_chevron_right_white_36pt", _tintColor); 
                    break;
                case BLL.IconType.Checkmark:
                    iconImageView.SetResourceImageWithTint("ic_check_circle_white_48pt", _tintColor); 
                    break;
                case BLL.IconType.Settings:
                    iconImageView.SetResourceImageWithTint("Settings_80", _tintColor); 
                    break;
                case BLL.IconType.Add:
                    iconImageView.SetResourceImageWithTint("ic_add_white_36pt", _tintColor);
                    break;
                case BLL.IconType.Notifications_Outline:
                    iconImageView.SetResourceImageWithTint("ic_notifications_none_36pt", _tintColor); 
                    break;
                case BLL.IconType.Calendar:
                    iconImageView.SetResourceImageWithTint("MO_Calendar_80", _tintColor); 
                    break;
                case BLL.IconType.CalendarAdd:
                    iconImageView.SetResourceImageWithTint("MO_Calendar_Add_80", _tintColor);
                    break;
                case BLL.IconType.Help_Outline: 
                    iconImageView.SetResourceImageWithTint("Info_80", _tintColor); 
                    break;
                case BLL.IconType.Instructor: 
                    iconImageView.SetResourceImageWithTint("Instructor_80", _tintColor); 
                    break;
                case BLL.IconType.Share: 
                    iconImageView.SetResourceImageWithTint("Share_48", _tintColor); 
                    break;
                case BLL.IconType.Pencil: 
                    iconImageView.SetResourceImageWithTint("Pencil_80", _tintColor); 
                    break;
                case BLL.IconType.Message: 
                    iconImageView.SetResourceImageWithTint("MessageSettings_80", _tintColor); 
                    break;
                case BLL.IconType.Envelope: 
                    iconImageView.SetResourceImageWithTint("ic_unread_36pt", _tintColor); 
                    break;
                case BLL.IconType.Archive: 
                    iconImageView.SetResourceImageWithTint("ic_archive_36pt", _tintColor); 
                    break;
                case BLL.IconType.Unarchive: 
                    iconImageView.SetResourceImageWithTint("ic_unarchive_36pt", _tintColor); 
                    break;
                case BLL.IconType.Delete: 
                    iconImageView.SetResourceImageWithTint("RecycleBin_80", _tintColor); 
                    break;
                case BLL.IconType.Sort: 
                    iconImageView.SetResourceImageWithTint("ic_sort_36pt", _tintColor); 
                    break;
                case BLL.IconType.Reply: 
                    iconImageView.SetResourceImageWithTint("Reply_80", _tintColor); 
                    break;
                case BLL.IconType.Team: 
                    iconImageView.SetResourceImageWithTint("MO_Team_80", _tintColor); 
                    break;
                case BLL.IconType.MagnifierGlass:
                    iconImageView.SetResourceImageWithTint("MO_Search_80", _tintColor); 
                    break;
                case BLL.IconType.Football:
                    iconImageView.SetResourceImageWithTint("MO_Ball_80", _tintColor); 
                    break;
                default:iconImageView.SetImageDrawable(null); break;
            }
        }

        /// <summary>
        /// For example, disabling sets the icon alpha from 0.5 to 0.2 and the label alpha from 1 to
        /// 0.35. ContextMenu reads IsEnabled to ignore taps on disabled rows.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            iconImageView.Alpha = enabled ? 0.5f : 0.2f;
            label.Alpha = enabled ? 1f : 0.35f;
            IsEnabled = enabled;
        }
        #endregion
    }

    /// <summary>
    /// Raised by ContextMenu after dismissal with the item whose tap set SelectedItem.
    /// </summary>
    public class ContextMenuItemSelectedEventArgs : EventArgs
    {
        public Fodbold.BLL.ViewModels.ContextMenuViewModel.ItemViewModel Item { get; private set; }

        public ContextMenuItemSelectedEventArgs(Fodbold.BLL.ViewModels.ContextMenuViewModel.ItemViewModel item)
        {
            Item = item;
        }
    }
}
