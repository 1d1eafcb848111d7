/*
 * Builds the screen for writing or editing a club news item and keeps its form in step with a
 * ClubCMSComposerViewModel. The constructor creates two view models: a header view model for the
 * page header, and the composer view model that holds the WorkingItem being edited. ViewDidLoad
 * asks the header view model to load its header items. When those items arrive, InitView installs
 * a FlexibleDataSource, and its GetBottom creates the scroll view, builds the whole form in
 * RevealPageCoreElements and starts loading the news info that enables the dropdowns. Publishing
 * reads the rich-text body first and then runs the Publish command; a successful PublishResult
 * posts a message that pops the back stack. Image editing happens in a pushed
 * ClubCMSComposerImageFragment that shares the same view model, and OnResume copies its result
 * back into the form.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.Utilities;
using AlreTor.RichTextEditor;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubCMS.Composer
{
    public class ClubCMSComposerFragment : FragmentBase, IViewFor<ClubCMSComposerViewModel>
    {
        #region Members
        
        private FDKTextField _headlineField;
        private FDKTextField _authorField;
        private FDKTextField _leadTextField;
        private FDKTextField _imageTextField;
        private DropdownButton _categoriesDropDownControlView;
        private DropdownButton _folderDropDownControlView;
        private FDKButton _publishButton;
        private FDKButton _saveButton;
        
        private EditorItemView _mainContentView;
        private RichTextEditorView _mainContentEditor;
        
        private SSConstraintLayout _imageViewContainer;
        private ImageView _imageView;
        private ImageView _imageViewAddIcon;
        private FDKButton _imageEditButton, _imageDeleteButton;
        
        /// <summary>
        /// Width of the image area: the screen width minus the inner spacing and the outer padding
        /// on both sides. For example, a 1080 px screen with 20 px spacing and 30 px padding gives
        /// 1080 - 40 - 60 = 980 px. It sets the image container's width and is the target width
        /// when DisplayImage scales a bitmap.
        /// </summary>
        private readonly int ImageWidth = Screen.Width - 2 * StyleManager.Dimension.TileInnerSpacing - 2 * StyleManager.Dimension.TileOuterPadding;
        /// <summary>
        /// Created in the constructor. Its PageHeaderItems triggers InitView, and
        /// FlexibleDataSource.GetHeader reads its header items and non-header configuration items.
        /// </summary>
        private ClubCMSComposerParentViewModel _headerViewModel;
        /// <summary>
        /// Set only by OpenImagePicker. OnResume treats a non-null value as "returning from the
        /// image screen", reloads the image and caption, and then clears it so later resumes skip
        /// that step.
        /// </summary>
        private ClubCMSComposerImageFragment _cMSNewsComposeImageParentFragment;
        /// <summary>
        /// Rounded white card created in RevealPageCoreElements. Every form control is stacked into
        /// it in screen order, so the order of the AddStackedSubview calls is the visual order.
        /// </summary>
        private NestedScrollViewExtended _innerContentView;
        
        #endregion
        
        #region Basic setup
        
        /// <summary>
        /// Stored in the base class's BaseViewModel and cast on every read, so a view model of
        /// another type fails with an InvalidCastException rather than returning null.
        /// </summary>
        public ClubCMSComposerViewModel ViewModel
        {
            get => (ClubCMSComposerViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCMSComposerViewModel)value;
        }
        
        /// <summary>
        /// Each subscription is added to valueObservables, which OnPause unsubscribes. Each uses
        /// ObserveOn with the SynchronizationContext current at subscription time, so handlers that
        /// touch views run on that context rather than on the thread that raised the change.
        /// </summary>
        protected override void SetupRXValueObservables() {
            base.SetupRXValueObservables();

            // Any sender of "DismissCMSNewsComposer", including the PublishResult handler below,
            // closes this composer by popping the activity's fragment back stack.
            valueObservables.Add(
                MessageBus.Current.Listen<object>("DismissCMSNewsComposer")
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(c =>
                    {
                        Activity.SupportFragmentManager.PopBackStack();
                    })
            );

            // SkipWhile drops only the leading nulls while the header items load. After the first
            // non-null list, every later change of PageHeaderItems runs InitView again.
            valueObservables.Add(
                _headerViewModel
                    .WhenAnyValue(vm => vm.PageHeaderItems)
                    .SkipWhile(x => x is null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        InitView();
                    })
            );

            // Mirrors IsBusyPublishing into the generic IsBusy flag. The leading false values are
            // skipped, so IsBusy is left alone until a publish first starts; from then on both
            // true and false are copied.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsBusyPublishing)
                   .SkipWhile(x => x == false)
                   .ObserveOn(SynchronizationContext.Current)
                   .Subscribe(x =>
                   {
                       if (x == true)
                       {
                           ViewModel.IsBusy = true;
                       }
                       else
                       {
                           ViewModel.IsBusy = false;
                       }
                   })
            );
            
            // The category and folder dropdowns are enabled once the news info has loaded.
            // GetBottom starts that load through GetClubCMSNewsInfo.
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.NewsInfo)
                    .SkipWhile(x => x is null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        _categoriesDropDownControlView.Enable();
                        _folderDropDownControlView.Enable();
                    })
            );
            
            // Pushes the view model's text for the selected categories into the dropdown label.
            // OpenCategoriesSheet refreshes it through UpdateSelectedCategoriesDisplay after each
            // toggle.
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.SelectedCategoriesDisplay)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => _categoriesDropDownControlView.Update(x))
            );
            
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.SelectedFolderDisplay)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => _folderDropDownControlView.Update(x))
            );
            
            // Once a preview URL exists after publishing, this asks for removal. The constructor
            // wired that request to Activity.OnBackPressed.
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.PostPublishPreviewUrl)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => {
                        OnRequestChildViewControllerRemoval?.Invoke();
                    }
                ));
            
            // Uses Where rather than SkipWhile, so every non-null value fires, not only the first
            // in the sequence.
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.PostPublishPreviewDismiss)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(
                        x =>
                        {
                            OnRequestChildViewControllerRemoval?.Invoke();
                        }
                    )
            );

            // Only a successful result dismisses the composer; a failed publish leaves the form
            // open with its content.
            valueObservables.Add(
                ViewModel
                    .WhenAnyValue(vm => vm.PublishResult)
                    .SkipWhile(x => x is null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        if (x.IsSuccess)
                        {
                            MessageBus.Current.SendMessage<object>(null, "DismissCMSNewsComposer");
                        }
                    })
            );
        }
        
        /// <summary>
        /// Two-way bindings between four WorkingItem text properties and the text fields.
        /// RevealPageCoreElements calls this after it has created the fields, because the binding
        /// expressions go through those fields. The rich-text body is not bound here; FillView and
        /// the publish click keep it in step.
        /// </summary>
        protected void SetupRXBindingsLocal() {
            this.Bind(
                ViewModel, 
                vm => vm.WorkingItem.Headline,
                v => v._headlineField.TextField.Text
            );
            
            this.Bind(
                ViewModel, 
                vm => vm.WorkingItem.LeadText,
                v => v._leadTextField.TextField.Text
            );
            
            this.Bind(
                ViewModel, 
                vm => vm.WorkingItem.ImageText,
                v => v._imageTextField.TextField.Text
            );

            this.Bind(
                ViewModel,
                vm => vm.WorkingItem.Author,
                v => v._authorField.TextField.Text
            );
        }
        
        #endregion
        
        #region Ctor.
        
        /// <summary>
        /// Sets the page appearance and wires the back-navigation handler for removal requests.
        /// SetSoftInputAdjustResize lets the keyboard resize the page instead of covering the lower
        /// fields. The header view model gets the same Mode and UIFeatures as the page. A null news
        /// model leaves the view model's own WorkingItem in place. A null club leaves Club unset,
        /// and the footer then shows the dummy logo with no club name.
        /// </summary>
        public ClubCMSComposerFragment(ClubCMSNewsModel clubCMSNewsModel, PersonClubAssignmentDTO club, bool isEdit) 
        {
            Mode = PageMode.FlexibleController;
            OnRequestChildViewControllerRemoval += () => {
                Activity.OnBackPressed();
            };
            
            
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");

            SetSoftInputAdjustResize();
            UIFeatures = new UIFeature[]{ UIFeature.ScrollView};

            _headerViewModel = new ClubCMSComposerParentViewModel(clubCMSNewsModel, isEdit)
            {
                PageMode = this.Mode,
                AssociatedUIFeatures = this.UIFeatures,
            };
            
            ViewModel = new ClubCMSComposerViewModel();
            ViewModel.IsEdit = isEdit;
            
            if (clubCMSNewsModel != null)
            {
                ViewModel.WorkingItem = clubCMSNewsModel;
            }

            if (club != null)
            {
                ViewModel.Club = club;
            }
        }

        /// <summary>
        /// Public parameterless constructor, which Android uses when it re-creates a fragment. It
        /// creates no view models, so _headerViewModel and ViewModel are not set by this path.
        /// </summary>
        public ClubCMSComposerFragment() : base()
        {
            
        }
        
        #endregion
        
        #region Lifecycle
        
        /// <summary>
        /// Subscriptions are set up again on every resume because OnPause removes them.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            SetupRX();

            if (_cMSNewsComposeImageParentFragment != null)
            {
                // The image fragment was given this same ViewModel, so its changes to ImageText
                // and Image already sit in WorkingItem and only need to be shown.
                _imageTextField.Text = ViewModel.WorkingItem.ImageText;
                
                if (!string.IsNullOrWhiteSpace(ViewModel.WorkingItem.Image))
                {
                    DisplayImage(ImageUtils.Base64ToBitmap(ViewModel.WorkingItem.Image));
                }
                
                _cMSNewsComposeImageParentFragment = null;
            }
        }
	    
	    public override void OnPause()
        {
            base.OnPause();
            // Pairs with SetupRX in OnResume, so no value handler touches the views while the
            // fragment is paused.
            this.UnsubscribeValueObservables();
        }
        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            // Loading the header items eventually sets PageHeaderItems, which the subscription
            // turns into InitView and so into building the form.
            _headerViewModel.InitPageHeadersIfNeeded();
        }

        public override void OnDestroy()
        {
            // Sends the view model under "UpdateCMSNewsList" before teardown, so listeners such as
            // a news list can refresh with the edited item.
            MessageBus.Current.SendMessage(ViewModel, "UpdateCMSNewsList");
            
            base.OnDestroy();
        }
        
        #endregion
        
        #region View handling
        
        private void InitView() {
            // The flexible controller asks the data source for header, content header and bottom.
            // GetBottom is where the form is built.
            this.InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Builds the entire form from top to bottom in screen order. It is called from
        /// FlexibleDataSource.GetBottom after ScrollView has been assigned, because everything is
        /// stacked into it. It ends by binding the fields and filling them from WorkingItem, so
        /// those two calls must stay after the field creation.
        /// </summary>
        private void RevealPageCoreElements()
        {
            void AlignEditorItemView(EditorItemView view)
            {
                view.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 0);
            }

            PagerController?.ShowPager(true);
            ScrollView.FadeAlphaTo(1);
            ContentHeaderView?.FadeAlphaTo(1);
            
            // All background color:
            ScrollView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            
            // A white rounded card (5 px corners, 1 px white border) placed on the gray page
            // background, inset by the outer tile padding on both sides.
            _innerContentView = new NestedScrollViewExtended(Context);
            _innerContentView.SetBackgroundColor(StyleManager.AppColor.White.Color);
            _innerContentView.Background = ShapeFactory.RoundedRect.CreateDrawable(
                StyleManager.AppColor.White.Color, 
                StyleManager.AppColor.White.Color,
                1.Px(), 
                (float)5.Px());
            ScrollView.AddStackedSubview(_innerContentView);
            _innerContentView.SetLinearLayoutParameters(LP.MatchParent, LP.MatchParent,
                new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));
            
            var headlineView = new FDKLabel(Activity, MontserratFontWeight.Bold, 17f);
            headlineView.Id = NextControlId();  
            _innerContentView.AddStackedSubview(headlineView);
            headlineView.Text = "Nyhed";
            headlineView.Gravity = GravityFlags.Left;
            headlineView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                new Margins(10.Pixels(), 10.Pixels(), 0, 0));

            _innerContentView.AddStackedSpacer(10.Px());
            
            _headlineField = AddEditorItemTextView("Overskrift", true);
            ClubCMSComposerUtils.SetEditorFieldBorder(_headlineField);

            _innerContentView.AddStackedSpacer(15.Pixels());
            
            _leadTextField = AddEditorItemTextView("Underrubrik", true);
            AddUnderDescrition(ViewModel.LeadTextDescription);
            
            AddDefaultSpacer();

            // The container height is ImageWidth multiplied by ImageProportion. For example, 980 ×
            // 0.5 gives 490 px, so the frame keeps its size whether or not an image is set.
            // Tapping the empty frame opens the image picker.
            _imageViewContainer = new SSConstraintLayout(Context);
            _imageViewContainer.SetBackgroundColor(StyleManager.AppColor.White.Color);
            _imageViewContainer.ClipToOutline = true;
            ClubCMSComposerUtils.SetEditorFieldBorder(_imageViewContainer);
            _innerContentView.AddStackedSubview(_imageViewContainer);
            _imageViewContainer.SetLinearLayoutParameters(ImageWidth, (int)(ImageWidth * ViewModel.ImageProportion),
                new Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, 0));

            _imageViewContainer.Click += (s, e) =>
            {
                OpenImagePicker();
            };
            
            // The image view fills the container's width and starts vertically centered.
            // DisplayImage later swaps the vertical constraint to follow the item's ImageAnchor.
            _imageView = new ImageView(Context);
            _imageView.SetScaleType(ImageView.ScaleType.FitXy);
            _imageViewContainer.Add(_imageView);
            ANLayoutConstraints.Activate(
                _imageView.ConstrainFillWidth(),
                _imageView.ConstrainCenterY()
            );
            
            // Centered placeholder holding a faded logo icon. DisplayImage shows the icon only
            // while there is no image, and tapping it also opens the picker.
            var placeHolderView = new RelativeLayout(Activity);
            placeHolderView.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent,
                new LayoutRuleInfo(LayoutRules.CenterInParent));
            placeHolderView.SetGravity(GravityFlags.Center);
            _imageViewContainer.AddView(placeHolderView);

            _imageViewAddIcon = new ImageView(Activity);
            _imageViewAddIcon.Alpha = 0.25f;
            _imageViewAddIcon.SetImageResource(Resource.Drawable.LogoTaltenex);
            _imageViewAddIcon.SetRelativeLayoutParameters(30.Px(), 30.Px(),
                new LayoutRuleInfo(LayoutRules.CenterInParent));
            placeHolderView.AddView(_imageViewAddIcon);

            _imageViewAddIcon.Click += (s, e) =>
            {
                OpenImagePicker();
            };

            // Delete and edit buttons share a row split by a guide at 50 percent. Both start
            // disabled and dimmed to 0.4 alpha; DisplayImage enables them only when an image is
            // shown.
            var imageButtonsLayout = new SSConstraintLayout(Context);
            _innerContentView.AddStackedSubview(imageButtonsLayout);
            
            _imageDeleteButton = ButtonFactory.CreateButton(Context, new ButtonConfiguration()
                .SetText(TXT.Delete)
                .SetSize(SizeCategory.Normal)
                .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                .SetButtonAction(ip =>
                {
                    // Passing null clears the bitmap and also wipes WorkingItem.Image and resets
                    // its anchor to Center.
                    DisplayImage(null);
                })
            );
            imageButtonsLayout.Add(_imageDeleteButton);

            _imageEditButton = ButtonFactory.CreateButton(Context, new ButtonConfiguration()
                .SetText(TXT.Edit)
                .SetSize(SizeCategory.Normal)
                .SetStyle(ButtonConfiguration.ColorStyle.Success)
                .SetButtonAction(ip =>
                {
                    OpenImagePicker();
                })
            );
            imageButtonsLayout.Add(_imageEditButton);
            
            // The row height is taken from the delete button's measured height, so it fits the
            // buttons exactly.
            imageButtonsLayout.SetLinearLayoutParameters(LP.MatchParent, _imageDeleteButton.ActualHeight,
                new Margins(StyleManager.Dimension.TileInnerSpacing, 10.Px(), StyleManager.Dimension.TileInnerSpacing, 0));
            
            var imageButtonsLayouGuide = imageButtonsLayout.AddXGuideAtPercent(50, "x50");
            
            _imageDeleteButton.Disable();
            _imageDeleteButton.Alpha = 0.4f;
            _imageEditButton.Disable();
            _imageEditButton.Alpha = 0.4f;
            
            // The delete button runs from the left edge to 10 px before the middle guide, and the
            // edit button from 10 px after it to the right edge, leaving a 20 px gap between them.
            ANLayoutConstraints.Activate(
                _imageDeleteButton.ConstrainLeft(),
                _imageDeleteButton.ConstrainTop(),
                _imageDeleteButton.ConstrainHeight(_imageDeleteButton.ActualHeight),
                _imageDeleteButton.Constrain(ConstraintAnchor.Right, imageButtonsLayouGuide, ConstraintAnchor.Left, 10.Px()),
                _imageEditButton.ConstrainRight(),
                _imageEditButton.ConstrainTop(),
                _imageEditButton.ConstrainHeight(_imageEditButton.ActualHeight),
                _imageEditButton.Constrain(ConstraintAnchor.Left, imageButtonsLayouGuide, ConstraintAnchor.Right, 10.Px())
            );

            AddDefaultSpacer();
            
            // Image Text.
            _imageTextField = AddEditorItemTextView("Billedtekst", true);
            AddUnderDescrition(ViewModel.ImageTextDescription);
            
            _innerContentView.AddStackedSpacer(10.Px());

            // Content.
            _mainContentView = new EditorItemView(Activity, "Brødtekst");
            _innerContentView.AddStackedSubview(_mainContentView);
            AlignEditorItemView(_mainContentView);

            // The rich-text body editor is 150 px tall and sits inside the EditorItemView's
            // ContentView. Its toolbar offers only the heading formats from
            // MainContentToolbarDelegate.
            _mainContentEditor = new RichTextEditorView(Activity, new MainContentToolbarDelegate());
            _mainContentEditor.SetRelativeLayoutParameters(LP.MatchParent, 150.Px());
            _mainContentView.ContentView.AddView(_mainContentEditor);
            ClubCMSComposerUtils.SetEditorFieldBorder(_mainContentEditor);
            
            // Runs on every attach, so BaseUrl is set again whenever the editor is re-attached to
            // a window.
            _mainContentEditor.ViewAttachedToWindow += (s, e) =>
            {
                // Android bug workaround - https://stackoverflow.com/questions/3315222/android-webview-asset-access-not-working
                _mainContentEditor.Core.BaseUrl = $"file:///android_asset/";
            };
            
            AddDefaultSpacer();
            
            _authorField = AddEditorItemTextView("Forfatter", true);
            AddUnderDescrition(ViewModel.AuthorDescription);

            _innerContentView.AddStackedSpacer(10.Px());
            
            // The categories dropdown opens the local picker sheet, while the folder dropdown
            // hands off to ViewModel.PickFolder. Both become enabled when NewsInfo loads.
            _categoriesDropDownControlView = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Emneord")
                .SetAction(OpenCategoriesSheet)
            );
            this._innerContentView.AddStackedSubview(_categoriesDropDownControlView);
            _categoriesDropDownControlView.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight,
                new Margins(10.Pixels(), 0.Pixels(), 10.Pixels(), 0));
            _categoriesDropDownControlView.Build();
            
            AddUnderDescrition(ViewModel.CategoryDescription);
            
            _innerContentView.AddStackedSpacer(10.Px());
            
            _folderDropDownControlView = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Placering")
                .SetAction(ViewModel.PickFolder)
            );
            this._innerContentView.AddStackedSubview(_folderDropDownControlView);
            _folderDropDownControlView.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight,
                new Margins(10.Pixels(), 0.Pixels(), 10.Pixels(), 0));
            _folderDropDownControlView.Build();
            
            _innerContentView.AddStackedSpacer(10.Px());

            var footerImageView = new ImageView(Activity);
            footerImageView.Id = NextControlId();
            footerImageView.SetScaleType(ImageView.ScaleType.FitXy);

            var footerView = new RelativeLayout(Context);
            footerView.Id = NextControlId();  
            _innerContentView.AddStackedSubview(footerView);
            footerView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                new Margins(10.Pixels(), 0.Pixels(), 10.Pixels(), 0));

            // Uses the club's logo URL only when a club is set and the logo string has visible
            // characters; otherwise it falls back to the bundled dummy logo.
            if (ViewModel.Club != null && ViewModel.Club.ClubLogo.HasVisibleCharacters())
            {
                footerImageView.SetImage(ViewModel.Club.ClubLogo.ToUri());
            }
            else
            {
                footerImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
            }
        
            footerView.AddView(footerImageView);
        
            footerImageView.SetRelativeLayoutParameters(35.Pixels(), 35.Pixels(),
                new Margins(5.Px(), 15.Pixels(), 0, 0));
        
            // Creates an empty text label for the footer caption. The formatted text is set below
            // and needs multiple lines for its line break.
            var footerTextView = new TextViewFactory<RelativeLayout.LayoutParams>().Create(
                Activity,
                "", 
                0,
                0,
                0,
                StyleManager.AppColor.Black.Color,
                12,
                false, 
                GravityFlags.Left,
                false);
        
            footerTextView.Id = NextControlId();  
            footerTextView.SetSingleLine(false);
            footerView.AddView(footerTextView);
        
            footerTextView.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                new Margins(8.Pixels(), 0, 0, 0),
                new LayoutRuleInfo(LayoutRules.AlignTop, footerImageView),
                new LayoutRuleInfo(LayoutRules.RightOf, footerImageView));

            // From API 28 (P), a TypefaceSpan can take a Typeface object, so each part of the
            // caption gets its own font weight. Older versions set one typeface on the whole view
            // and use StyleSpan for normal and bold instead.
            if (VersionUtils.AndroidSdk.Check((int)BuildVersionCodes.P))
            {
                footerTextView.TextFormatted = new SpannableTextBuilder()
                    .Append("Nyheden gemmes under", new TypefaceSpan(AppResources.GetFont(MontserratFontWeight.Light)), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .AppendNewLine()
                    .Append(
                        ViewModel.Club?.ClubName, 
                        new TypefaceSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                        new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .Build();
            }
            else
            {
                footerTextView.SetTypeface(AppResources.GetFont(MontserratFontWeight.Regular), TypefaceStyle.Normal);
                footerTextView.TextFormatted = new SpannableTextBuilder()
                    .Append("Nyheden gemmes under", new StyleSpan(TypefaceStyle.Normal), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .AppendNewLine()
                    .Append(
                        ViewModel.Club?.ClubName, 
                        new StyleSpan(TypefaceStyle.Bold),
                        new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .Build();
            }

            // Both buttons use weight 1 out of a sum of 2, so each takes half the width. The outer
            // edges get 20 px, and each button adds 10 px on its inner side, giving a 20 px gap
            // between them.
            var btnGap = 10.Pixels();
            var btnLeftOffset = 20.Pixels();
            _innerContentView.AddStackedSpacer(45.Pixels());
            
            var btnsLayout = new LinearLayout(Activity);
            btnsLayout.Orientation = Orientation.Horizontal;
            btnsLayout.WeightSum = 2f;
            _innerContentView.AddStackedSubview(btnsLayout);
            btnsLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins());
            
            // Publish button.
            _publishButton = FDKButton.CreateColored(Activity, FDKButton.FDKButtonHeight.Large, "Udgiv", StyleManager.AppColor.TaltenexRed.Color, StyleManager.AppColor.White.Color);
            btnsLayout.AddView(_publishButton);
            _publishButton.SetLinearLayoutParameters(0, _publishButton.ActualHeight, 1f,
                new Margins(btnLeftOffset, 0, btnGap, 0));
            
            _saveButton =  FDKButton.CreateColored(Activity, FDKButton.FDKButtonHeight.Large, "Gem", StyleManager.AppColor.TaltenexRed.Color, StyleManager.AppColor.White.Color);
            btnsLayout.AddView(_saveButton);
            // The save button reuses the publish button's height so the two buttons line up.
            _saveButton.SetLinearLayoutParameters(0, _publishButton.ActualHeight, 1f,
                new Margins(btnGap, 0, btnLeftOffset, 0));

            // The body is not data-bound, so publishing first reads the editor content
            // asynchronously, stores it in WorkingItem.Content and only then publishes.
            _publishButton.Click += (s, e) =>
            {
                _mainContentEditor.Core.GetContent((result) =>
                {
                    ViewModel.WorkingItem.Content = result;
                    PublishButContent();
                });
            };

            // An item with no content that has never been saved (Saved is 0) needs confirmation
            // first, and a negative answer aborts. The button is disabled while the save command
            // runs and for 500 ms after it, then re-enabled. A toast reports the outcome.
            _saveButton.Click += async (s, e) =>
            {
                if (ViewModel.WorkingItem.AnyContent() || ViewModel.WorkingItem.Saved != 0)
                {
                    // No checking needed. There is content to save
                }
                else
                {
                    // No content. Needs to be confirmed first
                    var answer = await Command.AwaitConfirmationDialog(
                        ViewModel.SaveEmptyDraftMessage,
                        TXT.Get("save"),
                        Command.SaveOption(),
                        Command.CancelOption()
                    );

                    if (answer.IsNegative())
                    {
                        return;
                    }
                }

                _saveButton.Disable();
                var result = await ViewModel.SaveWorkingItem.Execute();

                // Add a delay to make it seems that something is happening.
                await Task.Delay(500);
                _saveButton.Enable();

                if (result.IsSuccess)
                {
                    Toast.MakeText(Activity, ViewModel.SaveDraftSuccessToastText, ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(Activity, ViewModel.SaveDraftFailureToastText, ToastLength.Short).Show();
                }
            };
            
            _innerContentView.AddStackedSpacer(40.Pixels());
            ScrollView.FadeTo(1);

            // Bindings come first, then FillView writes WorkingItem's current values into the
            // fields and the editor.
            SetupRXBindingsLocal();
            FillView();
            ScrollView.AddStackedSpacer(50.Px());
        }

        /// <summary>
        /// When an image is present, a copy compressed at quality 0.9 goes into UploadImage while
        /// Image stays as it is. Subscribe is what starts the Publish command; its outcome comes
        /// back through the PublishResult subscription.
        /// </summary>
        private void PublishButContent()
        {
            if (ViewModel.WorkingItem.Image.HasVisibleCharacters())
            {
                ViewModel.WorkingItem.UploadImage = ImageUtils.CompressBase64ImageString(ViewModel.WorkingItem.Image, 0.9f);
            }

            ViewModel.Publish.Execute().Subscribe();
        }

        /// <summary>
        /// Copies WorkingItem into the form. The image is decoded from its base64 string, or
        /// cleared when blank, which also resets the model's image fields through DisplayImage.
        /// </summary>
        private void FillView()
        {
            _headlineField.Text = ViewModel.WorkingItem.Headline;
            _leadTextField.Text = ViewModel.WorkingItem.LeadText;
            _imageTextField.Text = ViewModel.WorkingItem.ImageText;
            _authorField.Text = ViewModel.WorkingItem.Author;

            if (!string.IsNullOrWhiteSpace(ViewModel.WorkingItem.Image))
            {
                DisplayImage(ImageUtils.Base64ToBitmap(ViewModel.WorkingItem.Image));
            }
            else
            {
                DisplayImage(null);
            }

            // After 400 ms the body is loaded into the editor by a post to the main looper. At
            // that point a text-change handler is attached that writes every edit back into
            // WorkingItem.Content.
            new DelayedCall(400, () =>
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    _mainContentEditor.Core.SetContent(ViewModel.WorkingItem.Content);
                });
                _mainContentEditor.Core.OnTextChanged += (result) =>
                {
                    ViewModel.WorkingItem.Content = result;
                };
            }).Execute();
        }

        /// <summary>
        /// Pushes the image screen with the shared view model and keeps a reference to it, so
        /// OnResume knows to reload the image when this screen returns.
        /// </summary>
        private void OpenImagePicker()
        {
            _cMSNewsComposeImageParentFragment = new ClubCMSComposerImageFragment(ViewModel);
            _cMSNewsComposeImageParentFragment.Push();
            ViewModel.AnalyticsTrackImageOpen();
        }

        /// <summary>
        /// For a bitmap, the height is scaled to ImageWidth with the aspect ratio kept. For
        /// example, a 2000×1000 image at 980 px width gets 490 px. The existing top and bottom
        /// constraints are removed before ImageAnchor adds one at the top, center or bottom, so
        /// only one vertical constraint stays active. A null bitmap clears both the view and
        /// WorkingItem.Image and disables the image buttons.
        /// </summary>
        private void DisplayImage(Bitmap image)
        {
            if (image != null)
            {
                _imageView.SetImageBitmap(image);
                var h = image.SizeWithAspect(GeometricDimension.Width, ImageWidth).Height;
                
                ANLayoutConstraints.Activate(
                    _imageView.ConstrainHeight(h));
                ANLayoutConstraints.Deactivate(_imageView, ConstraintAnchor.Bottom, ConstraintAnchor.Top);

                switch (ViewModel.WorkingItem.ImageAnchor)
                {
                    case ImageAnchor.Top:
                        ANLayoutConstraints.Activate(_imageView.ConstrainTop());
                        break;
                    case ImageAnchor.Center:
                        ANLayoutConstraints.Activate(_imageView.ConstrainCenterY());
                        break;
                    case ImageAnchor.Bottom:
                        ANLayoutConstraints.Activate(_imageView.ConstrainBottom());
                        break;
                }

                _imageDeleteButton.Enable();
                _imageDeleteButton.Alpha = 1;
                    
                _imageEditButton.Enable();
                _imageEditButton.Alpha = 1;
            }
            else
            {
                // Negative
                _imageView.SetImageBitmap(null);
                this.ViewModel.WorkingItem.Image = null;
                this.ViewModel.WorkingItem.ImageAnchor = ImageAnchor.Center;
                    
                _imageDeleteButton.Disable();
                _imageDeleteButton.Alpha = 0.4f;
                    
                _imageEditButton.Disable();
                _imageEditButton.Alpha = 0.4f;
            }
            
            // The placeholder icon is visible only while no image is shown, and gone otherwise.
            _imageViewAddIcon.VisibleOrGone(image is null);
        }
        
        /// <summary>
        /// Adds a small 9 pt helper caption under the last stacked control, indented 20 px from the
        /// left.
        /// </summary>
        private void AddUnderDescrition(string subject)
        {
            var label = new FDKLabel(Context, MontserratFontWeight.Regular, 9f);
            this._innerContentView.AddStackedSubview(label);
            label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            label.Text = subject;
            label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                new Margins(20.Px(), 2.Px(), 10.Px(), 0));
        }
        
        /// <summary>
        /// Shows an alert when no categories are available. Otherwise it lists one picker item per
        /// category in the same order as NewsInfo.Categories, so a tapped index maps straight back
        /// to its category. A tap toggles IsSelected, redraws the sheet, saves the working item at
        /// once and refreshes the display text, which reaches the dropdown through the
        /// subscription. Exceptions are written to the console and not rethrown.
        /// </summary>
        private void OpenCategoriesSheet()
        {
            try
            {
                if (ViewModel.NewsInfo is null || ViewModel.NewsInfo.Categories.NullOrEmpty())
                {
                    DialogUtils.ShowAlert(Activity, "Ingen emneord tilgængelige", TXT.Get("info"));
                    return;
                }

                var pickerItems = new List<FDKPickerSheetAdapterItem>();

                ViewModel.NewsInfo.Categories.ForEach(x =>
                {
                    pickerItems.Add(new FDKPickerSheetAdapterItem(x));
                });
                
                // Declared before it is assigned so the tap callback can refer to the sheet and
                // reload it.
                FDKPickerSheet2 sheet = null;
                sheet = new FDKPickerSheet2(Activity, "Vælg emneord", pickerItems.ToArray(),
                    index =>
                    {
                        var item = ViewModel.NewsInfo.Categories[index];
                        item.IsSelected = !item.IsSelected;
                        sheet.ReloadData();

                        ViewModel.SaveWorkingItem.Execute().Subscribe();
                        ViewModel.UpdateSelectedCategoriesDisplay();
                    });
                sheet.Delegate = new CategoriesPickerDelegate();
                sheet.ShowMargins = false;
                sheet.RoundedTop = true;
                sheet.RoundedBottom = true;
                sheet.SlideFromBottom = true;
                sheet.CloseButtonInfo.IsVisible = true;
                sheet.CloseButtonInfo.Text = TXT.Get("close");
                sheet.ShowItemDelimiters();
                BottomSheet.ShowView(Activity, sheet);
            }
            catch (Exception e)
            {
                e.WriteToConsole();
            }
        }
        
        /// <summary>
        /// Creates a text field with the given placeholder, 55 px tall with 10 px side margins, and
        /// appends it at the current bottom of the card. With the flag set, the keyboard
        /// capitalizes the first letter of each sentence.
        /// </summary>
        private FDKTextField AddEditorItemTextView(string placeholder, bool forcedFirstLetterCap)
        {
            var baseView = FDKTextField.CreateMOTextField(Context, placeholder);
            
            if (forcedFirstLetterCap)
            {
                baseView.ForcedInputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            }

            this._innerContentView.AddStackedSubview(baseView);
            ClubCMSComposerUtils.SetEditorFieldBorder(baseView);

            baseView.SetLinearLayoutParameters(LP.MatchParent, 55.Px(),
                new Margins(10.Px(), 0, 10.Px(), 0));
            
            return baseView;
        }
        
        private void AddDefaultSpacer()
        {
            _innerContentView.AddStackedSpacer(30.Px());
        }
        
        /// <summary>
        /// Configures the body editor's toolbar: pixel conversion, a 5 px bar elevation, and the
        /// H3, H4 and H5 heading formats with their icons. A format without an icon mapping returns
        /// 0.
        /// </summary>
        private class MainContentToolbarDelegate : RichTextEditorToolbarDelegate
        {
            public override int GetPixels(int dp)
            {
                return dp.Pixels();
            }

            public override float GetBarElevation()
            {
                return 5.Pixels();
            }

            public override TextFormat[] GetFormationTypes()
            {
                return new[] { TextFormat.H3, TextFormat.H4, TextFormat.H5 };
            }

            public override int GetFormationIconResource(TextFormat textFormat)
            {
                switch (textFormat)
                {
                    case TextFormat.H3:
                        return Resource.Drawable.ic_format_rt_h3;

                    case TextFormat.H4:
                        return Resource.Drawable.ic_format_rt_h4;

                    case TextFormat.H5:
                        return Resource.Drawable.ic_format_rt_h5;
                }

                return 0;
            }
        }
        
        /// <summary>
        /// Draws each category row with its name and shows the check image only when IsSelected is
        /// true. The casts rely on each item wrapping a CMSNewsCategoryDTO and each holder being
        /// the type that CreateRecyclerViewHolder returns.
        /// </summary>
        private class CategoriesPickerDelegate : FDKPickerSheetDelegate
        {
            public override void BindViewHolder(FDKPickerSheetRecyclerViewHolder holder, object data, bool selected)
            {
                var item = (CMSNewsCategoryDTO)((FDKPickerSheetAdapterItem)data).Data;
                var l = (ClubCMSComposerSelectCategoryRecyclerViewHolder)holder;
                l.TextLabel.Text = item.Name;
                l.ItemSelectedImageView.Visibility = item.IsSelected ? ViewStates.Visible : ViewStates.Gone;
            }

            public override FDKPickerSheetRecyclerViewHolderViewBase GetRecyclerViewHolderView(Context context)
            {
                return new CMSNewsComposeSelectCategoryPickerSheetView(context);
            }

            public override RecyclerView.ViewHolder CreateRecyclerViewHolder(Context context, Action<int> clickListener)
            {
                return new ClubCMSComposerSelectCategoryRecyclerViewHolder(GetRecyclerViewHolderView(context), clickListener);
            }
        }

        /// <summary>
        /// Labeled section: a header label, an optional description, a ContentView below them, a
        /// faint bottom stroke and, when required, an asterisk to the right of the header. The
        /// fixed IDs 101 to 105 exist so the relative layout rules inside can refer to siblings.
        /// </summary>
        private class EditorItemView : RelativeLayout
        {
            public FrameLayout BottomStroke { get; private set; }

            public RelativeLayout ContentView { get; private set; }
            public bool IsRequired { get; private set; }
            private FDKLabel descriptionLabel;

            public EditorItemView(Context context, string labelText) : base(context)
            {
                InitView(labelText);
            }

            public EditorItemView(Context context, string labelText, string description) : base(context)
            {
                InitView(labelText, description);
            }

            /// <summary>
            /// IsRequired must be set before InitView, because InitView reads it to decide whether
            /// to add the asterisk.
            /// </summary>
            public EditorItemView(Context context, string labelText, bool required) : base(context)
            {
                IsRequired = required;
                InitView(labelText);
            }

            public EditorItemView(Context context, string labelText, string description, bool required) : base(context)
            {
                IsRequired = required;
                InitView(labelText, description);
            }

            /// <summary>
            /// Builds the section's layout: the header label, the optional description, the
            /// ContentView, the bottom stroke and, when IsRequired is set, the asterisk.
            /// </summary>
            private void InitView(string labelText,
                string description = null)
            {
                var rootLayout = new RelativeLayout(this.Context);
                rootLayout.Id = 101;
                this.AddView(rootLayout);
                rootLayout.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent,
                    new Margins(0, 0, 0, 0));

                var headerLabel = new FDKLabel(this.Context, MontserratFontWeight.SemiBold, 13f);
                headerLabel.Id = 102;
                rootLayout.AddView(headerLabel);
                headerLabel.Text = labelText;
                headerLabel.Gravity = GravityFlags.Left;
                headerLabel.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                    new Margins(10.Pixels(), 15.Pixels(), 0, 0));

                if (!string.IsNullOrWhiteSpace(description))
                {
                    this.descriptionLabel = new FDKLabel(this.Context, MontserratFontWeight.Regular, 10f);
                    this.descriptionLabel.Id = 103;
                    rootLayout.AddView(this.descriptionLabel);
                    this.descriptionLabel.Gravity = GravityFlags.Left;
                    this.descriptionLabel.SetSingleLine(false);
                    this.descriptionLabel.Text = description;
                    this.descriptionLabel.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                        new Margins(15.Pixels(), 5.Pixels(), 0, 0),
                        new LayoutRuleInfo(LayoutRules.Below, headerLabel));
                }
                
                this.ContentView = new RelativeLayout(this.Context);
                this.ContentView.Id = 104;
                rootLayout.AddView(this.ContentView);
                this.ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent,
                    new Margins(10.Pixels(), 8.Pixels(), 10.Pixels(), 0),
                    new LayoutRuleInfo(LayoutRules.Below, this.descriptionLabel ?? headerLabel));

                AddBottomStroke(rootLayout);

                if (IsRequired)
                {
                    var todoLabel = new FDKLabel(this.Context, MontserratFontWeight.SemiBold, 12f);
                    todoLabel.Id = 105;
                    rootLayout.AddView(todoLabel);
                    todoLabel.Text = "*";
                    todoLabel.Gravity = GravityFlags.Center;
                    todoLabel.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                        new Margins(2.Pixels(), 8.Pixels(), 0, 0),
                        new LayoutRuleInfo(LayoutRules.RightOf, headerLabel));
                }
            }

            /// <summary>
            /// Adds a black strip at 0.15 alpha to the root layout and keeps it in BottomStroke.
            /// </summary>
            private void AddBottomStroke(RelativeLayout inView)
            {
                BottomStroke = new FrameLayout(this.Context);
                BottomStroke.SetBackgroundColor(StyleManager.AppColor.Black.Color);
                BottomStroke.Alpha = 0.15f;

                inView.AddView(BottomStroke);
            }
        }
        
        /// <summary>
        /// Supplies the flexible controller with this fragment's header, content header and bottom
        /// content, reading state from the fragment it was created with.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            readonly ClubCMSComposerFragment _fragment;

            public FlexibleDataSource(ClubCMSComposerFragment fragment) : base(true)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration. If the factory
            /// returns null, it falls back to the base header, and the remaining configuration
            /// items are passed back to the fragment. With no such item, the base header is used.
            /// The result is stored in Header.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var pageHeaderConfiguration =
                    this._fragment._headerViewModel.PageHeaderItems.FirstOrDefault(x =>
                        x.Extras is PageHeaderConfiguration);

                if (pageHeaderConfiguration != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderConfiguration,
                                 this._fragment._headerViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment._headerViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                return Header;
            }
            
            /// <summary>
            /// Uses the given color when one is passed, and otherwise the fragment's bottom content
            /// background color.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
                };
            }

            /// <summary>
            /// The scroll view must be handed to the fragment before RevealPageCoreElements, which
            /// stacks every control into it. Loading the news info afterwards lets the NewsInfo
            /// subscription enable the dropdowns once their views exist.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom() {
                FootballFlexibleContentFragment flexContentFragment = FootballFlexibleContentFragment.CreateScrollViewFragment(_fragment.Context, _fragment.UIFeatures, out var scrollView);
                _fragment.ScrollView = scrollView;
                
                _fragment.RevealPageCoreElements();
                _fragment.ViewModel.GetClubCMSNewsInfo.Execute().Subscribe();

                return flexContentFragment;
            }
        }
        
        #endregion
    }
}
