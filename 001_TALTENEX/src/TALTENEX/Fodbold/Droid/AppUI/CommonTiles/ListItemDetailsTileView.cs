/*
 * Renders a tile with a title label above a vertical stack of detail rows, with one DetailView for
 * each item in a list payload. InitTile places the stack under the base Label and puts either the
 * bottom-anchored button group or a 20px spacer beneath it. UpdateTile(object) expects a
 * ListItemModel. It stores the model in _model and passes its Title and Payload to
 * UpdateTile(string, object). That overload clears the label and the stack, then rebuilds them
 * according to the payload's runtime list type: people (from three list types), notification
 * settings, or courses. Person click handlers read _model, so the object overload has to run
 * first.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Model;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System.Collections.Generic;
using System.Linq;
using Orientation = Android.Widget.Orientation;
using Geometry = AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemDetailsTileView : ListItemTileView
    {
        /// <summary>
        /// Only UpdateTile(object) sets this field. The person branch reads _model.ItemSelected for
        /// every person it builds. If the two-argument overload is called with a non-empty person
        /// list before any model is set, it throws a NullReferenceException.
        /// </summary>
        private ListItemModel _model;
        private LinearLayout _detailsStackView;

        public ListItemDetailsTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {   
        }

        protected override void InitTile()
        {
            // Set to false before base.InitTile runs, because this tile always puts its own
            // details stack above any button group.
            Configuration.BottomAnchoredButtonGroupWithNoAdditionalContent = false;

            base.InitTile();

            _detailsStackView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };

            // Leaves 10px between the stacked detail views.
            _detailsStackView.SetSpacing(10.Px());
            ContentView.AddViewWithId(_detailsStackView);
            // The stack hangs under the title Label and fills the width, inset by
            // TileInnerSpacing. Its height wraps the content, so the tile grows with the number of
            // items.
            ANLayoutConstraints.Activate(_detailsStackView.ConstrainTopToBottom(Label),
                                         _detailsStackView.ConstrainFillWidth(StyleManager.Dimension.TileInnerSpacing),
                                         _detailsStackView.ConstrainWrapHeight());

            if (Configuration.BottomAnchoredButtonGroupConfiguration != null)
            {
                // When a button group is configured, it is anchored 20px below the details stack.
                InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration, _detailsStackView, 20.Px());
            }
            else
            {
                // Provide 20px space at bottom
                var emptyView = new FrameLayout(Context);
                ContentView.AddViewWithId(emptyView);
                // The spacer is tied to the bottom of the stack, so the gap follows the stack as
                // it grows.
                ANLayoutConstraints.Activate(emptyView.ConstrainTopToBottom(_detailsStackView),
                                             emptyView.ConstrainFillWidth(),
                                             emptyView.ConstrainHeight(20.Px()));
            }
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // This is a hard cast, so any data that is not a ListItemModel throws
            // InvalidCastException. A null passes the cast, but the next line then fails when it
            // reads _model.Title.
            _model = (ListItemModel)data;

            UpdateTile(_model.Title, _model.Payload);
        }

        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(title, data);

            // The label and the stack are both cleared, so every update rebuilds the tile from
            // scratch instead of adding to earlier content.
            Label.ResetAll();

            _detailsStackView.RemoveAllStackedSubviews();

            switch (data)
            {
                // The three person list types share one block. Each is converted to UnifiedPerson
                // so the rows are built in a single place.
                case List<UnifiedPerson> _:
                case List<PersonDTO> _:
                case List<PersonModel> _:
                {
                    var persons = new List<UnifiedPerson>();

                    if (data is List<UnifiedPerson> unifiedPersons)
                    {
                        // A UnifiedPerson list is used directly, without a copy.
                        persons = unifiedPersons;
                    }
                    else if (data is List<PersonDTO> personDtos)
                    {
                        persons = personDtos.Select(x => UnifiedPerson.FromPersonDTO(x)).ToList();
                    }
                    else if (data is List<PersonModel> personModels)
                    {
                        persons = personModels.Select(x => UnifiedPerson.FromPersonModel(x)).ToList();
                    }

                    Label.AddAttributedText(title, 
                                            StyleManager.AppFont.ListItemTitle.Font,
                                            StyleManager.AppFont.ListItemTitle.Size,
                                            StyleManager.AppColor.FootballBlack.Color);

                    // With an empty list, the title is followed by a blank line and then the
                    // configured EmptyListInfoText. The built-in default text is used only when
                    // the configured text has no visible characters.
                    if (persons.NullOrEmpty())
                    {
                        Label.AddAttributedNewLine();
                        Label.AddAttributedNewLine();

                        Label.AddAttributedText(Configuration.EmptyListInfoText.HasVisibleCharacters() ? Configuration.EmptyListInfoText : "Ingen kontakpersoner",
                                                StyleManager.AppFont.ListItemSubtitle.Font,
                                                StyleManager.AppFont.ListItemSubtitle.Size,
                                                StyleManager.AppColor.FootballBlack.Color);
                    }
                    else
                    {
                        persons.ForEach(x =>
                        {
                            // The full name is always the bold first row. Address and zip/city
                            // rows are added only when they have visible characters, so each
                            // person shows one to three text rows.
                            var rows = new List<DetailTextRow>
                            {
                                new DetailTextRow(x.FullName,
                                                  StyleManager.AppFont.Bold(),
                                                  StyleManager.AppFont.Body.Size,
                                                  StyleManager.AppColor.FootballBlack.Color)
                            };

                            if (x.Address.HasVisibleCharacters())
                            {
                                rows.Add(new DetailTextRow(x.Address, StyleManager.AppFont.BodySmall.Size));
                            }

                            if (x.ZipCity.HasVisibleCharacters())
                            {
                                rows.Add(new DetailTextRow(x.ZipCity, StyleManager.AppFont.BodySmall.Size));
                            }

                            var detailImageSettings = new DetailImageSettings(x.ImageUrl, true);
                            // The model decides this once for all persons: either every person
                            // view can be clicked or none can.
                            var doCallback = _model.ItemSelected != null;

                            var detailView = new DetailView(Context, rows, detailImageSettings, doCallback, x.FullName);
                            _detailsStackView.AddView(detailView);
                            // The 50px minimum height keeps a person row with only a name tall
                            // enough for its image.
                            detailView.SetMinimumHeight(50.Px());
                            detailView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, 0));

                            if (doCallback)
                            {
                                // The person is stored on the view as Attachment, and the handler
                                // reads it back from the sender. The handler looks up
                                // _model.ItemSelected only at click time, so it calls whatever
                                // model is current then.
                                detailView.Attachment = x;
                                detailView.Click += (s, e) => { _model.ItemSelected((s as DetailView).Attachment); };
                            }
                        });
                    }

                    break;
                }

                // Each notification setting gets exactly two rows: its name and its communication
                // type names. There is no image and no click handler. An empty list shows only the
                // title, without the empty-list text.
                case List<NotificationSettingDTO> notificationSettingDtos:
                {
                    Label.AddAttributedText(title, 
                                            StyleManager.AppFont.ListItemTitle.Font,
                                            StyleManager.AppFont.ListItemTitle.Size,
                                            StyleManager.AppColor.FootballBlack.Color);

                    notificationSettingDtos.ForEach(x =>
                    {
                        var rows = new List<DetailTextRow>
                        {
                            new DetailTextRow(x.Name,
                                              StyleManager.AppFont.Bold(),
                                              StyleManager.AppFont.Body.Size,
                                              StyleManager.AppColor.FootballBlack.Color),

                            new DetailTextRow(x.TypeCommunicationNames(), StyleManager.AppFont.BodySmall.Size)
                        };

                        var detailImageSettings = new DetailImageSettings(false);

                        var detailView = new DetailView(Context, rows, detailImageSettings);
                        _detailsStackView.AddView(detailView);
                        detailView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, 0));
                    });

                    break;
                }

                // Each course gets two rows: its name and the year of EvaluationDate. For example,
                // a date in 2021 prints as "2021".
                case List<CourseDTO> courseDtos:
                {
                    Label.AddAttributedText(title, 
                                            StyleManager.AppFont.ListItemTitle.Font,
                                            StyleManager.AppFont.ListItemTitle.Size,
                                            StyleManager.AppColor.FootballBlack.Color);

                    courseDtos.ForEach(x =>
                    {
                        var rows = new List<DetailTextRow>
                        {
                            new DetailTextRow(x.Name,
                                              StyleManager.AppFont.Bold(),
                                              StyleManager.AppFont.Body.Size,
                                              StyleManager.AppColor.FootballBlack.Color),

                            new DetailTextRow($"{x.EvaluationDate:yyyy}", StyleManager.AppFont.BodySmall.Size),
                        };

                        var detailImageSettings = new DetailImageSettings(false);

                        var detailView = new DetailView(Context, rows, detailImageSettings);
                        _detailsStackView.AddView(detailView);
                        detailView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, 0));
                    });

                    break;
                }
            }

            // The label is rendered after every branch. If the payload type matches no case,
            // nothing is appended and the label renders empty over an empty stack.
            Label.RenderAttributedText();

            // The button group is refreshed only when it is configured, matching the branch taken
            // in InitTile.
            if (Configuration.BottomAnchoredButtonGroupConfiguration != null)
            {
                UpdateBottomAnchoredButtonGroup();
            }
        }
    }
}
