/*
 * Extends the basic dialog settings with a list of form controls, a modal flag, two button actions
 * and a view-interaction object.
 */
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;

using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormControlsFootballDialogConfiguration : FootballDialogConfiguration
	{
		public bool Modal { get; set; }

		public IControlConfiguration[] ControlConfigurations { get; set; }

		/// <summary>
		/// Static and computed on every read: it scales 10 through UIDimension, so the value can
		/// differ per screen scale.
		/// </summary>
		public static float TwoColumnControlDefaultSideMargin => 10f.UIDimension();

		public SSAction Button1Action { get; set; }

		public SSAction Button2Action { get; set; }

		public FootballDialogFormControlsViewInteraction ViewInteraction{ get; set; }
	}
}
