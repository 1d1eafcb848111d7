/*
 * Builds a demo sectioned list of eight sections for a view model. Every row carries a section
 * header with two clickable image accessories. InitTiles uses two local helpers: GetTileModel
 * creates one row together with its header, and GetAccessoryButton builds the header's icon
 * buttons, whose click handlers open a fixed alert. The finished nested list is handed to
 * SectionedListItems in a single assignment, and GetAccessoryImage builds the same kind of icon
 * without a click handler.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.Sandbox
{
    public class CommentStreamFloatingInputChildViewModel : ViewModelBase
    {
        public CommentStreamFloatingInputChildViewModel()
        {

        }

        #region Public methods

        /// <summary>
        /// Sections alternate between four and two rows, starting with four, so the eight sections
        /// hold 24 rows in all. Titles follow the pattern section.row, so "3.2" is the second row
        /// of Section 3.
        /// </summary>
        public void InitTiles()
        {
            // Each row gets its own header configuration object, even though the rows of a section
            // share the same title text. The two accessory buttons and their click handlers live
            // on that header, not on the row itself.
            ListItemModel GetTileModel(string title, string sectionTitle)
            {
                return new ListItemModel
                {
                    Title = title,
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration(sectionTitle)
                    {
                        Accessories = new()
                        {
                            GetAccessoryButton("MO_Ball_80", ip =>
                            {
                                // The IndexPath passed to each handler is ignored, so a tap on a
                                // given icon shows the same message in every row of every section.
                                ShowAlertDialog("Ball touched soft and gently");
                            }),
                            GetAccessoryButton("Stats_80", ip =>
                            {
                                ShowAlertDialog("Stats touched without feeling");
                            })
                        }
                    },
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    ShowChevron = true,
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = true
                    }
                };
            }
            
            // Icons are looked up by name as embedded resources, tinted dark gray from the style
            // manager, and given the size value 22, the same value GetAccessoryImage uses.
            ListItemAccessoryConfiguration GetAccessoryButton(string icon, Action<IndexPath> clicked)
            {
                return ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference(
                    icon,
                    ImageReference.ReferenceType.EmbeddedResource,
                    StyleManager.AppColor.DarkGray.ColorInfo
                ), 22, clicked);
            }

            var items = new List<List<ListItemModel>>();
            items.Add(new List<ListItemModel>
            {
                GetTileModel("1.1", "Section 1"),
                GetTileModel("1.2", "Section 1"),
                GetTileModel("1.3", "Section 1"),
                GetTileModel("1.4", "Section 1"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("2.1", "Section 2"),
                GetTileModel("2.2", "Section 2"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("3.1", "Section 3"),
                GetTileModel("3.2", "Section 3"),
                GetTileModel("3.3", "Section 3"),
                GetTileModel("3.4", "Section 3"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("4.1", "Section 4"),
                GetTileModel("4.2", "Section 4"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("5.1", "Section 5"),
                GetTileModel("5.2", "Section 5"),
                GetTileModel("5.3", "Section 5"),
                GetTileModel("5.4", "Section 5"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("6.1", "Section 6"),
                GetTileModel("6.2", "Section 6"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("7.1", "Section 7"),
                GetTileModel("7.2", "Section 7"),
                GetTileModel("7.3", "Section 7"),
                GetTileModel("7.4", "Section 7"),
            });
            items.Add(new List<ListItemModel>
            {
                GetTileModel("8.1", "Section 8"),
                GetTileModel("8.2", "Section 8"),
            });
            // Assigned only after all eight sections are built, so the property receives the
            // complete nested list at once rather than a list that is still growing.
            SectionedListItems = items;
        }

        #endregion

        /// <summary>
        /// Static counterpart of GetAccessoryButton, with the same embedded-resource lookup, dark
        /// gray tint and size value 22. It is built with ImageAccessory and takes no click
        /// callback.
        /// </summary>
        internal static ListItemAccessoryConfiguration GetAccessoryImage(string icon)
        {
            return ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(
                icon,
                ImageReference.ReferenceType.EmbeddedResource,
                StyleManager.AppColor.DarkGray.ColorInfo
            ), 22);
        }
    }
}
