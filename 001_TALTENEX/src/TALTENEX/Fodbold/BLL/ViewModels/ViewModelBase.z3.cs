// Constructor taking suppressSync, as the referee match program passes it.
using System;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public partial class ViewModelBase
    {
        public ViewModelBase(bool suppressSync, bool customListRefresh = true) : this()
        {
            SuppressSync = suppressSync;
        }

        public bool SuppressSync { get; }
    }
}
