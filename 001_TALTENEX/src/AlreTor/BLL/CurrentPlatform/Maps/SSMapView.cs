// Minimal map view stand-in: holds the map model and reports its start to the owner.
using System;
using Android.Content;
using AlreTor.BLL.Maps;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform.Maps
{
    public class SSMapViewModel
    {
        public MapModel Model { get; set; }
    }

    public class SSMapView : SSConstraintLayout
    {
        public SSMapViewModel ViewModel { get; } = new SSMapViewModel();
        public int CornerRadius { get; set; }
        /// <summary>Called once the map has started: the view and whether the start succeeded.</summary>
        public Action<Tuple<SSMapView, bool>> OnMapInititlized { get; set; }

        public SSMapView(Context context, MapModel model) : base(context)
        {
            ViewModel.Model = model;
            Post(() => OnMapInititlized?.Invoke(Tuple.Create(this, true)));
        }
    }
}
