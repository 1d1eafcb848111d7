/*
 * PageBase is an empty public class with just a parameterless constructor that does nothing, so
 * creating one sets up no state and has no side effects.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Facebook;
using Com.Facebook.Share.Model;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public class PageBase
    {
        public PageBase()
        {

        }
    }
}
