/*
 * Holds the name, fallback name and description a voice assistant reads for a UI element; the
 * constructors set the name, or the name and description, and leave the fallback to callers.
 */
namespace AlreTor.BLL.Accessibility
{
	public class AccessibilityElementInfo
	{
		public string VoiceAssistName { get; set; }
		public string VoiceAssistNameFallback { get; set; }
		public string VoiceAssistDescription { get; set; }

		public AccessibilityElementInfo()
		{
		}

		public AccessibilityElementInfo(string voiceAssistName)
		{
			VoiceAssistName = voiceAssistName;
		}

		public AccessibilityElementInfo(string voiceAssistName, string voiceAssistDescription)
		{
			VoiceAssistName = voiceAssistName;
			VoiceAssistDescription = voiceAssistDescription;
		}
	}
}
