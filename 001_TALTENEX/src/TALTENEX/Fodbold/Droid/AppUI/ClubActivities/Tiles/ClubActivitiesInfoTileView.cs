/*
 * A list tile that shows an activity's place, date, sign-up deadline and price, then either a
 * sign-up button or a red message saying why sign-up is closed, with optional action buttons under
 * it. Render builds the layout once during InitTile from the configuration's Activity, which
 * decides which controls exist. UpdateView fills in the text on each UpdateTile from the DTO
 * passed in. The button looks up a ClubActivityViewModel from ViewModelProvider by the
 * configuration's id and starts payment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.PageMode;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DataSet;
using Android.Views;
using TALTENEX.Fodbold.BLL.ViewModels.ClubActivities;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using System.Linq;
using AndroidX.Fragment.App;
using Android.Views.InputMethods;
using NumberExtensions = AlreTor.BLL.CurrentPlatform.NumberExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles
{
    public class ClubActivitiesInfoTileView : ListItemTileView
    {
        FDKButton signUpBtn;
        FDKLabel cantSignUpLbl;

        FDKInfoItemView placeView;
        FDKInfoItemView dateView;
        FDKInfoItemView lastAssingDateView;
        FDKInfoItemView priceView;
        FDKInfoItemView contactPersonView;

        /// <summary>
        /// Looked up again on every access, and the cast throws if the provider returns another
        /// type for that id.
        /// </summary>
        ClubActivityViewModel ViewModel => (ClubActivityViewModel)ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);

        public ClubActivitiesInfoTileView(Context context, ClubActivitiesTileConfiguration configuration)
            : base(context, configuration)
        {
            TouchDownVisualEffect = TouchVisualEffect.None;
        }

        protected override void InitTile()
        {
            // Render must run before any UpdateTile, because UpdateView writes into the row views
            // created there.
            base.InitTile();
            Render();
        }

        public override void UpdateTile(object data)
        {
            // The base update runs before the rows are filled, the reverse of the description
            // tile.
            base.UpdateTile(data);

            BLL.DAL.AppService.DTO.ClubActivityDTO clubActivity = (BLL.DAL.AppService.DTO.ClubActivityDTO)data;

            UpdateView(clubActivity);
        }

        void Render()
        {
            placeView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            placeView.Title = BLL.TXT.Get("place");
            // Placeholder values stay visible until the first UpdateTile replaces them.
            placeView.Value = "--.--.--";
            ContentView.Add(placeView);

            // Each row hangs below the one before it: 10 px gaps between place, date and deadline,
            // and 25 px above price.
            ANLayoutConstraints.Activate(
                    placeView.ConstrainTop(StyleManager.Dimension.TileTitleTopMargin),
                    placeView.ConstrainLeft(NumberExtensions.Px(20)),
                    placeView.ConstrainRight(NumberExtensions.Px(15)),
                    placeView.ConstrainWrapHeight()
            );

            dateView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            dateView.Title = BLL.TXT.Get("date");
            dateView.Value = "--@----.--";
            ContentView.Add(dateView);

            ANLayoutConstraints.Activate(
                    dateView.ConstrainTopToBottom(placeView, NumberExtensions.Px(10)),
                    dateView.ConstrainLeft(NumberExtensions.Px(20)),
                    dateView.ConstrainRight(NumberExtensions.Px(15)),
                    dateView.ConstrainWrapHeight()
            );

            lastAssingDateView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            lastAssingDateView.Title = "Tilmedlings \nfrist";
            ContentView.Add(lastAssingDateView);

            ANLayoutConstraints.Activate(
                    lastAssingDateView.ConstrainTopToBottom(dateView, NumberExtensions.Px(10)),
                    lastAssingDateView.ConstrainLeft(NumberExtensions.Px(20)),
                    lastAssingDateView.ConstrainRight(NumberExtensions.Px(15)),
                    lastAssingDateView.ConstrainWrapHeight()
            );

            priceView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            priceView.Title = BLL.TXT.Get("price");
            ContentView.Add(priceView);

            ANLayoutConstraints.Activate(
                    priceView.ConstrainTopToBottom(lastAssingDateView, NumberExtensions.Px(25)),
                    priceView.ConstrainLeft(NumberExtensions.Px(20)),
                    priceView.ConstrainRight(NumberExtensions.Px(15)),
                    priceView.ConstrainWrapHeight()
            );

            // Holds whichever control is created, the button or the label, so one set of
            // constraints can place it.
            View signUpViewToConstrainRequirement = null;

            if ((Configuration as ClubActivitiesTileConfiguration).Activity.OpenForSignup)
            {
                // HasSignedUp picks the button text. The button action is the same either way.
                signUpBtn = CreateButton((Configuration as ClubActivitiesTileConfiguration).Activity.HasSignedUp);
                ContentView.Add(signUpBtn);

                ANLayoutConstraints.Activate(
                    signUpBtn.ConstrainHeight(signUpBtn.ActualHeight));
                signUpViewToConstrainRequirement = signUpBtn;

            }
            else
            {
                cantSignUpLbl = new FDKLabel(
                    Context, 
                    BLL.MontserratFontWeight.Bold, 
                    15
                );
                cantSignUpLbl.Text = (Configuration as ClubActivitiesTileConfiguration).Activity.OpenForSignupText;
                cantSignUpLbl.SetTextColor(StyleManager.AppColor.CtaRed.Color);
                cantSignUpLbl.Gravity = GravityFlags.Center;
                ContentView.Add(cantSignUpLbl);

                ANLayoutConstraints.Activate(
                    cantSignUpLbl.ConstrainHeight(NumberExtensions.Px(30)));
                signUpViewToConstrainRequirement = cantSignUpLbl;

            }

            // Anchors below the contact person row when there is one, otherwise below the price
            // row. The 20 px bottom constraint ends the vertical chain, so the tile's height
            // follows its content.
            ANLayoutConstraints.Activate(
                signUpViewToConstrainRequirement.ConstrainTopToBottom(contactPersonView ?? priceView, NumberExtensions.Px(25)),
                signUpViewToConstrainRequirement.ConstrainLeft(NumberExtensions.Px(20)),
                signUpViewToConstrainRequirement.ConstrainRight(NumberExtensions.Px(20)),
                signUpViewToConstrainRequirement.ConstrainBottom(NumberExtensions.Px(20)),
                signUpViewToConstrainRequirement.ConstrainCenterX());

            // Added only when action button configurations exist, and anchored 25 below the
            // sign-up control.
            if ((Configuration as ClubActivitiesTileConfiguration).ActionButtonConfigurations != null)
            {
                InitBottomAnchoredButtonGroup(
                    new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        AlreTor.BLL.Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.TopEdge |
                        ButtonGroupConfiguration.Separator.Middle,
                        (Configuration as ClubActivitiesTileConfiguration).ActionButtonConfigurations),
                        signUpViewToConstrainRequirement,
                        25);
            }
        }

        private void ContactPersonContactDetails_Click(object sender, EventArgs e)
        {
            ShowContactOptions();
        }

        /// <summary>
        /// Builds titled options tagged "0" for email, "1" for phone and "2" for SMS. A contact
        /// with only a mobile number yields two entries, and one with neither yields an empty list.
        /// </summary>
        private void ShowContactOptions()
        {
            PersonDTO contactPerson = (Configuration as ClubActivitiesTileConfiguration).Activity.ContactPerson;

            List<(string title, string data)> contactOptionTuples = new List<(string title, string data)>();
            if (contactPerson.Email.HasCharacters())
                contactOptionTuples.Add(("Email: " + contactPerson.Email, "0"));

            if (contactPerson.Mobile.HasCharacters())
            {
                contactOptionTuples.Add(("Telefon: " + contactPerson.Mobile, "1"));
                contactOptionTuples.Add(("SMS: " + contactPerson.Mobile, "2"));
            }
        }

        private void UpdateView(ClubActivityDTO data)
        {
            // Only in dev-debug builds, this overwrites the contact person on the configuration's
            // activity with fixed sample values, changing that object in place.
            if (Global.IsDevDebug)
            {
                (Configuration as ClubActivitiesTileConfiguration).Activity.ContactPerson.FirstName = "Testy";
                (Configuration as ClubActivitiesTileConfiguration).Activity.ContactPerson.LastName = "Tester";
                (Configuration as ClubActivitiesTileConfiguration).Activity.ContactPerson.Mobile = "12345678";
                (Configuration as ClubActivitiesTileConfiguration).Activity.ContactPerson.Email = "testy@contact.example";
            }


            // A location such as "A<br>B" splits into "A" and "B". Each part is added as a line
            // with a line break after every part except the last, then rendered once.
            if (data.Location.Contains("<br>"))
            {
                placeView.ValueLabel.ResetAll();
                var lines = data.Location.Split("<br>");

                lines?.ForEach(x =>
                {
                    placeView.ValueLabel.AddAttributedText(x, StyleManager.AppFont.Regular(), 15, StyleManager.AppColor.FootballBlack.Color);

                    if (x != lines.Last())
                        placeView.ValueLabel.AddAttributedNewLine();
                });

                placeView.ValueLabel.RenderAttributedText();
            }
            else
            {
                // This branch also calls ResetAll first, like the "<br>" branch.
                placeView.ValueLabel.ResetAll();
                placeView.ValueLabel.AddAttributedText(data.Location, StyleManager.AppFont.Regular(), 15, StyleManager.AppColor.FootballBlack.Color);
                placeView.ValueLabel.RenderAttributedText();
            }

            // The two date lines are joined with a single space.
            dateView.ValueLabel.Text = data.FirstDateLine + " " + data.SecondDateLine;
            lastAssingDateView.ValueLabel.Text = data.SubscriptionDateDisplay;
            priceView.ValueLabel.Text = data.PriceText;

            //Update contactperson view if exists
            if (contactPersonView != null)
            {
                // Joins name, mobile and email with line breaks and skips empty parts. With an
                // empty name, a mobile "1" and an email "e", the result is "1", newline, "e" and
                // has no leading break.
                string val = "";
                val += data.ContactPerson.FullName.HasCharacters() ? data.ContactPerson.FullName : "";

                if (data.ContactPerson.Mobile.HasCharacters())
                    val += val.HasCharacters() ? System.Environment.NewLine + data.ContactPerson.Mobile : data.ContactPerson.Mobile;

                if (data.ContactPerson.Email.HasCharacters())
                    val += val.HasCharacters() ? System.Environment.NewLine + data.ContactPerson.Email : data.ContactPerson.Email;

                contactPersonView.ValueLabel.Text = val;
            }

        }

        /// <summary>
        /// The action ignores the button index and always calls BeginPayment on the view model from
        /// the provider.
        /// </summary>
        public FDKButton CreateButton(bool isSignUp)
        {
            return ButtonFactory.CreateButton(Context, new BLL.ControlConfiguration.ButtonConfiguration()
                   .SetText(isSignUp ? "Tilkøb" : "Tilmeld")
                   .SetIconSize(NumberExtensions.Px(15))
                   .SetSize(SizeCategory.Large)
                   .SetStyle(BLL.ControlConfiguration.ButtonConfiguration.ColorStyle.Success)
                   .SetButtonAction((index) =>
                   {
                       ViewModel.BeginPayment();
                   }));
        }
    }
}
