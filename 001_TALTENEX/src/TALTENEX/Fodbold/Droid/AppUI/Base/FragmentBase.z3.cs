// Header fill that can leave room below the header items for a floating button.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.AppBar;
using Java.Lang;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.Droid.AppLogic;
using Fragment = AndroidX.Fragment.App.Fragment;
using SSGestureDetector = AlreTor.BLL.CurrentPlatform.SSGestureDetector;
using Geometry = AlreTor.BLL.Geometry;
using Helpers = AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ListRefresh;
using Plugin.Connectivity;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract partial class FragmentBase
    {
        protected void FillHeaderItems(List<TileModel> tileModels, bool insertSpaceForButton, bool reveal = true)
        {
            FillHeaderItems(tileModels, false);
            if (insertSpaceForButton)
            {
                InitPageHeaderElementsContainerIfNeeded();
                PageHeaderElementsContainer.AddSpacerView(44.Px());
            }
            if (reveal) RevealHeaderItems();
        }
    }
}
