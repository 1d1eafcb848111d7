/*
 * Adds no behaviour to Checkbox; it passes size, initial state and radioButtonGroupId unchanged to
 * the Checkbox constructor.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class RadioButton : Checkbox
	{
		public RadioButton (Context context, int size, bool initiallyChecked, int radioButtonGroupId) : base(context, size, initiallyChecked, radioButtonGroupId)
		{
		}
	}
}
