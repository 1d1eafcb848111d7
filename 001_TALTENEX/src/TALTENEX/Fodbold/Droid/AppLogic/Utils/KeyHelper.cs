/*
 * Detects a test build: true when the app bundle identifier ends with "Test".
 */
namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class KeyHelper
{
	private static bool IsTest => App.BundleIdentifier.EndsWith("Test");
}
