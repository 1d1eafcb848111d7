/*
 * Builds a wallet screen of stacked card fragments from the view model's card list, and lets the
 * user preview cards one at a time or open one full size over the stack. OnCreateView reads the
 * open-card size, builds the root constraint layout and calls InitView (stack view plus bottom
 * guideline) before SetupRX, so the stack exists before the CardModels subscription can call
 * FillView. Tap and swipe callbacks from each card change the previewed or stacked state of the
 * cards in Cards, start a delayed transition, then call SetStackDimensions to move the guideline
 * and resize the stack. Cards, _displayedCard and _firstLayoutPass are shared by these handlers,
 * and every one of them assumes the order of Cards matches CardModels.
 */
using Android.Views;
using System;
using System.Collections.Generic;
using WalletLib.BLL.Models;
using WalletLib.BLL;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using Android.OS;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using AlreTor.BLL;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System.Reactive.Linq;
using AlreTor.BLL.CurrentPlatform.Animation;
using ConstraintAnchor = AlreTor.BLL.CurrentPlatform.ConstraintAnchor;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using Android.Transitions;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using System.Runtime.CompilerServices;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Orientation = Android.Widget.Orientation;
namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet;

/// <summary>
/// Screen for a CardContainerViewModel; IViewFor lets ReactiveUI read and set the view model
/// through the untyped property, whose setter casts directly and so throws if given another type.
/// </summary>
public class CardContainerFragment : FragmentBase, IViewFor<CardContainerViewModel>
{
    /*****************************
    * Init
    *****************************/
    public CardContainerViewModel ViewModel { get; set; } = null;
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (CardContainerViewModel)value;
    }
    /// <summary>
    /// Each instance makes its own view model and a fresh Guid as its ID.
    /// </summary>
    public CardContainerFragment()
    {
        Mode = PageMode.View;
        ID = Guid.NewGuid().ToString();
        ViewModel = new CardContainerViewModel();
    }

    /// <summary>
    /// Vertical container that the card fragments are added into.
    /// </summary>
    LinearLayout _cardStack;
    /// <summary>
    /// Id of the guideline that the stack's bottom is pinned to; moving it moves the whole stack.
    /// </summary>
    int _cardStackBottomGuideId;
    /// <summary>
    /// Full-size card currently open over the stack, or null; DisplayCard refuses to open a second
    /// one while set.
    /// </summary>
    CardViewFragment _displayedCard;
    /// <summary>
    /// Stacked card that the open card was opened from.
    /// </summary>
    CardViewFragment _displayedCardOrigin;
    /// <summary>
    /// Open-card size, taken from CardDelegate.GetOpenCardSize in OnCreateView and given to each
    /// opened card.
    /// </summary>
    int _cardWidthDisplayed;
    int _cardHeightDisplayed;

    protected override void SetupRXValueObservables()
    {
        // SkipWhile drops the initial null list, and ObserveOn uses the context current when this
        // runs, so the card fragments are built on it.
        valueObservables.Add(
            ViewModel.WhenAnyValue(vm => vm.CardModels)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // Once fragments exist they are updated in place rather than rebuilt; FillView
                    // runs only while Cards is empty. An emission of 3 models builds 3 cards, a
                    // later one of 3 updates them. An empty list does nothing either way.
                    if (Cards.Count > 0 && x.NotNullAndAny())
                    {
                        UpdateCards();
                        return;
                    }
                    if (x.NotNullAndAny())
                    {
                        FillView();
                    }
                })
        );
    }

    FrameLayout _debugBottomDisplayer;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // Read before the layout exists; these fields only size the opened card, not the stack.
        var size = CardDelegate.GetOpenCardSize();
        _cardWidthDisplayed = size.Width;
        _cardHeightDisplayed = size.Height;

        RootLayout = new SSConstraintLayout(Activity);
        RootLayout.Id = NextControlId();
        RootLayout.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.MatchParent);
        // InitView must come first: SetStackDimensions, reachable from the subscription, needs
        // _cardStack and the guideline id.
        InitView();

        SetupRX();

        return RootLayout;
    }
    #region Props
    public SSConstraintLayout RootLayout { get; protected set; }
    /// <summary>
    /// One delegate instance handed to every card fragment and the opened card, used for access
    /// checks and card owners.
    /// </summary>
    public CardDelegate Delegate { get; set; } = new CardDelegate();
    /// <summary>
    /// Kept in the order of ViewModel.CardModels: card i shows model i, and the tap, swipe and
    /// update logic all rely on that index pairing.
    /// </summary>
    public List<CardViewFragment> Cards { get; private set; } = new List<CardViewFragment>();
    public bool IsDisplayingCard => _displayedCard != null;
    #endregion

    #region Events
    /// <summary>
    /// OnCardStackOpened fires after each tap or swipe that settles a preview; OnCardStackClosed
    /// only after an animated close finishes.
    /// </summary>
    public Action OnCardStackOpened { get; set; }
    public Action OnCardStackClosed { get; set; }
    public Action OnWillDisplayCard { get; set; }
    public Action OnDidDisplayCard { get; set; }
    public Action OnWillDismissCard { get; set; }
    public Action OnDidDismissCard { get; set; }

    #endregion

    #region Settings
    /// <summary>
    /// Height of the closed stack's visible strips, e.g. 3 cards × 50-pixel peek = 150.
    /// </summary>
    public int CardStackClosedTopEdgeDistanceFromBottom => Cards.Count * CardPeekHeight;
    /// <summary>
    /// 95% of screen width, rounded up.
    /// </summary>
    int CardWidth => (Screen.Width * 0.95).Ceilinged().ToInt();
    /// <summary>
    /// Width divided by the credit-card aspect ratio, rounded up; with a ratio of 1.5 a 1026-pixel
    /// card would be 684 high.
    /// </summary>
    int CardBaseHeight => (CardWidth / AlreTor.BLL.SizeFormat.CreditCard.AspectRatio()).Ceilinged().ToInt();
    int CardPreviewAvailableHeight => ViewHeight.Percent(80);
    int CardPreviewTotalHeight => CardBaseHeight * 2;
    /// <summary>
    /// Room left after two full card heights in the preview area; can go negative on short screens
    /// and is split 35/65 above and below a previewed card.
    /// </summary>
    int CardPreviewTotalSpacingHeight => CardPreviewAvailableHeight - CardPreviewTotalHeight;

    int CardPreviewTopEdge => 90.Pixels();

    public int CardPeekHeight => 50.Pixels();
    /// <summary>
    /// Cards overlap by their own corner radius, rounded to an int.
    /// </summary>
    int CardStackOverlap => WalletUtils.GetCardCornerRadius(CardWidth).RoundedInt();
    float CardAspectRatio => AlreTor.BLL.SizeFormat.CreditCard.AspectRatio();
    /// <summary>
    /// Depends on the root's measured height, so these values are only meaningful once the root has
    /// been laid out.
    /// </summary>
    int ViewHeight => ViewHeightFull - 45.Pixels();
    int ViewHeightFull => RootLayout.ActualSize().Height;

    string BottomGuidelineName => "cardStackBottom";
    Guideline BottomGuideline => RootLayout.GetGuideline(_cardStackBottomGuideId);
    /// <summary>
    /// The anchor, width and centering constraints are queued only on the first SetStackDimensions
    /// call; later calls change only the height.
    /// </summary>
    bool _firstLayoutPass = true;



    #endregion

    /// <summary>
    /// Pairs cards and models by index, as far as both go; a model beyond the cards shown gets no
    /// card here. Any exception stops the loop partway through and skips the "WalletcardsUpdated"
    /// message.
    /// </summary>
    private void UpdateCards()
    {
        try
        {
            for (int i = 0; i < ViewModel.CardModels.Count && i < Cards.Count; i++)
            {
                Cards[i].UpdateCardModel(ViewModel.CardModels[i]);
                Cards[i].ViewModel.CardModel = ViewModel.CardModels[i];
            }
            MessageBus.Current.SendMessage<object>(null, "WalletcardsUpdated");
        }
        catch (Exception)
        {
        }
    }

    private void InitView()
    {
        _cardStack = new LinearLayout(Activity);
        _cardStack.Orientation = Orientation.Vertical;
        RootLayout.AddViewWithId(_cardStack);

        var stackPosition = new FrameLayout(Activity);
        // A FrameLayout sized from CardStackOverlap is the stack's first child, ahead of every
        // card fragment.
        stackPosition.SetLinearLayoutParameters(CardStackOverlap, CardStackOverlap);
        _cardStack.AddView(stackPosition);

        // The guideline starts at screen height, so the stack sits at the bottom until
        // SetStackDimensions moves it.
        _cardStackBottomGuideId = RootLayout.AddGuideAtPosition(AlreTor.BLL.Charts.Axis.Y, Screen.Height, BottomGuidelineName);
    }

    /// <summary>
    /// Creates one CardViewFragment per model and adds them all in a single transaction into
    /// _cardStack, in model order.
    /// </summary>
    void FillView()
    {
        CardViewFragment lastCard = null;
        FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();

        for (int i = 0; i < ViewModel.CardModels.Count; i++)
        {
            CardModel item = ViewModel.CardModels[i];

            var card = new CardViewFragment();
            card.CardIndex = i;
            card.IsLastCard = i == ViewModel.CardModels.Count - 1;
            card.Delegate = Delegate;
            card.CardWidth = CardWidth;
            card.CardBaseHeight = CardBaseHeight;
            card.CardPeekHeight = CardPeekHeight;
            card.CardStackeOverlap = CardStackOverlap;
            // Top spacing is 35% of the leftover preview space passed through Clamp(35.Px());
            // bottom takes the other 65%.
            card.CardPreviewTopSpacing = CardPreviewTotalSpacingHeight.Percent(35).Clamp(35.Px());
            card.CardPreviewBottomSpacing = CardPreviewTotalSpacingHeight.Percent(65);
            card.ViewModel.IsInWallet = true;
            card.ViewModel.CardModel = item;
            card.OnCardTapped = x => { HandleCardTapped(x); };
            card.OnCardSwipedUp = id => { HandleCardSwipedUp(id); };
            card.OnCardSwipedDown = id => { HandleCardSwipedDown(id); };
            // The close button on any stacked card closes the whole stack with animation.
            card.OnCloseButtonTapped = id => { CloseStack(true); };
            card.CardPreviewAvailableHeight = CardPreviewAvailableHeight;
            // A profile-image tap resolves the card's owner through Delegate and opens the picker
            // for that person.
            card.OnProfileImageTapped = item => {
                var cardOwner = Delegate.GetCardOwner(item);
                PickProfileImage(cardOwner.ID, AccessInfo.UploadProfileImageMessage);
            };
            // Tagged with the card's own ID, the same value the tap and swipe callbacks pass back.
            transaction.Add(_cardStack.Id, card, card.ID);
            Cards.Add(card);
            lastCard = card;
        }

        // A failed commit is only logged; Cards still holds all the new fragments.
        try
        {
            transaction.Commit();
        }
        catch (Exception ex) { SSLogger.Log("Der skete en fejl ved åbning af kort fragments " + ex); }

        // Sizes the stack as closed.
        SetStackDimensions(-1);

        // A wallet with exactly one card previews it by itself after a delay.
        if (ViewModel.CardModels.Count == 1 && lastCard != null)
        {
            ShowOneCard(lastCard);
        }
    }

    /// <summary>
    /// async void, so the caller is not held up and sees no exception. Because the single card
    /// starts unpreviewed, this "tap" previews it rather than opening it.
    /// </summary>
    async void ShowOneCard(CardViewFragment lastCard)
    {
        await Task.Delay(1550);
        HandleCardTapped(lastCard.ID);
    }

    /// <summary>
    /// Two-step tap: an unpreviewed card is previewed and the rest are stacked; tapping the
    /// already-previewed card opens it full size, if access allows. With 3 cards and a tap on
    /// unpreviewed card 1: card 1 is previewed, card 0 is the preceding card, card 2 is stacked,
    /// and the stack is sized for index 1.
    /// </summary>
    void HandleCardTapped(string id)
    {
        int i = 0;
        int previewedCardIndex = -1;
        int cardID = 0;
        CardViewFragment preceedingCard = null;
        CardViewFragment cardToOpen = null;
        List<CardViewFragment> cardsToStack = new List<CardViewFragment>();
        CardModel cardModel = null;

        bool animateStack = false;

        Cards.ForEach(x =>
        {
            if (x.ID == id)
            {
                cardID = x.ViewModel.CardModel.Id;
                if (i > 0)
                {
                    // The card just before the tapped one is kept out of the stacked list below.
                    preceedingCard = Cards[i - 1];
                }
                if (x.IsPreviewed)
                {
                    cardToOpen = x;
                    cardModel = ViewModel.CardModels[i];
                }
                else
                {
                    animateStack = true;
                    x.ShowPreviewed();
                    previewedCardIndex = i;
                }
            }
            else
            {
                animateStack = true;
                cardsToStack.Add(x);
            }

            i++;
        });

        // Runs before the open branch too, so the preceding card is adjusted even when a card is
        // about to open.
        if (preceedingCard != null)
        {
            cardsToStack.Remove(preceedingCard);
            preceedingCard.ShowPreviewed(false);
        }

        if (cardToOpen != null)
        {
            // Access is checked only when opening, not when previewing.
            var access = Delegate.GetCardAccess(cardToOpen.ViewModel.CardModel);
            if (access.State == AccessInfo.AccessState.Denied)
            {
                // A missing profile image leads to the image picker if the owner may upload, a
                // plain dialog if not, and an alert with the reason code if no owner is found. Any
                // other denial shows the dialog text.
                if (access.Reason == "profile_image_missing")
                {
                    var cardOwner = Delegate.GetCardOwner(cardToOpen.ViewModel.CardModel);
                    if (!access.CanUploadProfileImage)
                    {
                        ShowAlertDialog(access.DialogText.Title, access.DialogText.Content, TXT.Ok);
                        return;
                    }
                    if (cardOwner == null)
                    {
                        DialogUtils.ShowAlert(Activity, access.Reason);
                        return;
                    }

                    PickProfileImage(cardOwner.ID, access.DialogText.Title);
                    return;
                }
                ShowAlertDialog(access.DialogText.Title, access.DialogText.Content, TXT.Ok);
                return;
            }

            // Opens from the card's window frame and returns before restacking, so the stack stays
            // as it was behind the open card.
            DisplayCard(cardToOpen.ViewModel.CardModel, cardToOpen.CardWindowFrame);
            _displayedCardOrigin = cardToOpen;
            return;
        }

        cardsToStack.ForEach(x => x.ShowStacked());
        cardsToStack.Clear();

        // False only when the tapped card is the only card and was already previewed.
        if (animateStack)
            AnimateStackChanges();

        // Still -1 here only when no card matched the id; then every card was stacked and the
        // stack is sized closed.
        SetStackDimensions(previewedCardIndex);
        OnCardStackOpened?.Invoke();
        // cardID stays 0 when no card matched, and HandleCardPreviewSettled ignores 0.
        HandleCardPreviewSettled(cardID, id);

        ClubCardSponsorListViewModel.CanTrackSponsorVisits = true;
    }
    void HandleCardSwiped(CardViewFragment card)
    {
        HandleCardSwiped(card.ID);
    }
    /// <summary>
    /// Swipe toggle: a previewed card goes back to stacked and clears the preceding card; an
    /// unpreviewed one is previewed. Unlike a tap it always animates and never opens a card.
    /// </summary>
    void HandleCardSwiped(string id)
    {
        int i = 0;
        int previewedCardIndex = -1;
        int cardID = 0;
        CardViewFragment preceedingCard = null;
        List<CardViewFragment> cardsToStack = new List<CardViewFragment>();

        Cards.ForEach(x =>
        {
            if (x.ID == id)
            {
                cardID = x.ViewModel.CardModel.Id;
                if (i > 0)
                {
                    preceedingCard = Cards[i - 1];
                }
                if (x.IsPreviewed)
                {
                    x.ShowStacked();
                    preceedingCard = null;
                }
                else
                {
                    x.ShowPreviewed();
                    previewedCardIndex = i;
                }
            }
            else
            {
                cardsToStack.Add(x);
            }
            // Checked on every pass once the preceding card is set; List.Remove does nothing when
            // the card is already gone.
            if (preceedingCard != null)
            {
                cardsToStack.Remove(preceedingCard);
                preceedingCard.ShowPreviewed(false);
            }
            i++;
        });

        cardsToStack.ForEach(x => x.ShowStacked());
        cardsToStack.Clear();

        AnimateStackChanges();

        SetStackDimensions(previewedCardIndex);
        OnCardStackOpened?.Invoke();
        HandleCardPreviewSettled(cardID, id);

        ClubCardSponsorListViewModel.CanTrackSponsorVisits = true;
    }
    /// <summary>
    /// Swiping up moves the preview forward. With 3 cards and card 0 previewed, a swipe up on card
    /// 0 previews card 1 and card 0 becomes its preceding card. On the last card it only previews
    /// that card if not already previewed.
    /// </summary>
    void HandleCardSwipedUp(string id)
    {
        Console.WriteLine("SwipedUp");



        var targetCard = GetCard(id);
        if (targetCard != null)
        {
            // Cards.Last() is safe here: targetCard was found, so Cards is not empty.
            if (id == Cards.Last().ID)
            {
                if (!targetCard.IsPreviewed)
                    HandleCardSwiped(targetCard);
            }
            else
            {
                if (targetCard.IsPreviewed)
                {
                    var nextCard = Cards[Cards.IndexOf(targetCard) + 1];
                    HandleCardSwiped(nextCard);
                }
                else
                {
                    HandleCardSwiped(targetCard);

                }
            }
        }
    }
    /// <summary>
    /// Swiping down only acts on a previewed card: on the first card it closes the stack, otherwise
    /// the card before it gets the swipe and the swiped card is stacked.
    /// </summary>
    void HandleCardSwipedDown(string id)
    {
        Console.WriteLine("SwipedDown");
        var targetCard = GetCard(id);
        if (targetCard != null)
        {
            if (!targetCard.IsPreviewed) return;

            if (id == Cards[0].ID)
            {
                CloseStack(true);
            }
            else
            {
                var nextCard = Cards[Cards.IndexOf(targetCard) - 1];
                HandleCardSwiped(nextCard);
            }
        }
    }

    /// <summary>
    /// Every card is stacked and undimmed; OnCardStackClosed fires only through the transition
    /// callback, so a non-animated close raises no event.
    /// </summary>
    private void CloseStack(bool animated)
    {
        Cards.ForEach(x => { x.ShowStacked(); x.ShowDimmed(false); });
        if (animated)
            AnimateStackChanges(OnCardStackClosed);
        // The stack is resized to its closed height after the transition has been started.
        ResetStackPosition();
    }

    private CardViewFragment GetCard(string id)
    {
        // Null when no card has the id; throws if two cards share it.
        return Cards.SingleOrDefault(x => x.ID == id);
    }


    void AnimateStackChanges()
    {
        AnimateStackChanges(null);
    }

    void AnimateStackChanges(Action onComplete)
    {
        var duration = 500;

        // The completion callback is only attached when one is given.
        if (onComplete != null)
        {
            RootLayout.BeginDelayedOvershootTransition(duration, transition => onComplete());
            return;
        }
        else
        {
            RootLayout.BeginDelayedOvershootTransition(duration);
        }
    }

    /// <summary>
    /// Moves the bottom guideline and sets the stack height for a preview index, with -1 meaning
    /// closed. With 3 cards, a 50 peek, 800 available and a 600 card: -1 gives height 150; index 0
    /// gives 50×2+800 = 900; index 1 gives 50×1+800+600+15 = 1465.
    /// </summary>
    private void SetStackDimensions(int previewIndex)
    {
        int GetPosition()
        {
            int index = previewIndex + 1;

            // When previewing, the bottom sits below the preview area plus one peek per card after
            // the previewed one; closed, it sits at ViewHeight. Both then get 45 added.
            return (previewIndex > -1
                ? CardPreviewTopEdge + CardPreviewAvailableHeight + (CardPeekHeight * (Cards.Count - index))
                : ViewHeight) + 45.Px();
        }

        int GetHeight()
        {
            if (previewIndex == -1)
            {
                return CardPeekHeight * Cards.Count;
            }
            if (previewIndex == 0)
            {
                return (CardPeekHeight * (Cards.Count - 1)) + CardPreviewAvailableHeight;
            }

            return (CardPeekHeight * (Cards.Count - 2)) + CardPreviewAvailableHeight + CardBaseHeight + 15.Pixels();
        }

        int testPos = GetPosition() + 20.Px();
        // The logged position and height include a 20-pixel margin and the collapsed card's extra
        // height plus overlap, passed through Clamp(20.Px()).
        int testHeight = GetHeight() + (CardViewFragment.CardCollapsedExtraHeight + CardStackOverlap).Clamp(20.Px());

        SSLogger.Log($"SetStackDimensions - Position: {testPos} | Height: {testHeight}");

        var constraintKey = "wallet_constraints";
        RootLayout.SetGuidelinePosition(testPos, BottomGuidelineName);

        // Anchor, width and centering are queued once; queueing them again would add duplicate
        // constraints under the same key.
        if (_firstLayoutPass)
        {
            ANLayoutConstraints.Queue(constraintKey,
                _cardStack.ConstrainToGuide(ConstraintAnchor.Bottom, _cardStackBottomGuideId),
                _cardStack.ConstrainWidth(Screen.Width.Percent(95)),
                _cardStack.ConstrainCenterX()
            );

            if (_debugBottomDisplayer != null)
            {
                ANLayoutConstraints.Queue(constraintKey,
                    _debugBottomDisplayer.ConstrainToGuide(ConstraintAnchor.Top, _cardStackBottomGuideId),
                    _debugBottomDisplayer.ConstrainWidth(Screen.Width.Percent(50)),
                    _debugBottomDisplayer.ConstrainRight(),
                    _debugBottomDisplayer.ConstrainBottom(),
                    _debugBottomDisplayer.ConstrainHeight(0)
                );
            }
        }

        // Height is the only constraint changed on later calls.
        ANLayoutConstraints.Queue(constraintKey,
            _cardStack.ConstrainHeight(testHeight)
        );
        ANLayoutConstraints.ActivateQueue(constraintKey);
        _firstLayoutPass = false;
    }

    void ResetStackPosition()
    {
        SetStackDimensions(-1);
    }


    /// <summary>
    /// Opens a full-size card over the root layout, starting from rect, the stacked card's frame.
    /// Only one can be open; a second request is ignored.
    /// </summary>
    private void DisplayCard(CardModel cardModel, Rectangle rect)
    {

        Console.WriteLine($"x:{rect.X}  y:{rect.Y}  w:{rect.Width}  h:{rect.Height}");

        if (_displayedCard != null) return;

        OnWillDisplayCard?.Invoke();

        FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
        // Hides the navigation bar while a card is open; DismissCard sends false to show it again.
        MessageBus.Current.SendMessage(true, "HideNavigationBar");

        _displayedCard = new CardViewFragment(rect);
        _displayedCard.Delegate = Delegate;
        _displayedCard.CardWidth = _cardWidthDisplayed;
        _displayedCard.CardHeight = _cardHeightDisplayed;
        _displayedCard.CardBaseHeight = CardBaseHeight;
        _displayedCard.ViewModel.CardModel = cardModel;
        _displayedCard.OnCardSwipedUp = id => { HandleOpenCardSwipedUp(); };
        _displayedCard.OnCardSwipedDown = id => { HandleOpenCardSwipedDown(); };
        _displayedCard.OnCloseButtonTapped = id => { DismissCard(); };
        // Did-display and did-dismiss events come from the card's own transition callbacks, not
        // from this method.
        _displayedCard.OnDidFinishOpenTransition = id => { OnDidDisplayCard?.Invoke(); };
        _displayedCard.OnRequestDismissal = id => { DismissCard(); };
        _displayedCard.OnDidFinishCloseTransition = id => { OnDidDismissCard?.Invoke(); };

        transaction.Add(RootLayout.Id, _displayedCard, _displayedCard.ID);
        transaction.Commit();
    }

    /// <summary>
    /// Does nothing when no card is open. Clearing _displayedCard right after the commit is what
    /// lets DisplayCard open another card.
    /// </summary>
    public void DismissCard()
    {
        if (_displayedCard != null)
        {
            OnWillDismissCard?.Invoke();

            FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
            transaction.Remove(_displayedCard);
            transaction.Commit();
            _displayedCard = null;

            MessageBus.Current.SendMessage(false, "HideNavigationBar");
        }

    }

    /// <summary>
    /// Swiping up on an open card only logs.
    /// </summary>
    private void HandleOpenCardSwipedUp()
    {
        Console.WriteLine("OpenCardSwipedUp");
    }

    private void HandleOpenCardSwipedDown()
    {
        DismissCard();
    }

    /// <summary>
    /// Lets the user pick a photo, uploads it for the given person and refreshes the wallet. On
    /// success the API is expected to return the new image URL in ExtraReturnObj. Only an http URL
    /// updates the local user and reloads card images. "UpdateWalletData" is sent after any
    /// successful API result.
    /// </summary>
    private void PickProfileImage(long cardOwnerPersonID, string prePickMessage)
    {
        Action<MediaPickerImage> OnSelectedImage = async pickerImage =>
        {
            DialogUtils.Hud.ShowSpinner(Context);
            var result = await PersonAPI.UpdatePersonProfileImage(cardOwnerPersonID, pickerImage.Base64);
            DialogUtils.Hud.Dismiss(Context);
            if (result.IsSuccess)
            {
                var profileImageUrl = result.ExtraReturnObj as string;
                if (profileImageUrl is string && profileImageUrl.HasVisibleCharacters() && profileImageUrl.IsHttp())
                {
                    AuthorizationUtils.UpdateLocalUserProfileImage(profileImageUrl, null);
                    var cardViewModel = ViewModelProvider.Instance.GetFirst<CardWalletViewModel>();
                    if (cardViewModel != null)
                    {
                        var cardModels = await cardViewModel.GetWalletCards.Execute();
                        if (cardModels != null && cardModels.NotNullAndAny())
                        {
                            // Images are reloaded by index only when the refetched count matches
                            // the cards shown; otherwise the pairing would be wrong and the reload
                            // is skipped.
                            if (cardModels.Count == Cards.Count)
                            {
                                await Task.Delay(500);
                                for (int i = 0; i < cardModels.Count; i++)
                                {
                                    CardViewFragment cardFragment = Cards[i];
                                    CardModel cardModel = cardModels[i];
                                    cardFragment.CardView.ReloadProfileImageIfNeeded(cardModel, cardOwnerPersonID, AuthorizationUtils.LocalPerson.ID);
                                }
                            }
                        }
                    }
                    DialogUtils.Hud.Dismiss(Context);
                }
                else
                {
                    DialogUtils.Hud.Dismiss(Context);
                    ProfileImageUpdateFailed(result.MessageText);
                }
                MessageBus.Current.SendMessage<object>(null, "UpdateWalletData");
            }
            else
            {
                DialogUtils.Hud.Dismiss(Context);
                ProfileImageUpdateFailed(result.MessageText);
            }
        };

        var settings = new MediaPickerSettings()
        {
            PickerTitle = TXT.Get("profile_image"),
            PrePickUserMessage = TXT.Get("card_profileimage_required_missing_taltenex_info") + ControlChars.NewLines(2) + TXT.Get("card_profileimage_passport_info") + ControlChars.NewLines(2) + TXT.Get("card_profileimage_passport_confirm")
        };

        RequestImageFromMediaPicker(OnSelectedImage, settings);
    }

    void ProfileImageUpdateFailed(string dbReturnMessage)
    {
        // Falls back to a generic localized message when the server returned none.
        var message = dbReturnMessage ?? TXT.Get("profile_image_update_failed");
        DialogUtils.ShowAlert(Context, message, TXT.Get("error"));
    }

    /// <summary>
    /// Tells the previewed card and its info view that the preview has settled. The card must match
    /// both the model id and the fragment id, and ids of 0 or less are ignored.
    /// </summary>
    void HandleCardPreviewSettled(int cardID, string cardViewID)
    {
        SSLogger.Log("CARD SHOWED");
        if (cardID > 0)
        {
            var card = Cards.FirstOrDefault(x => x.ViewModel.CardModel.Id == cardID && x.ID == cardViewID);
            if (card != null)
            {
                card.CardView.PreviewSettled();
                card.CardInfoView.PreviewSettled();
            }
        }
    }
}
