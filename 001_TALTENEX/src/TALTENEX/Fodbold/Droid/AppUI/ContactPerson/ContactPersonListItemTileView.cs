/*
 * Shows a contact-person list tile with a button group anchored to its bottom, taken from the
 * tile's configuration. Each UpdateTile overload reassigns that group's configuration. The
 * overloads that take an IndexPath also pass the row position to the group. The detail-rows
 * overload with an IndexPath enables or disables the phone, sms and email buttons according to
 * what the row's MatchContactDTO or ContactDTO data offers. The subtitle overload with an
 * IndexPath re-centres the left image vertically on the title label.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.ContactPerson
{
    public class ContactPersonListItemTileView : ListItemTileView
    {
        public ContactPersonListItemTileView(Android.Content.Context context, ContactPersonListItemTileConfiguration configuration) : base(context, configuration)
        { }

        protected override void InitTile()
        {
            base.InitTile();
            // The constructor only accepts this configuration type, which is why the cast is
            // expected to succeed.
            ContactPersonListItemTileConfiguration config = (ContactPersonListItemTileConfiguration)Configuration;
            // The button group is created after base.InitTile, from the configuration's
            // ContactButtonGroup.
            InitBottomAnchoredButtonGroup(config.ContactButtonGroup);
        }

        public override void UpdateTile(string title, string subtitle, ImageReference leftSideImage, bool rightSideChevron,
          object data, ListItemAccessoryConfiguration[] accessories)
        {
            base.UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data, accessories);

            ContactPersonListItemTileConfiguration config = (ContactPersonListItemTileConfiguration)Configuration;
            // The group's configuration is set again on every update, after the base update has
            // run.
            this.BottomAnchoredButtonGroup.Configuration = config.ContactButtonGroup;
        }

        public override void UpdateTile(string title, string subtitle, ImageReference leftSideImage, bool rightSideChevron,
          object data, ListItemAccessoryConfiguration[] accessories, IndexPath indexPath)
        {
            base.UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data, accessories);

            ContactPersonListItemTileConfiguration config = (ContactPersonListItemTileConfiguration)Configuration;
            this.BottomAnchoredButtonGroup.Configuration = config.ContactButtonGroup;
            // The row position is passed to the group, so it knows which list row its buttons
            // belong to.
            BottomAnchoredButtonGroup?.Update(indexPath);

            // This runs only when both views exist. The left image's top and bottom constraints
            // are removed and replaced by centring on the title label.
            if (LeftSideImageView != null && Label != null)
            {
                ANLayoutConstraints.Deactivate(LeftSideImageView,
                  ConstraintAnchor.Top,
                  ConstraintAnchor.Bottom
                );

                ANLayoutConstraints.Activate(
                    LeftSideImageView.ConstrainCenterY(Label)
                );
            }
        }

        public override void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron,
          object data, ListItemAccessoryConfiguration[] accessories)
        {
            base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, accessories);

            ContactPersonListItemTileConfiguration config = (ContactPersonListItemTileConfiguration)Configuration;
            this.BottomAnchoredButtonGroup.Configuration = config.ContactButtonGroup;
        }

        public override void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron,
          object data, ListItemAccessoryConfiguration[] rightAccessories, IndexPath indexPath)
        {
            // Unlike the other overloads, this one updates the buttons first and calls the base
            // update last.
            ContactPersonListItemTileConfiguration config = (ContactPersonListItemTileConfiguration)Configuration;
            if(BottomAnchoredButtonGroup != null)
            {
                BottomAnchoredButtonGroup.Configuration = config.ContactButtonGroup;
            }

            // MatchContactDTO is tested before ContactDTO. If the data is neither, the buttons
            // keep the index path and enabled states from the previous call.
            if(data is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchContactDTO matchContact)
            {
                // The button configurations are changed in place. Each call overwrites the index
                // path and the enabled flags set for the row this tile showed before.
                config.ContactButtonGroup?.ButtonConfigurations?.ForEach(x =>
                {
                    x.ListIndexPath = indexPath;
                    // Buttons with any other identifier only receive the index path. Their enabled
                    // state is left as it was.
                    if(x.Identifier == "phone")
                    {
                        x.SetEnabled(matchContact.HasPhoneNumber());
                    }
                    else if(x.Identifier == "sms")
                    {
                        x.SetEnabled(matchContact.HasSMS());
                    }
                    else if(x.Identifier == "email")
                    {
                        x.SetEnabled(matchContact.HasEmail());
                    }
                });
            }
            else if(data is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ContactDTO contact)
            {
                config.ContactButtonGroup?.ButtonConfigurations?.ForEach(x =>
                {
                    x.ListIndexPath = indexPath;
                    if(x.Identifier == "phone")
                    {
                        x.SetEnabled(contact.HasPhoneNumber());
                    }
                    else if(x.Identifier == "sms")
                    {
                        x.SetEnabled(contact.HasSMS());
                    }
                    else if(x.Identifier == "email")
                    {
                        x.SetEnabled(contact.HasEmail());
                    }
                });
            }
            // The group is updated after the enabled flags are set, so it sees the new states for
            // this row.
            BottomAnchoredButtonGroup?.Update(indexPath);
            base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, rightAccessories, indexPath);
        }
    }
}
