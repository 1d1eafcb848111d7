/*
 * Fills a list tile with one panel per ClubMember passed as data. Each panel is a rounded gray
 * constraint layout in StackView showing the club name, sport, join date and a circular logo. The
 * tile configuration decides per member whether the panel also shows an upper-cased resign reason
 * and a request button. clubViewsStartIndex marks where these panels begin in StackView, so each
 * UpdateTile call removes the previous call's panels and spacers before adding new ones. Tapping a
 * request button presents a ClubMemberResignRequestFragment for that panel's member.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using Android.Content;
using Android.Widget;
using static TALTENEX.Fodbold.BLL.Lib;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform.Factories;
using Android.Views;
using System;
using ClubMember = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubMemberModel;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport.Tiles
{
	public class PassportMembershipClubsTileView : ListItemTileView
	{
		public PassportMembershipClubsTileView(Context context, PassportMembershipClubsTileConfiguration configuration) : base(context, configuration)
		{
		}

		protected override void InitTile()
		{
			base.InitTile();

			var config = (PassportMembershipClubsTileConfiguration)Configuration;
		}

		/// <summary>
		/// Stays -1 until the first UpdateTile call, so there is nothing to remove on that call.
		/// </summary>
		int clubViewsStartIndex = -1;

		/// <summary>
		/// Club panels are appended to StackView on every call, after the panels of the previous call are removed.
		/// </summary>
		public override void UpdateTile(string title, object data)
		{
			base.UpdateTile(title, data);

			// The index is taken after base.UpdateTile, so only views this class appended are
			// removed. For example, if the base tile leaves 3 children and the last call added 5,
			// RemoveViews(3, 5) drops exactly those 5.
			if (clubViewsStartIndex >= 0 && StackView.ChildCount > clubViewsStartIndex)
				StackView.RemoveViews(clubViewsStartIndex, StackView.ChildCount - clubViewsStartIndex);
			clubViewsStartIndex = StackView.ChildCount;

			var configuration = ((PassportMembershipClubsTileConfiguration)Configuration);

			Label.ResetAll();
			Label.AddAttributedText(title, StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color);
			Label.RenderAttributedText();

			// When data is not a List<ClubMember>, the title is still rendered but no panels or
			// trailing spacer are added. An empty list adds only the trailing spacer.
			if (data is List<ClubMember> members)
			{
				members.ForEach(x =>
				{
					// All three values come from the configuration for this member. The reason
					// text is shown only when canResign is true.
					var canResign = configuration.CanResign(x);
					var reason = configuration.ResignRequestInfo(x);
					var requestDate = configuration.ResignDateTimeDisplay(x);

					var childLayout = new SSConstraintLayout(Context)
					{
						Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.BackgroundGray.Color, 5.Px()),
					};

					StackView.AddView(childLayout);

					var label = new FDKLabel(Context, true);
					childLayout.Add(label);

					label.ResetAll();
					label.AddAttributedText(x.Name, AppResources.GetFont(MontserratFontWeight.Bold), 14, StyleManager.AppColor.FootballBlack.Color);
					label.AddAttributedNewLine();
					label.AddAttributedText(x.SportsType.Name, AppResources.GetFont(MontserratFontWeight.Regular), 14, StyleManager.AppColor.FootballBlack.Color);
					label.AddAttributedNewLine(2.Px());
					label.AddAttributedText("Indmeldt", StyleManager.AppFont.Bold(), 13, StyleManager.AppColor.FootballBlack.Color);
					label.AddAttributedNewLine();
					label.AddAttributedText(x.StartDateTime.ToString("dd-MM-yyyy"), AppResources.GetFont(MontserratFontWeight.Light), 12, StyleManager.AppColor.FootballBlack.Color);
					label.RenderAttributedText();

					var logoImageView = new FDKCircularImageView(Context, StyleManager.Dimension.Images.ClubOrTeamListLogo, false, true, x.Name, false);
					childLayout.Add(logoImageView);
					logoImageView.SetImageReference(new ImageReference(x.LogoUrl, ImageReference.ReferenceType.RemoteUrl));

					// The button is always created, but it joins childLayout only in the canResign
					// branch.
					var sendBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, TXT.Get("request"), StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
				
					if (canResign)
					{
						var reasonLabel = new FDKLabel(Context, MontserratFontWeight.Bold, 12)
						{
							Text = reason.ToUpper()
						};

						reasonLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

						childLayout.Add(reasonLabel);

						// The lambda captures this panel's member, so each button opens the resign
						// request for its own club.
						sendBtn.Click += (s, e) => SendBtn_Click(x);

						sendBtn.Enabled = canResign;

						childLayout.Add(sendBtn);

						// The reason label sits 8px below the logo and the button sits 8px below
						// the reason, both right-aligned 10px from the panel edge.
						ANLayoutConstraints.Activate(
							sendBtn.ConstrainTopToBottom(reasonLabel, 8.Px()),
							sendBtn.ConstrainWidth(80.Px()),
							sendBtn.ConstrainRight(10.Px()),
							sendBtn.ConstrainHeight(sendBtn.ActualHeight),

							reasonLabel.ConstrainTopToBottom(logoImageView, 8.Px()),
							reasonLabel.ConstrainWrap(),
							reasonLabel.ConstrainRight(10.Px())
						);
					}

					// The panel fills the stack width minus 20px side margins and wraps its
					// content height.
					childLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));

					var fakeDisclosure = new FrameLayout(Context); 
					childLayout.Add(fakeDisclosure);

					// The small frame is anchored under the lowest content. That is the button
					// when it was added; otherwise it is the text label, because sendBtn is then
					// not a child of this layout.
					if (canResign)
					{
						ANLayoutConstraints.Activate(
							fakeDisclosure.Constrain(ConstraintAnchor.Top, sendBtn, ConstraintAnchor.Bottom),
							fakeDisclosure.ConstrainRight(10.Px()),
							fakeDisclosure.ConstrainSize(10.Px())
						);
					}
					else
					{
						ANLayoutConstraints.Activate(
							fakeDisclosure.Constrain(ConstraintAnchor.Top, label, ConstraintAnchor.Bottom),
							fakeDisclosure.ConstrainRight(10.Px()),
							fakeDisclosure.ConstrainSize(10.Px())
						);
					}

					// The text label spans from 20px off the left edge to the logo's left edge.
					// The logo is a fixed 36px square in the top-right corner.
					ANLayoutConstraints.Activate(
						label.ConstrainTop(10.Px()),
						label.ConstrainLeft(20.Px()),
						label.Constrain(ConstraintAnchor.Right, logoImageView, ConstraintAnchor.Left),
						label.ConstrainWrapHeight(),

						logoImageView.ConstrainTop(10.Px()),
						logoImageView.ConstrainRight(10.Px()),
						logoImageView.ConstrainSize(36.Px())
					);

					// Each panel is followed by a 10px spacer. With the extra spacer added after
					// the loop, the last panel gets 20px below it.
					StackView.AddSpacerView(10.Px());
				});

				//Add spacing at the end
				StackView.AddSpacerView(10.Px());
			}
		}

		/// <summary>
		/// Presents the resign request screen for the given membership.
		/// </summary>
		void SendBtn_Click(ClubMember member)
		{
			new ClubMemberResignRequestFragment(member).Present();
		}
	}
}
