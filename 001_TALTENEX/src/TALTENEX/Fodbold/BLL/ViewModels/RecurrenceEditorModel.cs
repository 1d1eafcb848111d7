/*
 * Carries the inputs for opening a recurrence editor: the starting rule text, the editor settings,
 * a callback that receives a rule and mode-settings pair on submit, and a reset callback.
 */
using EWSoftware.PDI;
using System;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class RecurrenceEditorModel
	{
		public string InitialRecurrenceRule { get; private set; }
		public string InitialEditorSettings { get; set; }
		public Action<(string RecurrenceRule, string ModeSettings)> OnSubmit { get; private set; }
		public Action OnReset { get; set; }

		public RecurrenceEditorModel(string recurrenceRule, string editorSettings, Action<(string RecurrenceRule, string ModeSettings)> onSubmit, Action onReset)
		{
			this.InitialRecurrenceRule = recurrenceRule;
			this.InitialEditorSettings = editorSettings;
			this.OnSubmit = onSubmit;
			this.OnReset = onReset;
		}
		
	}
}
