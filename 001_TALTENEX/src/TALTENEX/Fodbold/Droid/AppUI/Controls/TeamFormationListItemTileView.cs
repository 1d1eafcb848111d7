/*
 * List tile that hosts a team formation view. The view is built on the first UpdateTile, and later
 * updates only switch the team side taken from the item's tile configuration. The view model comes
 * from the configuration when one is attached, and otherwise from ViewModelProvider by the
 * configuration's provider id.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.TeamFormation;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class TeamFormationListItemTileView : ListItemTileView
    {
        TeamFormationView              _formationView;
        
        private TeamFormationViewModel ViewModel
        {
            get
            {
                if ((this.Configuration is TeamFormationTileConfiguration config) && config.AttachedTeamFormationViewModel != null)
                {
                    return config.AttachedTeamFormationViewModel;
                }

                return (TeamFormationViewModel) ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);
            }
        }

        public TeamFormationListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // The first update builds the view from the current Configuration and ignores the
            // configuration in data. Later updates require data to be a ListItemModel whose
            // TileConfiguration is a TeamFormationTileConfiguration, or the casts throw.
            if (_formationView == null)
            {
                this.BuildTeamFormationView();
            }
            else
            {
                ListItemModel listItemModel = (ListItemModel) data;
                Configuration =                 (TeamFormationTileConfiguration) listItemModel.TileConfiguration;
                TeamSide teamSide =             (this.Configuration as TeamFormationTileConfiguration).Side;
                // The view is redrawn only when the side differs, and the view model is not read
                // again on reuse.
                if (_formationView.TeamSide != teamSide)
                {
                    _formationView.TeamSide = teamSide;
                    _formationView.UpdateView();
                }
            }
        }
        
        private void BuildTeamFormationView()
        {
            _formationView = new TeamFormationView(base.Context, this.ViewModel, (this.Configuration as TeamFormationTileConfiguration).Side);
            StackView.Add(_formationView);
            _formationView.InitView();
            // The height comes from the view's FieldSize, read after InitView has run.
            _formationView.SetLinearLayoutParameters(LP.MatchParent, _formationView.FieldSize);
        }
    }
}
