/*
 * Builds a match-information tile as a vertical stack of optional sections inside the tile's
 * content view. InitTile reads the match and the optional match info from the configuration and
 * picks the sections that apply: referees, match persons, general information, TV, spectators,
 * remarks and kit. It chains each new section below the previous one through the lastView
 * variable, so a skipped section leaves no gap. Most sections come from GetSectionView, fed with
 * TextRow values built by the GetTextRow overloads. The last section is either placed above the
 * bottom button group or pinned to the bottom of the content view, which closes the vertical
 * chain.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Match;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Drawing;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Globalization;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Match
{
    /// <summary>
    /// The whole layout is built once in InitTile from the configuration; UpdateTile adds nothing
    /// to the base behaviour.
    /// </summary>
    public class MatchInfoTileView : ListItemTileView
    {
		/// <summary>
		/// These fields hold views created in InitTile; the ones for optional sections stay null
		/// when their section is skipped.
		/// </summary>
		FDKLabel _titleLabel;
		FDKLabel _subtitleLabel;
		FDKLabel _tvLabel;
		FDKLabel _tvChannelLabel;
		SSConstraintLayout _headerView;
		SSConstraintLayout _refereeView;
		SSConstraintLayout _matchPersonView;
		SSConstraintLayout _informationView;
		global::Android.Widget.ImageView _tvIcon;
		global::Android.Widget.ImageView _tvChannelLogo;

		public MatchInfoTileView(Context context, MatchInfoTileConfiguration configuration) : base(context, configuration)
		{
			
		}
		protected override void InitTile()
		{
			base.InitTile();

			// The constructor only accepts a MatchInfoTileConfiguration, so this cast holds as
			// long as Configuration is the object passed in.
			var config = (MatchInfoTileConfiguration)Configuration;
			var m = config.Match;
			// matchInfo may be null; every later use is guarded by a null check together with
			// IsRefMatch.
			var matchInfo = config.MatchInfo != null ? config.MatchInfo : null;

			_headerView = new (Context);
			ContentView.Add(_headerView);

			ContentView.SetLayoutMargins(20.Px(), 20.Px(), 20.Px(), 20.Px());

			_titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size);
			_titleLabel.Text = "Kampinformation";
			_headerView.Add(_titleLabel);
			// The header sits 20px below the top of the content view and starts the chain that
			// every later section hangs from.
			ANLayoutConstraints.Activate([
				_headerView.ConstrainTop(20.Px()),
				_headerView.ConstrainFillWidth(20.Px()),
				_headerView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				_titleLabel.ConstrainLeft(),
				_titleLabel.ConstrainFillWidth(),
				_titleLabel.ConstrainHeightGreaterThanOrEqualTo(20.Px())
			]);

			// lastView always refers to the bottom-most section added so far; each section
			// constrains its top to it and then replaces it.
			var lastView = _headerView;

			// Only national matches get a subtitle, placed inside the header directly under the
			// title.
			if (m.National.IsNationalMatch)
			{
				_subtitleLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.GroupTitle.Size);
				_subtitleLabel.Text = m.MatchName;
				_headerView.Add(_subtitleLabel);
				ANLayoutConstraints.Activate([
					_subtitleLabel.ConstrainTopToBottom(_titleLabel),
					_subtitleLabel.ConstrainFillWidth(),
					_subtitleLabel.ConstrainHeightGreaterThanOrEqualTo(20.Px())
				]);
			}

			// Dommer
			if (m.IsRefMatch && matchInfo != null)
			{
				// This writes the referees from the match info onto the match object held by the
				// configuration, so anything else holding that object sees the new list.
				m.Referees = matchInfo.Referees;
			}

			if (m.Referees.NotNullAndAny())
			{
				// FindIndex returns -1 when no referee has type id 1, and index 0 needs no move,
				// so only a positive index triggers the move. For type ids [2, 1, 3], the index is
				// 1 and that referee is moved to position 0.
				int refereeIndex = m.Referees.FindIndex(x => x.RefereeTypeId == 1);
				if (refereeIndex > 0)
				{
					m.Referees.MoveItem(refereeIndex, 0);
				}

				var textRows = new List<TextRow>();
				foreach (var referee in m.Referees)
				{
					// The three-argument overload puts the country on a second line under the
					// name, and the upper-cased type name in the right column.
					textRows.Add(GetTextRow(referee.Person.FullName, referee.CountryName, referee.RefereeTypeName.ToUpper()));
				}

				// Referee rows give the wider 0.6 share to the left column, because it carries the
				// name and the country.
				_refereeView = GetSectionView("MatchInfo_Referee", textRows, leftFont: StyleManager.AppFont.Regular(), leftFontSize: 14, rightFont: StyleManager.AppFont.SemiBold(), rightFontSize: 12, leftColumnWeight: 0.6f, rightColumnWeight: 0.4f);

				ContentView.Add(_refereeView);
				ANLayoutConstraints.Activate([
					_refereeView.ConstrainTopToBottom(lastView),
					_refereeView.ConstrainFillWidth(20.Px()),
					_refereeView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);

				lastView = _refereeView;
			}

			// Kampholdspersoner
			if (m.MatchPersonList.NotNullAndAny())
			{
				var textRows = new List<TextRow>();
				foreach (var matchPerson in m.MatchPersonList)
				{
					textRows.Add(GetTextRow(matchPerson.PersonName, matchPerson.TypeName.ToUpper()));
				}

				if (textRows.Count > 0)
				{
					_matchPersonView = GetSectionView("MatchInfo_MatchPerson", textRows, leftFont: StyleManager.AppFont.Regular(), leftFontSize: 14, rightFont: StyleManager.AppFont.SemiBold(), rightFontSize: 12, leftColumnWeight: 0.6f, rightColumnWeight: 0.4f);

					ContentView.Add(_matchPersonView);
					ANLayoutConstraints.Activate([
						_matchPersonView.ConstrainTopToBottom(lastView),
						_matchPersonView.ConstrainFillWidth(20.Px()),
						_matchPersonView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
					]);

					lastView = _matchPersonView;
				}
			}

			// Information
			if (!m.National.IsNationalMatch)
			{
				// Only non-national matches get this section; match number, row and pool are
				// always listed, even when their values are empty.
				List<TextRow> textRows = [
					GetTextRow("KAMPNR.", m.MatchId.ToString()),
					GetTextRow("RÆKKE", m.RowName),
					GetTextRow("PULJE", m.PoolName)
				];



				// Organizer and reported rows are added only for matches that are not referee
				// matches; the reported row also needs HasPosition to be false.
				if (!m.IsRefMatch)
				{
					if (m.OrganizerName.HasVisibleCharacters()) textRows.Add(GetTextRow("ARRANGØR", m.OrganizerName));

					if (!m.HasPosition)
					{
						textRows.Add(GetTextRow("INDBERETTET", m.HasResult ? TXT.Get("yes") : TXT.Get("no")));
					}

				}

				// Fonts are left out here, so GetSectionView falls back to SemiBold labels on the
				// left and Regular values on the right.
				_informationView = GetSectionView("MatchInfo_Information", textRows, leftFontSize: 12, rightFontSize: 14, leftColumnWeight: 0.3f, rightColumnWeight: 0.7f);

				ContentView.Add(_informationView);
				ANLayoutConstraints.Activate([
					_informationView.ConstrainTopToBottom(lastView),
					_informationView.ConstrainFillWidth(20.Px()),
					_informationView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);
				lastView = _informationView;
			}

			// TV
			if (m.TvChannelName.HasCharacters() || (m.National.IsNationalMatch && m.National.TvChannelStreamLink.IsHttp(true)))
			{
				// imageSize sets the icon size and also the height of each text row, so labels
				// line up with the icon and the logo.
				int imageSize = 24.Px();

				var tvSectionView = new SSConstraintLayout(Context);
				ContentView.Add(tvSectionView);

				_tvIcon = new(Context);
				_tvIcon.SetResourceImageWithTint("MatchInfo_Television", StyleManager.AppColor.TaltenexRed.Color);
				tvSectionView.Add(_tvIcon);
				ANLayoutConstraints.Activate([
						_tvIcon.ConstrainLeft(),
						_tvIcon.ConstrainTop(20.Px()),
						_tvIcon.ConstrainSize(imageSize)
				]);

				// The section's own height is only bounded from below; its real height comes from
				// the icon and the optional channel row inside it.
				ANLayoutConstraints.Activate([
					tvSectionView.ConstrainTopToBottom(lastView),
					tvSectionView.ConstrainFillWidth(20.Px()),
					tvSectionView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);
				lastView = tvSectionView;

				// TV Row for match
				if (m.TvChannelName.HasVisibleCharacters())
				{
					var tvRowView = new SSConstraintLayout(Context);
					tvSectionView.Add(tvRowView);

					// TV bureau / streamingudbyder
					_tvLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold());
					_tvLabel.SetTextSize(12);
					// The left label reads TV for national matches and LEVERANDØR otherwise.
					_tvLabel.Text = m.National.IsNationalMatch ? "TV" : "LEVERANDØR";
					tvRowView.Add(_tvLabel);

					// TV-kanal / streamingudbyder (tekst)
					_tvChannelLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular());
					_tvChannelLabel.Text = m.TvChannelName;
					_tvChannelLabel.SetTextSize(14);
					tvRowView.Add(_tvChannelLabel);

					// TV-kanal / streamingudbyder (billede)
					_tvChannelLogo = new(Context);
					_tvChannelLogo.SetScaleType(ImageView.ScaleType.CenterInside);
					// The logo starts fully transparent and fades in only when the image load
					// reports success. On failure it stays invisible but still takes its 24px
					// slot.
					_tvChannelLogo.Alpha = 0;
					_tvChannelLogo.SetImage(m.TvChannelImageUrl.ToUri(), true, ImageView.ScaleType.CenterInside, success =>
					{
						if (success)
						{
							_tvChannelLogo.FadeAlphaTo(1);
						}
					});
					tvRowView.Add(_tvChannelLogo);

					// The label is pinned left and the channel name right; the logo's right edge
					// sits 5px left of the channel name, so a longer name pushes the logo further
					// left.
					ANLayoutConstraints.Activate([

						_tvLabel.ConstrainLeft(),
						_tvLabel.ConstrainTop(),
						_tvLabel.ConstrainHeight(imageSize),

						_tvChannelLabel.ConstrainRight(),
						_tvChannelLabel.ConstrainTop(),
						_tvChannelLabel.ConstrainHeight(imageSize),

						_tvChannelLogo.Constrain(ConstraintAnchor.Right, _tvChannelLabel, ConstraintAnchor.Left, 5.Px()),
						_tvChannelLogo.ConstrainTop(),
						_tvChannelLogo.ConstrainSize(imageSize),

						// Layout for row
						tvRowView.ConstrainTopToBottom(_tvIcon, 10.Px()),
						tvRowView.ConstrainFillWidth(),
						tvRowView.ConstrainHeightGreaterThanOrEqualTo(0),
					]);
				}

				// TV for national match
				if (m.National.IsNationalMatch)
				{
					bool hasStreamAvailable = m.National.TvChannelStreamLink.IsHttp(true);
					// TV-streaming

					var tvStreamView = new SSConstraintLayout(Context);
					// The stream view is added to the content view, not to the TV section, and
					// chained 10px below it, because lastView is the TV section at this point.
					ContentView.Add(tvStreamView);

					var streamLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 12);
					streamLabel.Text = "STREAM";
					tvStreamView.Add(streamLabel);

					var streamAvailableLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, GravityFlags.Right);
					// hasStreamAvailable uses the same IsHttp(true) test as the section condition
					// above.
					streamAvailableLabel.Text = hasStreamAvailable ? TXT.Yes : TXT.No;
					tvStreamView.Add(streamAvailableLabel);

					ANLayoutConstraints.Activate([
						tvStreamView.ConstrainTopToBottom(lastView, 10.Px()),
						tvStreamView.ConstrainFillWidth(20.Px()),
						tvStreamView.ConstrainHeightGreaterThanOrEqualTo(0),

						streamLabel.ConstrainLeft(),
						streamLabel.ConstrainTop(),
						streamLabel.ConstrainHeight(imageSize),

						streamAvailableLabel.ConstrainRight(),
						streamAvailableLabel.ConstrainTop(),
						streamAvailableLabel.ConstrainHeight(imageSize)
					]);
					lastView = tvStreamView;
				}
			}

			// Tilskuere
			if (m.National.IsNationalMatch && m.National.Spectators > 0)
			{
				// Danish formatting with N0 groups thousands with a period and drops decimals:
				// 12345 spectators shows as "12.345".
				string numberFormat = string.Format(System.Globalization.CultureInfo.CreateSpecificCulture("da-DK"), "{0:N0}", m.National.Spectators);
				var textRows = new List<TextRow>()
				{
					GetTextRow("TILSKUERE", numberFormat),
				};
				var spectatorSectionView = GetSectionView("MatchInfo_Spectators", textRows, leftFontSize: 12, rightFontSize: 14, leftColumnWeight: 0.3f, rightColumnWeight: 0.7f);

				ContentView.Add(spectatorSectionView);
				ANLayoutConstraints.Activate([
					spectatorSectionView.ConstrainTopToBottom(lastView),
					spectatorSectionView.ConstrainFillWidth(20.Px()),
					spectatorSectionView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);
				lastView = spectatorSectionView;
			}

			// DIWA beskrivelse
			if (Global.IsDevDebug && m.National.LocalRemarks.IsNullEmptyOrWhiteSpace())
			{
				m.National.LocalRemarks = "Beskrivelse fra DIWA" + Environment.NewLine + Environment.NewLine + "Linie 2" + Environment.NewLine + "Linie 3";
			}

			if (m.National.IsNationalMatch && m.National.LocalRemarks.HasVisibleCharacters())
			{
				var textRows = new List<TextRow>()
				{
					GetTextRow(m.National.LocalRemarks, ""),
				};
				// Weights 1 and 0 give the remark the full row width; the right text is empty.
				var nationalRemarkView = GetSectionView("MatchInfo_Remarks", textRows, leftFont: StyleManager.AppFont.Regular(), leftFontSize: 14, rightFont: StyleManager.AppFont.Regular(), rightFontSize: 14, leftColumnWeight: 1, rightColumnWeight: 0);

				ContentView.Add(nationalRemarkView);
				ANLayoutConstraints.Activate([
					nationalRemarkView.ConstrainTopToBottom(lastView),
					nationalRemarkView.ConstrainFillWidth(20.Px()),
					nationalRemarkView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);
				lastView = nationalRemarkView;
			}

			// Tøjoplysninger (refereret kamp)
			if (m.IsRefMatch && matchInfo != null)
			{
				// Each team's name goes on the left and its kit description, from
				// GetClothesString, on the right.
				List<TextRow> textRows = [
					GetTextRow(m.HomeTeamName, GetClothesString(matchInfo.HomeClothes)),
					GetTextRow(m.AwayTeamName, GetClothesString(matchInfo.AwayClothes)),
				];

				var sectionView = GetSectionView("MatchInfo_Clothes", textRows, leftFontSize: 12, rightFontSize: 14, leftColumnWeight: 0.3f, rightColumnWeight: 0.7f);

				ContentView.Add(sectionView);
				ANLayoutConstraints.Activate([
					sectionView.ConstrainTopToBottom(lastView),
					sectionView.ConstrainFillWidth(20.Px()),
					sectionView.ConstrainHeightGreaterThanOrEqualTo(20.Px()),
				]);
				lastView = sectionView;
			}


			// Bund knap
			if (config.ActionButtonGroup != null)
			{
				// The button group is placed below lastView; otherwise lastView is pinned 20px
				// above the bottom of the content view, which ends the vertical chain.
				InitBottomAnchoredButtonGroup(config.ActionButtonGroup, lastView, 20.Px());
			}
			else
			{
				ANLayoutConstraints.Activate([
					lastView.ConstrainBottom(20.Px())
				]);
			}
		}

		public override void UpdateTile(object data)
		{
			base.UpdateTile(data);
		}

		/// <summary>
		/// Builds one section: a tinted 24px icon 20px from the top, then a vertical LinearLayout
		/// 10px below it that fills the width and wraps its height, with one two-column row per
		/// TextRow. Null fonts fall back to SemiBold on the left and Regular on the right, and an
		/// icon name without visible characters falls back to a dummy icon.
		/// </summary>
		SSConstraintLayout GetSectionView(string iconBundleName, List<TextRow> textRows, Typeface leftFont = null, float leftFontSize = 12, Typeface rightFont = null, float rightFontSize = 14, float leftColumnWeight = 0.3f, float rightColumnWeight = 0.7f)
		{
			if (leftFont == null) leftFont = StyleManager.AppFont.SemiBold();
			if (rightFont == null) rightFont = StyleManager.AppFont.Regular();

			var view = new SSConstraintLayout(Context);

			// Rows
			var layout = new LinearLayout(Context);
			layout.Orientation = Orientation.Vertical;
			layout.SetSpacing(10.Px());
			layout.SetGravity(GravityFlags.Center);
			view.Add(layout);

			// Icon
			var icon = new global::Android.Widget.ImageView(Context);
			view.Add(icon);
			icon.SetResourceImageWithTint(iconBundleName.HasVisibleCharacters() ? iconBundleName : "MO_DummyIcon_80", StyleManager.AppColor.TaltenexRed.Color);
			ANLayoutConstraints.Activate([
					icon.ConstrainLeft(),
					icon.ConstrainTop(20.Px()),
					icon.ConstrainSize(24.Px())
				]);

			ANLayoutConstraints.Activate([
					layout.ConstrainFillWidth(),
					layout.ConstrainTopToBottom(icon, 10.Px()),
					layout.ConstrainWrapHeight()
				]);

			foreach (var textRow in textRows)
			{
				// Row
				var row = new TwoColumnTextContainerView(Context, leftColumnWeight, rightColumnWeight);
				layout.Add(row);
				AndroidViewExtensions.SetLinearLayoutParameters(row, LP.MatchParent, LP.WrapContent);

				// Left text
				row.LeftTextView.ResetAll();
				row.LeftTextView.AddAttributedText(textRow.LeftText, leftFont, leftFontSize, textRow.TextColor);

				// Extra text goes on its own line in the right-hand font and size. For referees
				// that is the country, shown in 12pt SemiBold under a 14pt Regular name.
				if (textRow.LeftExtraText.HasVisibleCharacters())
				{
					row.LeftTextView.AddAttributedNewLine();
					row.LeftTextView.AddAttributedText(textRow.LeftExtraText, rightFont, rightFontSize, textRow.TextColor);
				}

				row.LeftTextView.RenderAttributedText();

				// Right text
				row.RightTextView.ResetAll();
				row.RightTextView.AddAttributedText(textRow.RightText, rightFont, rightFontSize, textRow.TextColor);
				row.RightTextView.RenderAttributedText();
			}

			return view;
		}

		/// <summary>
		/// Joins the names of the non-null shirt, trousers and socks with "-" for each kit, then
		/// trims the trailing dash. Shirt "Red", no trousers and socks "White" give "Red-White".
		/// When both kits have text they are shown on two lines, one kit alone is shown as is, and
		/// no text at all gives the localized "not_specified" text.
		/// </summary>
		public string GetClothesString(TeamClothesDTO clothes)
		{
			string homeString = string.Empty;
			if (clothes.HomeShirt != null) homeString += clothes.HomeShirt.Name + "-";
			if (clothes.HomeTrousers != null) homeString += clothes.HomeTrousers.Name + "-";
			if (clothes.HomeSocks != null) homeString += clothes.HomeSocks.Name + "-";
			// TrimEnd also strips any dashes that end the last item's own name.
			homeString = homeString.TrimEnd('-');

			string awayString = string.Empty;
			if (clothes.AwayShirt != null) awayString += clothes.AwayShirt.Name + "-";
			if (clothes.AwayTrousers != null) awayString += clothes.AwayTrousers.Name + "-";
			if (clothes.AwaySocks != null) awayString += clothes.AwaySocks.Name + "-";
			awayString = awayString.TrimEnd('-');

			string completeString = string.Empty;

			if (homeString.HasVisibleCharacters() && awayString.HasVisibleCharacters())
			{
				completeString = $"{homeString}" + Environment.NewLine + $"{awayString}";
			}
			else if (homeString.HasVisibleCharacters())
			{
				completeString = homeString;
			}
			else if (awayString.HasVisibleCharacters())
			{
				completeString = awayString;
			}

			return completeString.IsNullEmptyOrWhiteSpace() ? TXT.Get("not_specified") : completeString;
		}

		/// <summary>
		/// These overloads default the extra text to empty and the colour to FootballBlack, and all
		/// of them lead to the four-argument version.
		/// </summary>
		TextRow GetTextRow(string leftText, string rightText)
		{
			return GetTextRow(leftText, "", rightText, StyleManager.AppColor.FootballBlack.Color);
		}

		TextRow GetTextRow(string leftText, string leftExtraText, string rightText)
		{
			return GetTextRow(leftText, leftExtraText, rightText, StyleManager.AppColor.FootballBlack.Color);
		}

		TextRow GetTextRow(string leftText, string rightText, Color textColor)
		{
			return GetTextRow(leftText, "", rightText, textColor);
		}

		TextRow GetTextRow(string leftText, string leftExtraText, string rightText, Color textColor)
		{
			return new()
			{
				LeftText = leftText,
				LeftExtraText = leftExtraText,
				RightText = rightText,
				TextColor = textColor,
			};
		}

		/// <summary>
		/// TextRow carries the content of one two-column row; LeftExtraText is rendered only when
		/// it has visible characters.
		/// </summary>
		class TextRow
		{
			public string LeftText { get; set; }
			public string LeftExtraText { get; set; }
			public string RightText { get; set; }
			/// <summary>
			/// The default colour matches the one the GetTextRow overloads pass, so rows created
			/// without a colour look the same.
			/// </summary>
			public Color TextColor { get; set; } = StyleManager.AppColor.FootballBlack.Color;
		}
    }
}
