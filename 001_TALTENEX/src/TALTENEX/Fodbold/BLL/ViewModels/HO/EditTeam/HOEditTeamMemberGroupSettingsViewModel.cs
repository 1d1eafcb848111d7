/*
 * View model for a form that creates, edits or deletes one team member group, which has a name and
 * a colour. The group-taking constructor opens it in edit mode and the team/club constructor in
 * create mode; both register the instance with ViewModelProvider under RuntimeID. InitTiles must
 * run first: it awaits the colour list and then builds the form configuration, which the button,
 * input and picker code all read. Submit picks insert or update depending on whether
 * TeamMemberGroup is set. After a successful change, "dirty" and header messages go out on the
 * message buses, and a successful delete also closes the view.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using DynamicData.Binding;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction.Command;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam
{
    /// <summary>
    /// Holds the form state in Name and SelectedColor apart from the stored TeamMemberGroup, so
    /// edits stay local until a save succeeds.
    /// </summary>
    public class HOEditTeamMemberGroupSettingsViewModel : HOViewModelBase
    {
        /// <summary>
        /// Built only in InitTiles; UpdateButtons, the text-input callback and the colour picker
        /// callback all read it, so none of them may run before InitTiles.
        /// </summary>
        private FormListItemTileConfiguration _formListItemTileConfiguration;
        private string _name;
        private ColorModel _selectedColor;
        private List<ColorModel> _colorList;
        
        private bool? _showSuccess;
        
        /// <summary>
        /// Null means create mode. A successful insert sets it, after which submit sends an update
        /// instead and the submit button label changes.
        /// </summary>
        public TeamMemberGroupModel TeamMemberGroup { get; private set; }
        
        /// <summary>
        /// Sent with inserts; set from the group in edit mode or passed directly in create mode.
        /// </summary>
        public int TeamId { get; private set;}
        
        public Guid ClubId { get; private set; }
        
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _name, value);
            }
        }

        public ColorModel SelectedColor
        {
            get {
                return _selectedColor;
            }

            set {
                this.RaiseAndSetIfChanged(ref _selectedColor, value);
            }
        }

        public List<ColorModel> ColorList {
            get {
                return _colorList;
            }

            set {
                this.RaiseAndSetIfChanged(ref _colorList, value);
            }
        }

        public bool? ShowSuccess
        {
            get {
                return _showSuccess;
            }

            set {
                this.RaiseAndSetIfChanged(ref _showSuccess, value);
            }
        }
       

        /// <summary>
        /// Expression-bodied, so every access builds a new command around the same implementation
        /// method.
        /// </summary>
        public ReactiveCommand<Unit, List<ColorModel>> GetColorList => ReactiveCommand.CreateFromTask( (_) => GetColorListImpl());
        
        public ReactiveCommand<Unit, DBReturnStatus> InsertTeamMemberGroup => ReactiveCommand.CreateFromTask( (_) => InsertTeamMemberGroupImpl());

        public ReactiveCommand<Unit, DBReturnStatus> UpdateTeamMemberGroup => ReactiveCommand.CreateFromTask( (_) => UpdateTeamMemberGroupImpl()); 

        public ReactiveCommand<Unit, DBReturnStatus> DeleteTeamMemberGroup => ReactiveCommand.CreateFromTask( (_) => DeleteTeamMemberGroupImpl());

        /// <summary>
        /// A null group leaves TeamMemberGroup, Name and SelectedColor unset, so the form behaves
        /// as in create mode.
        /// </summary>
        public HOEditTeamMemberGroupSettingsViewModel(TeamMemberGroupModel teamMemberGroup) {
            if(teamMemberGroup != null) {
                this.TeamMemberGroup = teamMemberGroup;
                this.Name = teamMemberGroup.Name;
                this.SelectedColor = teamMemberGroup.Color;
                this.TeamId = teamMemberGroup.TeamId;
                this.ClubId = teamMemberGroup.ClubId;
            }

            // Registers this instance under RuntimeID, whether or not a group was passed.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment  = TrackingAppSegment.KK;      
        }

        /// <summary>
        /// Create-mode constructor: only the owning team and club are known until an insert returns
        /// an id.
        /// </summary>
        public HOEditTeamMemberGroupSettingsViewModel(int teamId, Guid clubId) {
            this.TeamId = teamId;
            this.ClubId = clubId;

            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment  = TrackingAppSegment.KK;      
        }
        
        /// <summary>
        /// A null service response keeps the previous ColorList and is passed back unchanged to the
        /// caller.
        /// </summary>
        private async Task<List<ColorModel>> GetColorListImpl() {
            this.IsBusy = true;
            var response = await ServiceAPI.Identity.GetColorList();
            this.IsBusy = false;

            if(response != null) {
                this.ColorList = response;
            }

            return response;
        }

        private async Task<DBReturnStatus> InsertTeamMemberGroupImpl() {
            this.IsBusy = true;
            var throttle = Throttle.Initialize();
            // Dereferences SelectedColor, so it relies on HandleSubmit having rejected a null
            // colour.
            var response = await ServiceAPI.TeamMember.InsertTeamMemberGroup(this.TeamId, this.ClubId, this.Name, this.SelectedColor.HexValue);
            await throttle.Finalize();
            this.IsBusy = false;

            // A null response shows the generic error and is turned into a status by
            // FromNullResponse. A failed response shows the server's own message text and is
            // returned as is.
            if(response == null) {
                this.ShowAlertDialog(TXT.DefaultErrorMessage,TXT.Error,TXT.Close);
                return DBReturnStatus.FromNullResponse();
            } else {
                if(!response.IsSuccess) {
                    this.ShowAlertDialog(response.MessageText,TXT.Error,TXT.Close);
                } else {

                    RxMessageBus.SendMessage(true,"HOEditTeamMemberGroupListIsDirty");
                    // Builds the stored model from the returned id and the current form values,
                    // which moves the view model into edit mode.
                    this.TeamMemberGroup = new TeamMemberGroupModel() { Id = response.ReturnValue, Name = this.Name, Color = this.SelectedColor, TeamId = this.TeamId, ClubId = this.ClubId };
                    this.ShowToast("Spillergruppen blev oprettet");
                    // Relabels the submit button now that TeamMemberGroup is set.
                    UpdateButtons();
                    MessageBus.Current.SendMessage(this.TeamMemberGroup, "HOEditTeamMemberGroupUpdateHeader");
                    
                }
                return response;
            }
        }

        private async Task<DBReturnStatus> UpdateTeamMemberGroupImpl() {
            // If both fields equal the stored group, it alerts and returns null without calling
            // the service. The caller then receives null rather than a status.
            if(this.TeamMemberGroup.Name == this.Name && this.TeamMemberGroup.Color == this.SelectedColor) {
                this.ShowAlertDialog("Ingen ændringer foretaget");
                return null;
            }

            this.IsBusy = true;
            var throttle = Throttle.Initialize();
            // The ids come from the stored group, while the name and colour come from the form.
            var response = await ServiceAPI.TeamMember.UpdateTeamMemberGroup(this.TeamMemberGroup.Id, this.TeamMemberGroup.TeamId, this.TeamMemberGroup.ClubId, this.Name, this.SelectedColor.HexValue);
            await throttle.Finalize();
            this.IsBusy = false;

            if(response == null) {
                this.ShowAlertDialog(TXT.DefaultErrorMessage,TXT.Error,TXT.Close);
                return DBReturnStatus.FromNullResponse();
            } else {
                if(!response.IsSuccess) {
                    this.ShowAlertDialog(response.MessageText,TXT.Error,TXT.Close);
                } else {
                    RxMessageBus.SendMessage(true,"HOEditTeamMemberGroupListIsDirty");
                    // Updates the stored model in place only after success, so the no-change check
                    // above compares against what the server accepted.
                    this.TeamMemberGroup.Name = this.Name;
                    this.TeamMemberGroup.Color = this.SelectedColor;

                    this.ShowToast("Ændringerne blev gemt");
                    RxMessageBus.SendMessage(this.TeamMemberGroup, "HOEditTeamMemberGroupUpdateHeader");
                    RxMessageBus.SendMessage(true,"HOEditTeamMemberListIsDirty");
                }
                return response;
            }
        }

        /// <summary>
        /// Needs TeamMemberGroup set; only the group id is sent.
        /// </summary>
        private async Task<DBReturnStatus> DeleteTeamMemberGroupImpl() {
            this.IsBusy = true;
            var throttle = Throttle.Initialize();
            var response = await ServiceAPI.TeamMember.DeleteTeamMemberGroup( this.TeamMemberGroup.Id);
            await throttle.Finalize();
            this.IsBusy = false;

            if(response == null) {
                this.ShowAlertDialog(TXT.DefaultErrorMessage,TXT.Error,TXT.Close);
                return DBReturnStatus.FromNullResponse();
            } else {
                if(!response.IsSuccess) {
                    this.ShowAlertDialog(response.MessageText,TXT.Error,TXT.Close);
                } else {
                    RxMessageBus.SendMessage(true,"HOEditTeamMemberGroupListIsDirty");
                    RxMessageBus.SendMessage(true,"HOEditTeamMemberListIsDirty");
                    // Closes the view only after both dirty messages are sent.
                    this.RequestCloseView();
                }
                return response;
            }
        }

        /// <summary>
        /// Awaits the colour list before building the form, so PickColor has a list to show once
        /// the user can open it.
        /// </summary>
        public async void InitTiles() {
            await this.GetColorList.Execute();

            this._formListItemTileConfiguration = CreateFormConfiguration("Spillergruppe", false, 
                CreateTextInputConfiguration("name", TXT.Get("name"), this.TeamMemberGroup != null ? this.TeamMemberGroup.Name : "", TXT.Get("name"), required: true, onTextInputSubmit: (input) => {
                    this.Name = input;
                    this.UpdateFormTextInputValue(_formListItemTileConfiguration,"name",input);
                }),
                CreateDropdownButtonConfiguration("color", TXT.Get("color"), this.TeamMemberGroup != null ? this.TeamMemberGroup.Color.Name : TXT.NotChosen, PickColor,this.TeamMemberGroup != null ? ColorInfo.FromColorString(this.TeamMemberGroup.Color.HexValue) : ColorInfo.White),
                CreateButtonGroup("buttonGroup",HandleDelete,HandleSubmit,TXT.Delete,TXT.Save,ButtonConfiguration.ColorStyle.Primary,ButtonConfiguration.ColorStyle.Success)
            );

            
            // Called once the configuration exists, so the labels match the current mode from the
            // start.
            UpdateButtons();

            this.ScrollViewListItems = new List<ListItemModel>() {
                ListItemModelFactory.Create(TileIdentifier.FormListItem, this._formListItemTileConfiguration)
            };
        }



        /// <summary>
        /// Looks up the "reset" and "submit" entries in the "buttonGroup" control. Reset is enabled
        /// only when a group exists; submit reads Save in edit mode and Create otherwise. Invoking
        /// UpdateButtons, when set, pushes the changed configuration back to the button group.
        /// </summary>
        private void UpdateButtons() {
            var buttonGroupConfig = _formListItemTileConfiguration.GetControlConfiguration<ButtonGroupConfiguration>("buttonGroup");
            if(buttonGroupConfig != null) {
                var resetButton = buttonGroupConfig.GetConfiguration("reset");
                var submitButton = buttonGroupConfig.GetConfiguration("submit");

                if(resetButton == null) {
                    
                } else {
                    resetButton.SetEnabled(TeamMemberGroup != null);
                }

                submitButton?.SetText(this.TeamMemberGroup != null ? TXT.Save : TXT.Create);

                buttonGroupConfig.UpdateButtons?.Invoke(buttonGroupConfig);
            }
        }

        /// <summary>
        /// Validates before dispatching: a null, empty or whitespace name, or no colour, triggers
        /// error haptics and an alert and stops there.
        /// </summary>
        private async void HandleSubmit() {
            if(StringExtensions.IsNullEmptyOrWhiteSpace(this.Name)) {
                this.RequestHapticFeedback(HapticFeedbackTypes.Error);
                ShowAlertDialog("Spillergruppens navn mangler at blive udfyldt",TXT.LackingInformationPlural,TXT.Close,true);
                return;
            }

            if(this.SelectedColor == null) {
                this.RequestHapticFeedback(HapticFeedbackTypes.Error);
                ShowAlertDialog("Spillergruppens farve mangler at blive udfyldt",TXT.LackingInformationPlural,TXT.Close,true);
                return;
            }

            

            // Chooses update or insert from TeamMemberGroup, so the same button saves both new and
            // existing groups.
            if(this.TeamMemberGroup != null) {
                await this.UpdateTeamMemberGroup.Execute();
            } else {
                await this.InsertTeamMemberGroup.Execute();
            }
        }

        private async void HandleDelete() {
            // The delete command runs only when the confirmation dialog returns a positive answer.
            var response = await AwaitConfirmationDialog("Er du sikker på du vil slette spillergruppen?",TXT.Confirm,ConfirmOption(),CancelOption());
            if(response.IsPositive()) {
                await this.DeleteTeamMemberGroup.Execute();
            }
        }

        /// <summary>
        /// Builds one picker row per entry in ColorList, so it relies on InitTiles having loaded
        /// the list. Each row's Payload carries its ColorModel.
        /// </summary>
        private void PickColor()
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            this.ColorList.ForEach((color) =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = color.Name,
                    LeftSideImage = new ImageReference("ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource, ColorInfo.FromColorString(color.HexValue)),
                    LeftIconAlpha = 1,
                    Payload = color,
                    ItemSelected = new Action<object>((item) =>
                    {
                        
                        var vm = (PickerSheetListItemModel)item;

                        // The chosen Payload becomes SelectedColor, and the dropdown's label and
                        // colour are redrawn to match.
                        this.SelectedColor = (ColorModel)vm.Payload;
                        this.UpdateFormDropdownButtonLabelTextAndColor(_formListItemTileConfiguration, "color", this.SelectedColor.Name, ColorInfo.FromHex(this.SelectedColor.HexValue));
                    })
                });
            });

            // FindIndex returns -1 when nothing matches, for example in create mode before any
            // colour is picked.
            this.RequestPickerSheet(TXT.Get("pick","color"),items.ToArray(),this.ColorList.FindIndex((x)=> x == this.SelectedColor));
        }
    }
}
