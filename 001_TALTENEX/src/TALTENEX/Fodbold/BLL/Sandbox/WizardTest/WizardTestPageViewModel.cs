/*
 * Drives a test wizard of content pages under one parent view model, filling each page with
 * simulated load delays and sample form tiles. The parent sets the title and supplies the callback
 * that type-picker dropdowns on subpages invoke. It also fakes a one-second save for every subpage
 * submit and closes the view after a confirmation dialog on the last page. Each subpage casts its
 * inherited parent to that parent type. Subpages mark themselves busy, wait one second and then
 * publish their tiles, and the generic subpage picks its tiles from its page number.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Wizard;

namespace TALTENEX.Fodbold.BLL.Sandbox.WizardTest
{
    public class WizardTestPageViewModel : WizardViewModelBase
    {
        public WizardTestPageViewModel()
        {
            ViewTitle = "Anmodning om spillercertifikat";
        }

        /// <summary>
        /// Serves as the click callback of every type-picker dropdown built by the subpages below,
        /// so each dropdown tap opens the same test alert.
        /// </summary>
        public void BeginPickType()
        {
            ShowAlertDialog("Test", "Test", TXT.Ok);
        }

        /// <summary>
        /// This is async void because it overrides a void hook. The await makes the view close only
        /// after the dialog's task completes, not while the dialog is still showing.
        /// </summary>
        public override async void HandleLastPageNextTapped()
        {
            await AwaitAlertDialog("Wizard afsluttes!", TXT.Ok, TXT.Ok);
            RequestCloseView();
        }

        /// <summary>
        /// Ignores pageIndex and always reports success after a one-second wait. The spinner is
        /// dismissed before true is returned, so it never outlives the submit call.
        /// </summary>
        public override async Task<bool> SubmitSubpage(int pageIndex)
        {
            ShowHudSpinner(TXT.Saving + "...");
            await Task.Delay(1000);
            DismissHud();
            return true;
        }
    }

    public class WizardTestSubpage1ViewModel : WizardContentViewModelBase
    {
        /// <summary>
        /// The hard cast throws InvalidCastException if this page is hosted by any parent other
        /// than WizardTestPageViewModel, and the dropdowns below depend on it to reach
        /// BeginPickType.
        /// </summary>
        protected override WizardTestPageViewModel ParentViewModel => (WizardTestPageViewModel)base.ParentViewModel;

        public WizardTestSubpage1ViewModel()
        {
            ViewSubtitle = "Side 1";
        }

        /// <summary>
        /// Because this is async void, the caller regains control at the first await. IsBusy stays
        /// true for about one second, and the tiles are assigned only after it is cleared.
        /// </summary>
        public override async void InitContent()
        {
            IsBusy = true;
            await Task.Delay(1000);
            IsBusy = false;

            // One info tile followed by six activity forms that differ only in their title.
            var items = new List<ListItemModel>
            {
                GetInfoFormTile(),
                GetActivityFormTile("Formular 1"),
                GetActivityFormTile("Formular 2"),
                GetActivityFormTile("Formular 3"),
                GetActivityFormTile("Formular 4"),
                GetActivityFormTile("Formular 5"),
                GetActivityFormTile("Formular 6"),
            };
            ScrollViewListItems = items;
        }

        /// <summary>
        /// Returns a fixed string that matches the subtitle set in the constructor.
        /// </summary>
        public override string GetPageHeaderSubtitle()
        {
            return "Side 1";
        }

        private ListItemModel GetInfoFormTile()
        {
            var controls = new List<IControlConfiguration>
            {
                CreateInfoBoxTileConfiguration("info", "Dette spørgeskema skal hjælpe med at give et indblik i processen omkring klubskifte", false)
            };
            var formConfiguration = CreateFormConfiguration(TXT.Empty, false, controls.ToArray());
            return ListItemModelFactory.Create(TileIdentifier.FormListItem, formConfiguration);
        }

        /// <summary>
        /// Each form pairs a dropdown, whose tap goes to the parent's BeginPickType, with a
        /// headline text input. The control keys typePicker and nameInput repeat in every form.
        /// </summary>
        private ListItemModel GetActivityFormTile(string title)
        {
            var controls = new List<IControlConfiguration>();
            controls.Add(CreateDropdownButtonConfiguration("typePicker", TXT.Get("type"), TXT.Get("pick_type"), ParentViewModel.BeginPickType));
            controls.Add(CreateTextInputConfiguration("nameInput", TXT.Get(new[] { "specify", "headline" }), "", TXT.Get("headline"), false, false, text =>
            {
                if (text.IsNullEmptyOrWhiteSpace())
                {
                    text = null;
                }
            }));
            var formConfiguration = CreateFormConfiguration(title, false, controls.ToArray());
            return ListItemModelFactory.Create(TileIdentifier.FormListItem, formConfiguration);
        }
    }

    public class WizardTestSubpage2ViewModel : WizardContentViewModelBase
    {
        protected override WizardTestPageViewModel ParentViewModel => (WizardTestPageViewModel)base.ParentViewModel;

        public WizardTestSubpage2ViewModel()
        {
            ViewSubtitle = "Side 2";
        }

        /// <summary>
        /// Only simulates loading: after the one-second busy period, no tiles are set.
        /// </summary>
        public override async void InitContent()
        {
            IsBusy = true;
            await Task.Delay(1000);
            IsBusy = false;
        }
    }

    public class WizardTestSubpage3ViewModel : WizardContentViewModelBase
    {
        protected override WizardTestPageViewModel ParentViewModel => (WizardTestPageViewModel)base.ParentViewModel;

        public WizardTestSubpage3ViewModel()
        {
            ViewSubtitle = "Side 3";
        }

        public override async void InitContent()
        {
            IsBusy = true;
            await Task.Delay(1000);
            IsBusy = false;

            // 29 identical rows (five rows of five plus four), and each call creates a fresh model
            // instance.
            var items = new List<ListItemModel>
            {
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
                GetTileModel(), GetTileModel(), GetTileModel(), GetTileModel(),
            };
            // Unlike the other subpages, this one publishes its rows through SetListItems instead
            // of assigning ScrollViewListItems.
            SetListItems(items);
        }

        private ListItemModel GetTileModel()
        {
            return new ListItemModel
            {
                Title = "Hej",
                Subtitle = "dig",
                CellIdentifier = "ListItem",
                ShowChevron = true,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = true
                }
            };
        }
    }

    /// <summary>
    /// Generic subpage whose content is chosen by PageNumber rather than by a separate subclass per
    /// page.
    /// </summary>
    public class WizardTestSubpageViewModel : WizardContentViewModelBase
    {
        protected override WizardTestPageViewModel ParentViewModel => (WizardTestPageViewModel)base.ParentViewModel;

        public WizardTestSubpageViewModel()
        {
        }

        public override async void InitContent()
        {
            IsBusy = true;
            await Task.Delay(1000);
            IsBusy = false;

            List<ListItemModel> items = null;
            // Page 1 gets the info tile, player details and six forms. Pages 2 and 3 get two forms
            // each, numbered on from 7 so titles don't repeat across pages. Any other PageNumber
            // leaves items null, and that null is what gets assigned.
            switch (PageNumber)
            {
                case 1:
                    items = new List<ListItemModel>
                    {
                        GetInfoFormTile(),
                        GetPlayerDetailsFormTile(),
                        GetActivityFormTile("Formular 1"),
                        GetActivityFormTile("Formular 2"),
                        GetActivityFormTile("Formular 3"),
                        GetActivityFormTile("Formular 4"),
                        GetActivityFormTile("Formular 5"),
                        GetActivityFormTile("Formular 6"),
                    };
                    break;
                case 2:
                    items = new List<ListItemModel>
                    {
                        GetActivityFormTile("Formular 7"),
                        GetActivityFormTile("Formular 8"),
                    };
                    break;
                case 3:
                    items = new List<ListItemModel>
                    {
                        GetActivityFormTile("Formular 9"),
                        GetActivityFormTile("Formular 10"),
                    };
                    break;
            }
            ScrollViewListItems = items;
        }

        /// <summary>
        /// Returns ViewSubtitle, which this class's constructor does not set, so the header
        /// subtitle is whatever value it has been given elsewhere.
        /// </summary>
        public override string GetPageHeaderSubtitle()
        {
            return ViewSubtitle;
        }

        private ListItemModel GetPlayerDetailsFormTile()
        {
            // Only the weight varies between text items. Size and color come from the list-item
            // subtitle font and the football black color, so all lines look alike.
            AttributedTextItem GetTextItem(string text, SystemFontWeight fontWeight)
            {
                return new AttributedTextItem
                {
                    Text = text,
                    FontWeight = fontWeight,
                    TextSize = StyleManager.AppFont.ListItemSubtitle.Size,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                };
            }

            var controls = new List<IControlConfiguration>();
            // The image uses the literal "{image-url}" string as its remote URL, with the profile
            // dummy resource name passed alongside it. Newline items split name, date, club and
            // status into four lines. "Status: " and the bold status have no newline between them,
            // so they share the last line.
            controls.Add(CreateNamedEntityViewConfiguration(
                "player_info",
                new ImageReference("{image-url}", ImageReference.ReferenceType.RemoteUrl, Lib.AppResources.GetProfileDummyImageResName()),
                null,
                new[]
                {
                    GetTextItem("First Middle Last", SystemFontWeight.Medium),
                    AttributedTextItem.Newline,
                    GetTextItem("DD-MM-YYYY", SystemFontWeight.Regular),
                    AttributedTextItem.Newline,
                    GetTextItem("Klubnavn", SystemFontWeight.Regular),
                    AttributedTextItem.Newline,
                    GetTextItem("Status: ", SystemFontWeight.Regular),
                    GetTextItem("Afventer", SystemFontWeight.Bold),
                },
                false));
            var formConfiguration = CreateFormConfiguration("Formular Title", false, controls.ToArray());
            return ListItemModelFactory.Create(TileIdentifier.FormListItem, formConfiguration);
        }

        /// <summary>
        /// Builds the same info tile as the first subpage.
        /// </summary>
        private ListItemModel GetInfoFormTile()
        {
            var controls = new List<IControlConfiguration>
            {
                CreateInfoBoxTileConfiguration("info", "Dette spørgeskema skal hjælpe med at give et indblik i processen omkring klubskifte", false)
            };
            var formConfiguration = CreateFormConfiguration(TXT.Empty, false, controls.ToArray());
            return ListItemModelFactory.Create(TileIdentifier.FormListItem, formConfiguration);
        }

        /// <summary>
        /// Duplicates the activity form builder of WizardTestSubpage1ViewModel, including its
        /// control keys and its callback to the parent's BeginPickType.
        /// </summary>
        private ListItemModel GetActivityFormTile(string title)
        {
            var controls = new List<IControlConfiguration>();
            controls.Add(CreateDropdownButtonConfiguration("typePicker", TXT.Get("type"), TXT.Get("pick_type"), ParentViewModel.BeginPickType));
            controls.Add(CreateTextInputConfiguration("nameInput", TXT.Get(new[] { "specify", "headline" }), "", TXT.Get("headline"), false, false, text =>
            {
                if (text.IsNullEmptyOrWhiteSpace())
                {
                    text = null;
                }
            }));
            var formConfiguration = CreateFormConfiguration(title, false, controls.ToArray());
            return ListItemModelFactory.Create(TileIdentifier.FormListItem, formConfiguration);
        }
    }
}
