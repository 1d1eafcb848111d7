/*
 * A checkbox configuration with an added group number that sets which radio buttons belong
 * together.
 */
using System;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormRadioButtonConfiguration : FormCheckboxConfiguration
	{
		public int RadioButtonGroupId { get; set; }

		public FormRadioButtonConfiguration(string identifier, string description, int radioButtonGroupId, bool initiallyChecked, Action<(bool IsChecked, string identifier)> checkedChanged) 
			: base( identifier, description, initiallyChecked, checkedChanged )
		{
			// Base constructor values are stored first; only the group id is added here.
			RadioButtonGroupId = radioButtonGroupId;
		}
	}
}
