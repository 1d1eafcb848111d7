/*
 * Runs the exercise or training search form. It loads divisions, themes and sub-themes from the
 * exercise service, keeps the current selection of each, and builds the form tile, whose dropdown
 * buttons open picker sheets. Each loader chooses its first selection from the training being
 * filled out when FillOutForm is set. Failing that, it uses the last successful search stored in
 * CoreSettings for the training or exercise mode, and then the first picker value. Every selection
 * setter pushes the chosen name into the matching dropdown control, and setting a theme also
 * enables or disables the sub-theme button and replaces a sub-theme that belongs to another theme.
 * The sub-theme list is filtered by the selected theme, so the sub-theme fallback depends on a
 * theme being selected first.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise;

/// <summary>
/// The selection setters read _formConfiguration without checking it for null. GetSearchForm must
/// therefore have run before any selection is assigned, including the assignments made inside the
/// three loaders.
/// </summary>
public class ExerciseViewModel : ViewModelBase
{
    #region "property"
    /// <summary>
    /// Holds the sub-themes of every theme as fetched; ExerciseSubThemesPickerValues narrows them
    /// to the selected theme's ThemeId.
    /// </summary>
    private List<ExerciseSubThemeDTO> _exerciseSubThemes;

    /// <summary>
    /// When true and an ExerciseTraining is set, the loaders and GetSearchForm prefill from that
    /// training. The division and theme pickers then leave out their "not chosen" entry, and the
    /// sub-theme picker leaves it out too once a theme is selected.
    /// </summary>
    public bool FillOutForm { get; set; }
    /// <summary>
    /// Current text of the name field. The text input's callback writes it on every edit, and
    /// ResetRowForm clears it.
    /// </summary>
    protected string TextInput { get; set; }

    /// <summary>
    /// Skal udfyldes hvis det specifikke søgtypes viewmodel skal bruges til at udfylde.
    /// </summary>
    public ExerciseTrainingDTO ExerciseTraining
    {
        get => _exerciseTraining;
        set => this.RaiseAndSetIfChanged(ref _exerciseTraining, value);
    }
    #region "data"
    /// <summary>
    /// Assigned only when a load succeeds. The failure paths of the loaders write the backing
    /// fields directly, so no change notification is raised for an emptied list.
    /// </summary>
    private List<ExerciseThemeDTO> ExerciseThemes
    {
        get => _exerciseThemes;
        set => this.RaiseAndSetIfChanged(ref _exerciseThemes, value);
    }
    private List<ExerciseDivision> ExerciseDivisions
    {
        get => _exerciseDivisions;
        set => this.RaiseAndSetIfChanged(ref _exerciseDivisions, value);
    }
    private List<ExerciseSubThemeDTO> ExerciseSubThemes
    {
        get => _exerciseSubThemes;
        set => this.RaiseAndSetIfChanged(ref _exerciseSubThemes, value);
    }
    #endregion
    #region "selectors"
    /// <summary>
    /// Stores the division, copies its name into the "division" dropdown button and calls OnUpdated
    /// so the view can redraw it. When the lookup yields null, only the value is stored.
    /// </summary>
    public ExerciseDivision SelectedExerciseDivison
    {
        get
        {
            return _selectedExerciseDivision;
        }
        set
        {
            this.RaiseAndSetIfChanged(ref _selectedExerciseDivision, value);
            var divisionConfig = _formConfiguration.GetDropdownButtonConfiguration("division");
            if (divisionConfig != null)
            {
                // value must not be null here, because its Name is read whenever the button is
                // found.
                divisionConfig.Info.Text = value.Name;
                divisionConfig.Info.OnUpdated?.Invoke(divisionConfig.Info);
            }
        }
    }
    public ExerciseThemeDTO SelectedExerciseTheme
    {
        get
        {
            return _selectedExerciseTheme;
        }
        set
        {
            // Besides storing the theme, this setter manages the sub-theme button and selection,
            // except when the view model was constructed with the Futsal exercise type.
            this.RaiseAndSetIfChanged(ref _selectedExerciseTheme, value);
            //Opsætning af eventuel ændring på undertemaet
            var themeConfig = _formConfiguration.GetDropdownButtonConfiguration("theme");
            if (_exerciseType != ExerciseSearchViewModel.ExerciseType.Futsal)
            {
                // The "not chosen" entry carries ID -1, so choosing it disables the sub-theme
                // button, while any ID above -1 enables it.
                if (value.ID > -1)
                {
                    var control = _formConfiguration.GetControlConfiguration<DropdownButtonConfiguration>("undertheme");
                    control.Info.Enabled = true;
                    control.Info.OnUpdated?.Invoke(control.Info);
                }
                else
                {
                    var control = _formConfiguration.GetControlConfiguration<DropdownButtonConfiguration>("undertheme");
                    control.Info.Enabled = false;
                    control.Info.OnUpdated?.Invoke(control.Info);
                }

                // A sub-theme that does not belong to the new theme is replaced by "not chosen".
                if (SelectedExerciseSubTheme == null || SelectedExerciseSubTheme.ThemeId != value.ID)
                {
                    ExerciseSubThemeDTO defaultValue = new()
                    {
                        Name = TXT.NotChosen,
                        ID = -1,
                    };
                    SelectedExerciseSubTheme = defaultValue;
                }

            }
            // Runs for every exercise type, so the theme button text is updated for Futsal too.
            if (themeConfig != null)
            {
                themeConfig.Info.Text = value.Name;
                themeConfig.Info.OnUpdated?.Invoke(themeConfig.Info);
            }
        }
    }
    public ExerciseSubThemeDTO SelectedExerciseSubTheme
    {
        get
        {
            return _selectedExerciseSubTheme;
        }
        set
        {
            this.RaiseAndSetIfChanged(ref _selectedExerciseSubTheme, value);
            // Also reached from the theme setter whenever it substitutes the "not chosen"
            // sub-theme.
            var config = _formConfiguration.GetDropdownButtonConfiguration("undertheme");
            if (config != null)
            {
                config.Info.Text = value.Name;
                config.Info.OnUpdated?.Invoke(config.Info);
            }

        }
    }
    #endregion
    #region "labels etc"
    private ExerciseDivision _selectedExerciseDivision;
    private ExerciseThemeDTO _selectedExerciseTheme;
    private ExerciseSubThemeDTO _selectedExerciseSubTheme;
    private List<ExerciseThemeDTO> _exerciseThemes;
    private List<ExerciseDivision> _exerciseDivisions;
    /// <summary>
    /// Builds a new list on every read, including a new "not chosen" object. Example: with
    /// divisions A and B and FillOutForm false, the result is ["not chosen" (ID -1), A, B]; with
    /// FillOutForm true it is [A, B].
    /// </summary>
    public List<ExerciseDivision> ExerciseDivisionsPickervalues
    {
        get
        {
            List<ExerciseDivision> values = new List<ExerciseDivision>();
            if (!FillOutForm)
            {
                values.Add(new ExerciseDivision { Name = TXT.NotChosen, ID = -1 });
            }
            values.AddRange(_exerciseDivisions);
            return values;
        }
    }
    /// <summary>
    /// Same shape as the division list: a new list that starts with a new "not chosen" entry (ID
    /// -1) unless FillOutForm is set, followed by every fetched theme.
    /// </summary>
    public List<ExerciseThemeDTO> ExerciseThemePickervalues
    {
        get
        {
            List<ExerciseThemeDTO> values = new();
            if (!FillOutForm)
            {
                values.Add(new ExerciseThemeDTO { Name = TXT.NotChosen, ID = -1 });
            }
            values.AddRange(_exerciseThemes);
            return values;
        }
    }
    /// <summary>
    /// Returns the sub-themes whose ThemeId equals the selected theme's ID, preceded by "not
    /// chosen" unless FillOutForm is set and a theme is selected. Example: with theme ID 4 and
    /// sub-themes belonging to themes 4, 4 and 5, it yields "not chosen" plus the two sub-themes of
    /// theme 4. Any exception while filtering returns what was collected so far. With no theme
    /// selected, for instance, the result is just ["not chosen"].
    /// </summary>
    public List<ExerciseSubThemeDTO> ExerciseSubThemesPickerValues
    {
        get
        {
            List<ExerciseSubThemeDTO> values = new List<ExerciseSubThemeDTO>();
            try
            {
                if (!FillOutForm || SelectedExerciseTheme == null)
                {
                    values.Add(new ExerciseSubThemeDTO { Name = TXT.NotChosen, ID = -1 });
                }
                IEnumerable<ExerciseSubThemeDTO> sequence = _exerciseSubThemes.Where(x => x.ThemeId == SelectedExerciseTheme.ID);
                values.AddRange(sequence);
                return values;
            }
            catch (Exception)
            {
                return values;
            }
        }
    }
    #endregion
    #endregion
    #region "Kommandoer"
    /// <summary>
    /// Command for at hente årgange.
    /// </summary>
    public ReactiveCommand<bool, List<ExerciseDivision>> GetExerciseDivisions => ReactiveCommand.CreateFromTask<bool, List<ExerciseDivision>>(GetExerciseDivisionsImpl);

    /// <summary>
    /// Command for at hente temaer.
    /// </summary>
    public ReactiveCommand<bool, List<ExerciseThemeDTO>> GetListTheme => ReactiveCommand.CreateFromTask<bool, List<ExerciseThemeDTO>>(GetExerciseThemeImpl);

    /// <summary>
    /// Command for at hente underTemaer for valgt tema.
    /// </summary>
    public ReactiveCommand<bool, List<ExerciseSubThemeDTO>> GetListUnderTheme => ReactiveCommand.CreateFromTask<bool, List<ExerciseSubThemeDTO>>(GetExerciseSubThemeImpl);

    #endregion
    #region "kontrolindstillinger"

    /// <summary>
    /// Replaced on each GetSearchForm call; the selection setters and ResetRowForm look up their
    /// controls in whichever form was built last.
    /// </summary>
    private SearchFormListItemTileConfiguration _formConfiguration;
    /// <summary>
    /// Fixed at construction; the theme setter skips all sub-theme handling when it is Futsal.
    /// </summary>
    private readonly ExerciseSearchViewModel.ExerciseType _exerciseType;
    /// <summary>
    /// May be null; every use is guarded, and with null no remembered search is read or cleared.
    /// </summary>
    private readonly CoreSettings _coreSettings;
    /// <summary>
    /// Backing field of ExerciseTraining; the loaders and GetSearchForm read it only when
    /// FillOutForm is true.
    /// </summary>
    public ExerciseTrainingDTO _exerciseTraining;
    #endregion
    #region "GET LISTS"
    public ExerciseViewModel(ExerciseSearchViewModel.ExerciseType exerciseType)
    {
        _exerciseType = exerciseType;
        // Read once here; ResetRowForm later changes and saves through this reference.
        _coreSettings = CoreSettings.Get();
        AnalyticsTrackingSegment = TrackingAppSegment.OB;
    }
    /// <summary>
    /// Fetches all divisions, then picks the initial selection in priority order. First comes the
    /// first division of the training being filled out, then the last successful search division
    /// for the current mode when it is above 0, and otherwise the first picker value. Example:
    /// isTraining true with LastSucceededTrainingSearchDivisionID 7 selects the fetched division
    /// with ID 7. With 0 it selects "not chosen", or the first division when FillOutForm is set.
    /// Any exception, including one thrown from a setter, yields an empty list.
    /// </summary>
    public async Task<List<ExerciseDivision>> GetExerciseDivisionsImpl(bool isTraining)
    {
        try
        {
            var serviceResult = await ServiceAPI.Exercise.GetListExerciseDivision();
            if (serviceResult.Parsed)
            {
                var divisions = serviceResult.List;
                int selectedID = 0;
                // Stored before the selection is chosen, because both Find and
                // ExerciseDivisionsPickervalues read this list.
                ExerciseDivisions = divisions;
                // A training being filled out takes priority over any remembered search.
                if (_exerciseTraining != null && FillOutForm)
                {
                    // Only the first of the training's divisions is used; First() throws on an
                    // empty list, which the catch below turns into an empty result.
                    selectedID = _exerciseTraining.lExerciseDivision.First().ID;
                }
                else if (_coreSettings != null)
                {
                    if (isTraining && _coreSettings.LastSucceededTrainingSearchDivisionID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededTrainingSearchDivisionID;
                    }
                    else if (!isTraining && _coreSettings.LastSucceededExerciseSearchDivisionID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededExerciseSearchDivisionID;
                    }
                }
                SelectedExerciseDivison = selectedID > 0 ? ExerciseDivisions.Find(x => x.ID == selectedID) : ExerciseDivisionsPickervalues.First();
            }
            else
            {
                // On a failed parse the list is emptied and the service's error message is shown
                // as a toast; the current selection is left as it was.
                _exerciseDivisions = new List<ExerciseDivision>();
                RxInteraction.Command.ShowToast(serviceResult.Error.Message);
            }
            // Returns the property value, which on failure is the empty list just assigned.
            return ExerciseDivisions;
        }
        catch
        {
            return new List<ExerciseDivision>();
        }
    }
    /// <summary>
    /// Mirrors the division loader, taking the training's ThemeId or the remembered theme ID for
    /// the current mode.
    /// </summary>
    public async Task<List<ExerciseThemeDTO>> GetExerciseThemeImpl(bool isTraining)
    {
        try
        {
            var serviceResult = await ServiceAPI.Exercise.GetListTheme();
            if (serviceResult.Parsed)
            {
                var themes = serviceResult.List;
                int selectedID = 0;
                // Stored first because Find and ExerciseThemePickervalues read this list.
                ExerciseThemes = themes;
                if (_exerciseTraining != null && FillOutForm)
                {
                    selectedID = _exerciseTraining.ThemeId;
                }
                else if (_coreSettings != null)
                {
                    if (isTraining && _coreSettings.LastSucceededTrainingSearchThemeID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededTrainingSearchThemeID;
                    }
                    else if (!isTraining && _coreSettings.LastSucceededExerciseSearchThemeID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededExerciseSearchThemeID;
                    }
                }
                // Unlike divisions, an ID missing from the fetched themes falls back to the first
                // picker value, since the setter reads value.ID and value.Name. Setting the theme here also enables
                // or disables the sub-theme button and may seed a "not chosen" sub-theme.
                SelectedExerciseTheme = selectedID > 0 ? ExerciseThemes.Find(x => x.ID == selectedID) ?? ExerciseThemePickervalues.First() : ExerciseThemePickervalues.First();

            }
            else
            {
                _exerciseThemes = new List<ExerciseThemeDTO>();
                RxInteraction.Command.ShowToast(serviceResult.Error.Message);
            }
            return _exerciseThemes;
        }
        catch
        {
            return new List<ExerciseThemeDTO>();
        }
    }
    /// <summary>
    /// Fetches every sub-theme, not only the selected theme's, and picks the initial one. A
    /// remembered sub-theme ID counts only if the remembered theme ID of the same mode is also
    /// above 0. The fallback comes from ExerciseSubThemesPickerValues, so it depends on the theme
    /// already selected. With no theme it is "not chosen". With FillOutForm set and a theme that
    /// has no sub-themes, the picker is empty and a blank ExerciseSubThemeDTO is used.
    /// </summary>
    private async Task<List<ExerciseSubThemeDTO>> GetExerciseSubThemeImpl(bool isTraining)
    {
        try
        {
            var serviceResult = await ServiceAPI.Exercise.GetListUnderTheme();
            if (serviceResult.Parsed)
            {
                var subThemes = serviceResult.List;
                int selectedID = 0;
                // Stored first because the picker values filter this list.
                ExerciseSubThemes = subThemes;
                if (_exerciseTraining != null && FillOutForm)
                {
                    selectedID = _exerciseTraining.UnderThemeId;
                }
                else
                if (_coreSettings != null)
                {
                    if (isTraining && _coreSettings.LastSucceededTrainingSearchThemeID > 0 && _coreSettings.LastSucceededTrainingSearchSubThemeID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededTrainingSearchSubThemeID;
                    }
                    else if (!isTraining && _coreSettings.LastSucceededExerciseSearchThemeID > 0 && _coreSettings.LastSucceededExerciseSearchSubThemeID > 0)
                    {
                        selectedID = _coreSettings.LastSucceededExerciseSearchSubThemeID;
                    }
                }
                if (selectedID > 0)
                {
                    // Searched in the full list, so the match is not checked against the selected
                    // theme's ID.
                    SelectedExerciseSubTheme = ExerciseSubThemes.Find(x => x.ID == selectedID);
                }
                else
                {
                    if (ExerciseSubThemesPickerValues.NotNullAndAny())
                    {
                        SelectedExerciseSubTheme = ExerciseSubThemesPickerValues[0];
                    }
                    else
                    {
                        SelectedExerciseSubTheme = new ExerciseSubThemeDTO();
                    }
                }
            }
            else
            {
                // Failure is handled as in the other loaders: the list is emptied without
                // notification and a toast shows the error message.
                _exerciseSubThemes = new List<ExerciseSubThemeDTO>();
                RxInteraction.Command.ShowToast(serviceResult.Error.Message);
            }
            return _exerciseSubThemes;
        }
        catch (Exception)
        {
            return new List<ExerciseSubThemeDTO>();
        }

    }

    #region "PICKER"
    /// <summary>
    /// Opens a picker sheet over the division picker values, and choosing an item runs the setter
    /// with that item's payload. Nothing opens until divisions have been loaded. The last argument
    /// is the index of the current selection in the newly built list, or -1 when no entry matches.
    /// </summary>
    private void PickDivison()
    {
        if (_exerciseDivisions.NullOrEmpty())
        {
            return;
        }
        List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
        List<ExerciseDivision> values = ExerciseDivisionsPickervalues;
        values.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                    SelectedExerciseDivison = (ExerciseDivision)item.Payload;
                }
            });
        });
        RequestPickerSheet(TXT.Get("pick") + " årgang", items.ToArray(), values.FindIndex(x => x == SelectedExerciseDivison));
    }
    /// <summary>
    /// Same pattern as PickDivison for themes; a choice goes through the theme setter and so may
    /// also reset the sub-theme.
    /// </summary>
    private void PickTheme()
    {
        if (_exerciseThemes.NullOrEmpty())
        {
            return;
        }
        List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
        List<ExerciseThemeDTO> values = ExerciseThemePickervalues;
        values.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                    SelectedExerciseTheme = (ExerciseThemeDTO)item.Payload;
                }
            });
        });
        RequestPickerSheet(TXT.Get("pick", "theme"), items.ToArray(), values.FindIndex(x => x == SelectedExerciseTheme));
    }
    /// <summary>
    /// Opens only after sub-themes are loaded and a theme other than "not chosen" (ID -1) is
    /// selected. Otherwise a toast asks for a theme, so the sheet lists the sub-themes of the
    /// selected theme.
    /// </summary>
    private void PickSubTheme()
    {
        if (_exerciseSubThemes.NullOrEmpty())
        {
            return;
        }

        if (SelectedExerciseTheme.ID == -1)
        {
            RxInteraction.Command.ShowToast("Du skal vælge et tema");
            return;
        }

        List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
        List<ExerciseSubThemeDTO> values = ExerciseSubThemesPickerValues;
        values.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                    SelectedExerciseSubTheme = (ExerciseSubThemeDTO)item.Payload;
                }
            });
        });
        RequestPickerSheet(TXT.Get("pick", "sub_theme"), items.ToArray(), values.FindIndex(x => x == SelectedExerciseSubTheme));
    }
    #endregion
    /// <summary>
    /// Handles the reset button. The theme is assigned before the sub-theme picker values are read,
    /// so they are already filtered by the reset theme. With FillOutForm false, index 0 of every
    /// list is the "not chosen" entry.
    /// </summary>
    private void ResetRowForm(bool isTraining)
    {
        SelectedExerciseDivison = ExerciseDivisionsPickervalues[0];
        SelectedExerciseTheme = ExerciseThemePickervalues[0];
        SelectedExerciseSubTheme = ExerciseSubThemesPickerValues[0];
        TextInput = "";
        // TextInput raises no change notification, so the cleared text is pushed into the field
        // through the control's SetTextAction.
        var config = _formConfiguration.GetControlConfiguration<TextInputConfiguration>("textInput");
        config?.SetTextAction?.Invoke(TextInput);

        var control = _formConfiguration.GetControlConfiguration<FormCheckboxConfiguration>("userTeams");
        // Clears only the remembered search of the current mode and saves it. The next form and
        // loads then start with an empty name and, when FillOutForm is false, with "not chosen"
        // selections.
        if (_coreSettings != null)
        {
            if (isTraining)
            {
                _coreSettings.LastSucceededTrainingSearchName = null;
                _coreSettings.LastSucceededTrainingSearchDivisionID = 0;
                _coreSettings.LastSucceededTrainingSearchThemeID = 0;
                _coreSettings.LastSucceededTrainingSearchSubThemeID = 0;
            }
            else
            {
                _coreSettings.LastSucceededExerciseSearchName = null;
                _coreSettings.LastSucceededExerciseSearchDivisionID = 0;
                _coreSettings.LastSucceededExerciseSearchThemeID = 0;
                _coreSettings.LastSucceededExerciseSearchSubThemeID = 0;
            }
            _coreSettings.Save();
        }
    }

    /// <summary>
    /// Returns the form for the Exercise form for both search form, and the form for doing a selection
    /// </summary>
    /// <param name="searchAction">If null we return a view that does not have a reset or a search button.</param>
    /// <returns>The list item holding the form</returns>
    public ListItemModel GetSearchForm(Action searchAction = null, int sideMargin = 50, bool isTraining = false, bool isFutsal = false)
    {
        // Builds a new form on each call and makes it the one the setters update. The name starts
        // as the remembered search name for the mode if that has visible characters, and is
        // replaced by the training's name when filling out. With a searchAction the form holds the
        // name field, the dropdowns (division and sub-theme are left out when isFutsal) and a
        // reset/search button pair. Without one it holds the name field, all three dropdowns and
        // no buttons. Dropdown texts start from the current selections, or null when none is set.
        _formConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem);
        _formConfiguration.UnderlyingViewModelProviderId = RuntimeID;
        _formConfiguration.BottomMargin = 20;
        TextInput = "";
        if (_coreSettings != null)
        {
            if (isTraining && _coreSettings.LastSucceededTrainingSearchName.HasVisibleCharacters())
            {
                TextInput = _coreSettings.LastSucceededTrainingSearchName;
            }
            else if (!isTraining && _coreSettings.LastSucceededExerciseSearchName.HasVisibleCharacters())
            {
                TextInput = _coreSettings.LastSucceededExerciseSearchName;
            }
        }
        if (_exerciseTraining != null && FillOutForm)
        {
            TextInput = _exerciseTraining.Name;
        }

        if (searchAction != null)
        {
            List<AlreTor.BLL.ControlConfiguration.IControlConfiguration> controls = new()
            {

                new TextInputConfiguration("textInput", isTraining ? "Træningspas navn" : "Øvelsesnavn", text =>
                {
                    TextInput = text;
                })
                {
                    SideMargin = sideMargin,
                    EditMode = TextInputConfiguration.EditModes.Inline,
                    IsLastFocusableElement = true,
                    InitialText = TextInput
                },

            };
            if (!isFutsal)
            {
                controls.Add(CreateDropdownButtonConfiguration("division", "Årgang", _selectedExerciseDivision?.Name, () =>
                    {
                        PickDivison();
                    }, sideMargin));
            }
            controls.Add(CreateDropdownButtonConfiguration("theme", "Tema", _selectedExerciseTheme?.Name, () =>
                {
                    PickTheme();
                }, sideMargin));
            if (!isFutsal)
            {
                controls.Add(CreateDropdownButtonConfiguration("undertheme", "Undertema", _selectedExerciseSubTheme?.Name, () =>
                        {
                            PickSubTheme();
                        }, sideMargin, false));
            }

            // Reset clears the form and the remembered search for the mode; search runs the
            // caller's action.
            controls.Add(CreateButtonGroup(() =>
            {
                ResetRowForm(isTraining);
            },
            () =>
            {
                searchAction?.Invoke();
            },
            "Nulstil", "Søg"));
            _formConfiguration.Controls = controls.ToArray();
        }
        else
        {

            // Here the theme and sub-theme labels come from TXT, whereas the search variant uses
            // fixed labels.
            AlreTor.BLL.ControlConfiguration.IControlConfiguration[] controls =
            [
                new TextInputConfiguration("textInput",  isTraining ? "Træningspas navn" : "Øvelsesnavn", text =>
                {
                    TextInput = text;
                })
                {
                    SideMargin = sideMargin,
                    EditMode = TextInputConfiguration.EditModes.Inline,
                    IsLastFocusableElement = true,
                    InitialText = TextInput
                },

                CreateDropdownButtonConfiguration("division", "Årgang", _selectedExerciseDivision?.Name, () =>
                {
                    PickDivison();
                }, sideMargin),
                CreateDropdownButtonConfiguration("theme", TXT.Get("theme"), _selectedExerciseTheme?.Name, () =>
                {
                    PickTheme();
                }, sideMargin),
                CreateDropdownButtonConfiguration("undertheme", TXT.Get("sub_theme"), _selectedExerciseSubTheme?.Name, () =>
                {
                    PickSubTheme();
                }, sideMargin),
            ];

            _formConfiguration.Controls =
                controls;
        }
        // The form is returned as a single list item at index path (0, 0).
        return new ListItemModel
        {
            CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
            TileConfiguration = _formConfiguration,
            ShowVisualClickEffect = false,
            IndexPath = new(0, 0),
        };
    }
    #endregion
}
