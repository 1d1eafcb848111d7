/*
 * Offers a static Create entry point for the app's navigation bar.
 */
using TALTENEX.Fodbold.Droid.AppUI.Controls;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

public static class NavigationBarFactory
{
    public static AppNavigationBar Create () {
        return null;
    }
}
