/*
 * Shows the receivers of a sent message. The constructor keeps the receiver list it is given and
 * sets analytics to manual screen tracking under the BC segment. InitTiles turns each receiver
 * into a list tile titled with the person's name and subtitled with the status name, styled with a
 * gray cell background, and publishes the tiles as FlatListItems. Nothing in the class calls
 * InitTiles, so the tiles stay empty until a caller invokes it.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;

public class MessageCenterMessageReceiversViewModel : HOViewModelBase
{
    #region Properties

    private List<MessageSentRecieverDTO> receivers;
    #endregion

    #region Constructors
    public MessageCenterMessageReceiversViewModel(List<MessageSentRecieverDTO> receivers)
    {
        this.receivers = receivers;

        AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        AnalyticsTrackingSegment = TrackingAppSegment.BC;
    }

    #endregion

    #region Methods
    #endregion

    #region Commands
    #endregion

    public void InitTiles()
    {
        List<ListItemModel> listItems = ListItemModelFactory.Wrap(receivers, TileIdentifier.ListItem);

        listItems.ForEach(x => 
        {
            
            // Wrap puts each receiver in the tile's Data, so this cast gets back the receiver that
            // the tile was built from.
            MessageSentRecieverDTO dataModel = (MessageSentRecieverDTO)x.Data;
            ListItemTileConfiguration configuration = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,

                TitleFontSize = StyleManager.AppFont.Body.Size,
                TitleFontWeight = MontserratFontWeight.Regular,

                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,

                UnderlyingViewModelProviderId = RuntimeID
            };
            
            x.Title = dataModel.PersonName;
            x.Subtitle = dataModel.StatusName;
            x.Extras = configuration;
        });

        FlatListItems = listItems;
    }
}
