/*
 * Renders a tile with an info box and two consent toggle switches, one for TALTENEX and one for
 * the club. Both are backed by the PassportImagesViewModel that the provider holds for the
 * configuration's id. The initial switch states come from the view model's ImageAccept entries
 * matched by TypeID. Toggling a switch sends its type id and new state through UpdateAccept, then
 * shows either the returned message or the default error. If the update did not succeed, the
 * switch is flipped back, so the UI falls back to its state before the tap.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport.Tiles;

public class PassportImagesAcceptTileView : ListItemTileView
{
	private InfoBoxView _infoBox;
	private FormCheckboxView _checkboxTALTENEX;
	private FormCheckboxView _checkboxClub;

	/// <summary>
	/// Resolved on every access rather than cached, so each read gets whatever the provider holds
	/// for this id at that moment.
	/// </summary>
	private PassportImagesViewModel ViewModel => (PassportImagesViewModel)ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);

	public PassportImagesAcceptTileView(Context context, PassportImagesAcceptTileConfiguration configuration) : base(context, configuration)
	{
	}

	protected override void InitTile()
	{
		base.InitTile();
		var conf = (PassportImagesAcceptTileConfiguration)Configuration;

		_infoBox = new InfoBoxView(Context);
		StackView.AddView(_infoBox);
		_infoBox.IconImageReference = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource);
		_infoBox.IconImageTintColor = StyleManager.AppColor.FootballBlack.ColorInfo;
		_infoBox.IconImageVerticalAlignment = Alignment.VCenter;
		_infoBox.Build();
		_infoBox.ShowGrayBoxed();
		_infoBox.Label.Text = conf.InfoText;
		_infoBox.Label.SetFont(conf.DetailFontWeight, conf.DetailFontSize);
		_infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
		StackView.AddSpacerView(10.Px());


		// When ImageAccept is null no switches are created, and the tile shows only the info box
		// and spacers.
		var images = ViewModel.ImageAccept;
		if (images != null)
		{
			// SingleOrDefault throws InvalidOperationException if two entries share the TALTENEX
			// TypeID; with no entry it yields null, and ?? false starts the switch off.
			_checkboxTALTENEX = new FormCheckboxView(Context)
			{
				Margin = 10.Px(),
				ToggleSwitch = true,
				Description = TXT.Get("image_consent_acceptance_taltenex_title"),
				DescriptionTextSize = StyleManager.AppFont.Body.Size,

				InitiallyChecked = images.SingleOrDefault(x => x.TypeID is (int)PicrureAcceptence.TALTENEX)?.HasAccepted ?? false
			};
			StackView.AddView(_checkboxTALTENEX);
			_checkboxTALTENEX.Build();
			_checkboxTALTENEX.CheckedChanged = (x, obj) => { HandleCheckboxCheckedChanged((int)PicrureAcceptence.TALTENEX); };
			_checkboxTALTENEX.SetLinearLayoutParameters(LP.MatchParent, 45.Px(), new Margins(20.Px(), 0, 20.Px(), 0));
			StackView.AddSpacerView(10.Px());
			
			// Same lookup for the club type: a missing entry starts the switch off, and a
			// duplicate TypeID throws.
			_checkboxClub = new FormCheckboxView(Context)
			{
				Margin = 10.Px(),
				ToggleSwitch = true,
				Description = TXT.Get("image_consent_acceptance_club_title"),
				DescriptionTextSize = StyleManager.AppFont.Body.Size,

				InitiallyChecked = images.SingleOrDefault(x => x.TypeID == (int)PicrureAcceptence.Club)?.HasAccepted ?? false
			};
			StackView.AddView(_checkboxClub);
			_checkboxClub.Build();
			_checkboxClub.CheckedChanged = (x, obj) => { HandleCheckboxCheckedChanged((int)PicrureAcceptence.Club); };
			_checkboxClub.SetLinearLayoutParameters(LP.MatchParent, 45.Px(), new Margins(20.Px(), 0, 20.Px(), 0));
		}
		
		
		StackView.AddSpacerView(20.Px());
	}

	/// <summary>
	/// Restyles the title at size 17 in FootballBlack; data is only forwarded to the base.
	/// </summary>
	public override void UpdateTile(string title, object data)
	{
		base.UpdateTile(title, data);

		Label.ResetAll();
		Label.AddAttributedText(title, StyleManager.AppFont.ListItemTitle.Font, 17,
			StyleManager.AppColor.FootballBlack.Color);
		Label.RenderAttributedText();
	}
	
	private async void HandleCheckboxCheckedChanged(int typeID)
	{
		var success = false;
		// The state is read after the user's toggle, so turning the club switch on sends (Club,
		// true); any type other than TALTENEX reads the club switch.
		var result = await ViewModel.UpdateAccept.Execute((typeID, typeID is (int)PicrureAcceptence.TALTENEX ? _checkboxTALTENEX.Checked : _checkboxClub.Checked));
		if (result != null)
		{
			DialogUtils.Toast.Show(result.MessageText);
			success = result.IsSuccess;
		}
		else
		{
			DialogUtils.Toast.Show(TXT.DefaultErrorMessage);
		}

		// A null result counts as failure too, e.g. a TALTENEX switch turned on whose update
		// returns null shows the default error and is set back to off.
		if (!success)
		{
			switch (typeID)
			{
				case (int)PicrureAcceptence.TALTENEX:
					_checkboxTALTENEX.Checked = !_checkboxTALTENEX.Checked;
					break;
				case (int)PicrureAcceptence.Club:
					_checkboxClub.Checked = !_checkboxClub.Checked;
					break;
			}
		}
	}
}
