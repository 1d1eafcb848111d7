using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Facebook;
using Com.Facebook.Share.Model;
using Com.Facebook.Share.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.MVX.MVVM;
using TALTENEX.Fodbold.BLL.MVX.MVVM.Actions;
using TALTENEX.Fodbold.BLL.MVX.MVVM.Components;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppHelpers;
using TALTENEX.Fodbold.Droid.AppUI.Components.Tabbing;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Modal;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    /// <summary>
    /// Empty class with only a default constructor; it holds no state and adds no behaviour to
    /// pages.
    /// </summary>
    public class PageBase
    {
        public PageBase()
        {

        }
    }
}
