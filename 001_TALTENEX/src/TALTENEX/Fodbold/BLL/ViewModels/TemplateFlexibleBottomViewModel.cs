/*
 * Fills the list with the no-data placeholder once the associated view starts, so the bottom area
 * never shows an empty list.
 */
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TemplateFlexibleBottomViewModel : ViewModelBase
    {
        public TemplateFlexibleBottomViewModel() // ctor
        {
        }
        public override void OnAssociatedViewStart()
        {
            FlatListItems =  ListItemModelFactory.NoDataDescription.DevelopingList();
        }
    }
}
