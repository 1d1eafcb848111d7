/*
 * Extends the basic dialog with text-entry settings: modal and single-line flags, two button
 * actions and an output requirement. The requirement type can only be built through its three
 * factory methods.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class TextPromptFootballDialogConfiguration : FootballDialogConfiguration
	{
		public bool Modal { get; set; }

		public TextPromptOutputRequirements OutputRequirements{ get; set; }

		public bool SingleLine { get; set; }

		public SSAction Button1Action { get; set; }

		public SSAction Button2Action { get; set; }
	}

	public class TextPromptOutputRequirements
	{
		/// <summary>
		/// The private constructor means instances come only from the factory methods below, so
		/// Mode always matches one of them.
		/// </summary>
		private TextPromptOutputRequirements() {}
		
		public RequirementMode Mode 
		{
			get;
			set;
		}

		public string Text 
		{
			get;
			set;
		}
		
		/// <summary>
		/// No check on the entered text.
		/// </summary>
		public static TextPromptOutputRequirements None()
		{
			return new TextPromptOutputRequirements
			{
				Mode = RequirementMode.None
			};
		}
		
		/// <summary>
		/// Mode only; Text stays null.
		/// </summary>
		public static TextPromptOutputRequirements SubmitButtonToggle()
		{
			return new TextPromptOutputRequirements
			{
				Mode = RequirementMode.SubmitButtonToggle
			};
		}

		/// <summary>
		/// The only mode that carries text, the warning to show.
		/// </summary>
		public static TextPromptOutputRequirements TextWarning(string text)
		{
			return new TextPromptOutputRequirements
			{
				Mode = RequirementMode.TextWarning,
				Text = text
			};
		}

		/// <summary>
		/// Explicit values 0 to 2; None is the default for an unset field.
		/// </summary>
		public enum RequirementMode
		{
			None = 0,
			SubmitButtonToggle = 1,
			TextWarning = 2
		}
	}
}
