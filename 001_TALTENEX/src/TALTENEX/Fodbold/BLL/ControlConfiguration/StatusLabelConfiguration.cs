/*
 * Form control that shows a title, an optional subtitle and a status kind.
 * UpdateFromHOSignUpStatus maps a sign-up status onto those three fields using fixed Danish texts.
 * It overwrites whatever values a constructor set.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class StatusLabelConfiguration : FormControlConfiguration, IControlConfiguration
	{
		public enum StatusKind
		{
			Default,
			Positive,
			Negative,
			Neutral,
		}
		public StatusLabelConfiguration() { }
		public StatusLabelConfiguration(string title, StatusKind status)
		{
			TitleText = title;
			Status = status;
		}
		public StatusLabelConfiguration(string title, string subtitle, StatusKind status)
		{
			TitleText = title;
			SubtitleText = subtitle;
			Status = status;
		}
		public string Identifier { get; set; }
		public bool IsUIControlRenderedInForm { get; set; }
		public Action<bool> SetControlVisible { get; set; }
		public bool InitiallyHidden { get; set; }
		public AccessibilityElementInfo AccessibilityInfo { get; set; }
		public object Attachment { get; set; }
		public string TitleText { get; set; }
		public string SubtitleText { get; set; }
		public StatusKind Status { get; set; }
        public AttributedTextItem FormControlNameTextItem { get; set; }
		public (float, float) FormControlWeights { get; set; }

        /// <summary>
        /// Every branch assigns all three of TitleText, SubtitleText and Status, so no value from
        /// an earlier call survives. An unused subtitle is set to an empty string, not to null.
        /// </summary>
        public void UpdateFromHOSignUpStatus(SignUpStatusKind status, bool confirmSelection = false, bool? confirmed = null)
        {
            switch (status)
            {
                case SignUpStatusKind.Unsubscribed:
                    {
                        TitleText = "Frameldt";
                        SubtitleText = "";
                        Status = StatusKind.Negative;

                        break;
                    }
				case SignUpStatusKind.Subscribed:
				{
					TitleText = "Tilmeldt";
					SubtitleText = "";
					Status = StatusKind.Positive;
					
					break;
				}
				case SignUpStatusKind.Available:
				{
					TitleText = "Til rådighed";
					SubtitleText = "";
					Status = StatusKind.Neutral;

					break;
				}
				case SignUpStatusKind.Selected:
				{
					// confirmSelection and confirmed are read only in this case. With
					// confirmSelection false the result is the same as a plain selection:
					// Selected, false, true gives "Udtaget", no subtitle and Positive.
					if(confirmSelection)
					{
						// Both a null confirmed and a false confirmed reach the else branch, which
						// gives "Ikke bekræftet" and the Default status.
						if(confirmed != null && confirmed == true)
						{
							TitleText = "Udtaget";
							SubtitleText = "Bekræftet";
							Status = StatusKind.Positive;
						}
						else
						{
							TitleText = "Udtaget";
							SubtitleText = "Ikke bekræftet";
							Status = StatusKind.Default;
						}
					}
					else
					{
						TitleText = "Udtaget";
						SubtitleText = "";
						Status = StatusKind.Positive;
					}
					break;
				}
				// These two statuses give the same results as Selected with confirmSelection true
				// and confirmed either true or not true, without the extra arguments.
				case SignUpStatusKind.SelectedConfirmed:
				{
					TitleText = "Udtaget";
					SubtitleText = "Bekræftet";
					Status = StatusKind.Positive;
					break;
				}
				case SignUpStatusKind.SelectedNotConfirmed:
				{
					TitleText = "Udtaget";
					SubtitleText = "Ikke bekræftet";
					Status = StatusKind.Default;
					break;
				}
				// Any status not listed above shows "Ikke svaret" with an empty subtitle and the
				// Default status.
				default:
                {
                    TitleText = "Ikke svaret";
                    SubtitleText = "";
                    Status = StatusKind.Default;

                    break;
                }
            }
        }
	}
}
