/*
 * Drives a referee's form for reporting a booking against a person in a given match, pool and
 * team. The person is either a known one passed in as BookingPersonData or a new one entered by
 * name. When the view starts, five reference lists are loaded one after another from BookingAPI,
 * and DataBundleLoaded is then pulsed true and back to false. The picker methods build option
 * sheets from those lists and cascade: a person type clears everything below it, a category clears
 * the offence and what follows, and an offence decides whether a specification and a victim are
 * required. InsertBooking checks the answers in a fixed order, stops at the first gap with an
 * alert, then sends a Booking and on success sets IsCompleted and posts a list-dirty message.
 */
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RefereeBookingViewModel : ViewModelBase
    {
        /// <summary>
        /// Match, pool and team ids from the constructor, copied unchanged into every booking
        /// InsertBooking sends.
        /// </summary>
        private int _matchId;
        private int _poolId;
        private int _teamId;
        /// <summary>
        /// Null for a new person; IsNewPerson is derived from this, and InsertBooking takes name
        /// and id from it for a known person.
        /// </summary>
        private BookingPersonData _personData;
        /// <summary>
        /// Player flag: taken from the person data in the constructor, or set by the person type
        /// picker; stays null for a new person until a type is picked. PickBookingType reads this
        /// field rather than the property.
        /// </summary>
        private bool? _isPlayer;
        /// <summary>
        /// Never read here; GetData sets it true and then false so observers see two change
        /// notifications once loading ends.
        /// </summary>
        private bool? _dataBundleLoaded;
        /// <summary>
        /// Null and false both mean "not required" to InsertBooking; only true makes the matching
        /// selection mandatory.
        /// </summary>
        private bool? _isSpecificationRequired;
        private bool? _isVictimRequired;

        /// <summary>
        /// Reference lists written by the Get* loaders; null until loading finishes, an empty list
        /// if a response failed to parse or was empty.
        /// </summary>
        private List<BookingPerson> _personTypes;
        private List<BookingTypeCategory> _typeCategories;
        private List<BookingType> _types;
        private List<BookingSpecification> _specifications;
        private List<BookingVictim> _victims;

        /// <summary>
        /// The pickers' "not chosen" rows store new empty instances rather than null, which is why
        /// InsertBooking treats both null and Id &lt;= 0 as unselected.
        /// </summary>
        private BookingPerson _selectedPersonType;
        private BookingTypeCategory _selectedTypeCategory;
        private BookingType _selectedType;
        private BookingSpecification _selectedSpecification;
        private BookingVictim _selectedVictim;

        /// <summary>
        /// Yes/no answers where null means unanswered; name and provoked are always required,
        /// substitute only for players, admolition only for non-players.
        /// </summary>
        private bool? _questionName;
        private bool? _questionProvoked;
        private bool? _questionAdmolition;
        private bool? _questionIsSubstitute;

        private string _name;
        /// <summary>
        /// Kept as entered text and converted with ToInt only when the booking is inserted.
        /// </summary>
        private string _minute;
        private string _comments;

        /// <summary>
        /// Set true only after the server reports a successful insert.
        /// </summary>
        private bool _isCompleted;

        public BookingPersonData PersonData => _personData;
        public bool IsNewPerson => _personData == null;
        public bool? DataBundleLoaded { get => _dataBundleLoaded; set => this.RaiseAndSetIfChanged(ref _dataBundleLoaded, value); }
        public bool? IsPlayer { get => _isPlayer; set => this.RaiseAndSetIfChanged(ref _isPlayer, value); }
        public bool? IsSpecificationRequired { get => _isSpecificationRequired; set => this.RaiseAndSetIfChanged(ref _isSpecificationRequired, value); }
        public bool? IsVictimRequired { get => _isVictimRequired; set => this.RaiseAndSetIfChanged(ref _isVictimRequired, value); }

        /// <summary>
        /// These setters raise change notifications, but the loaders write the backing fields
        /// directly, so loading does not notify through these properties.
        /// </summary>
        public List<BookingPerson> PersonTypes { get => _personTypes; set => this.RaiseAndSetIfChanged(ref _personTypes, value); }
        public List<BookingTypeCategory> TypeCategories { get => _typeCategories; set => this.RaiseAndSetIfChanged(ref _typeCategories, value); }
        public List<BookingType> Types { get => _types; set => this.RaiseAndSetIfChanged(ref _types, value); }
        public List<BookingSpecification> Specifications { get => _specifications; set => this.RaiseAndSetIfChanged(ref _specifications, value); }
        public List<BookingVictim> Victims { get => _victims; set => this.RaiseAndSetIfChanged(ref _victims, value); }

        public BookingPerson SelectedPersonType { get => _selectedPersonType; set => this.RaiseAndSetIfChanged(ref _selectedPersonType, value); }
        public BookingTypeCategory SelectedTypeCategory { get => _selectedTypeCategory; set => this.RaiseAndSetIfChanged(ref _selectedTypeCategory, value); }
        public BookingType SelectedType { get => _selectedType; set => this.RaiseAndSetIfChanged(ref _selectedType, value); }
        public BookingSpecification SelectedSpecification { get => _selectedSpecification; set => this.RaiseAndSetIfChanged(ref _selectedSpecification, value); }
        public BookingVictim SelectedVictim { get => _selectedVictim; set => this.RaiseAndSetIfChanged(ref _selectedVictim, value); }

        public bool? QuestionName { get => _questionName; set => this.RaiseAndSetIfChanged(ref _questionName, value); }
        public bool? QuestionProvoked { get => _questionProvoked; set => this.RaiseAndSetIfChanged(ref _questionProvoked, value); }
        public bool? QuestionAdmolition { get => _questionAdmolition; set => this.RaiseAndSetIfChanged(ref _questionAdmolition, value); }
        public bool? QuestionIsSubstitute { get => _questionIsSubstitute; set => this.RaiseAndSetIfChanged(ref _questionIsSubstitute, value); }

        public string Name { get => _name; set => this.RaiseAndSetIfChanged(ref _name, value); }
        public string Minute { get => _minute; set => this.RaiseAndSetIfChanged(ref _minute, value); }
        public string Comments { get => _comments; set => this.RaiseAndSetIfChanged(ref _comments, value); }

        public bool IsCompleted { get => _isCompleted; set => this.RaiseAndSetIfChanged(ref _isCompleted, value); }

        /// <summary>
        /// Each read builds a new command around InsertBooking; since InsertBooking is async void,
        /// the command finishes at its first await, not when the booking is stored.
        /// </summary>
        public ReactiveCommand<Unit, Unit> InsertBookingCommand => ReactiveCommand.Create(InsertBooking);

        /// <summary>
        /// A missing personData makes the form a new-person form; IsPlayer then stays null until a
        /// person type is picked.
        /// </summary>
        public RefereeBookingViewModel(int matchId, int poolId, int teamId, BookingPersonData personData = null)
        {
            _matchId = matchId;
            _poolId = poolId;
            _teamId = teamId;
            if (personData != null)
            {
                _personData = personData;
                // Writes the backing field, so no change notification is raised for the initial
                // player flag.
                _isPlayer = personData.IsPlayer;
            }
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // GetData is async void, so this method returns before any list has been loaded.
            GetData();
        }

        private async void GetData()
        {
            // Created before the loads and awaited after them, so its Finalize completes before
            // the busy flag is cleared.
            var throttle = Throttle.Initialize(750);

            IsBusy = true;
            // The five requests run one after another, not in parallel; the return values are
            // ignored because each loader stores its list in a field.
            await GetBookingPersons();
            await GetBookingTypeCategories();
            await GetBookingTypes();
            await GetBookingSpecifications();
            await GetBookingVictims();
            await throttle.Finalize();
            IsBusy = false;

            // Setting true then false raises two notifications; because the value ends at false,
            // the next load can pulse again from false to true.
            DataBundleLoaded = true;
            DataBundleLoaded = false;
        }
        private async Task<List<BookingPerson>> GetBookingPersons()
        {
            // Same pattern in all five loaders: call the API, keep Data only when it parsed and
            // was not a null response, otherwise fall back to an empty list.
            var result = await BookingAPI.GetListBookingPerson();
            if (result.Parsed && !result.NullResponse)
            {
                _personTypes = result.Data;
            }
            else
            {
                _personTypes = new List<BookingPerson>();
            }

            // The returned list is the same instance now held in the field.
            return _personTypes;
        }
        private async Task<List<BookingTypeCategory>> GetBookingTypeCategories()
        {
            var result = await BookingAPI.GetListBookingTypeCategory();
            if (result.Parsed && !result.NullResponse)
            {
                _typeCategories = result.Data;
            }
            else
            {
                _typeCategories = new List<BookingTypeCategory>();
            }

            return _typeCategories;
        }
        private async Task<List<BookingType>> GetBookingTypes()
        {
            var result = await BookingAPI.GetListBookingType();
            if (result.Parsed && !result.NullResponse)
            {
                _types = result.Data;
            }
            else
            {
                _types = new List<BookingType>();
            }

            return _types;
        }
        private async Task<List<BookingSpecification>> GetBookingSpecifications()
        {
            var result = await BookingAPI.GetListBookingSpecification();
            if (result.Parsed && !result.NullResponse)
            {
                _specifications = result.Data;
            }
            else
            {
                _specifications = new List<BookingSpecification>();
            }

            return _specifications;
        }
        private async Task<List<BookingVictim>> GetBookingVictims()
        {
            var result = await BookingAPI.GetListBookingVictim();
            if (result.Parsed && !result.NullResponse)
            {
                _victims = result.Data;
            }
            else
            {
                _victims = new List<BookingVictim>();
            }

            return _victims;
        }

        private async void InsertBooking()
        {
            // A name is only demanded for a new person; a known person's name comes from
            // PersonData.
            if (IsNewPerson && Name.IsNullEmptyOrWhiteSpace())
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet et navn");

                return;
            }
            if (Minute.IsNullEmptyOrWhiteSpace())
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet minut");

                return;
            }
            // The minute must be at least 1, so an entry of "0" is rejected here even though it
            // passed the empty check.
            if (Minute.ToInt() < 1)
            {
                RxInteraction.Command.ShowAlertDialog("Minuttallet skal være større end nul");

                return;
            }

            // For a new person the player status comes from the chosen person type; the substitute
            // question is mandatory only when that type is a player type.
            if (IsNewPerson)
            {
                if (SelectedPersonType == null || SelectedPersonType.Id <= 0)
                {
                    RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet persontype");

                    return;
                }
                if (SelectedPersonType.IsPlayer)
                {
                    if (!QuestionIsSubstitute.HasValue)
                    {
                        RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet om spilleren var \"reservespiller\"");

                        return;
                    }
                }
            }
            else
            {
                // For a known person the flag set from PersonData in the constructor decides
                // whether the substitute question is required.
                if (IsPlayer.Value)
                {
                    if (!QuestionIsSubstitute.HasValue)
                    {
                        RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet om spilleren var \"reservespiller\"");

                        return;
                    }
                }
            }
            if (SelectedTypeCategory == null || SelectedTypeCategory.Id <= 0)
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet udvisningstype");

                return;
            }
            if (SelectedType == null || SelectedType.Id <= 0)
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet forseelse");

                return;
            }
            // The requirement flags are set by the offence picker; while they are null or false,
            // no specification or victim is demanded.
            if (IsSpecificationRequired.HasValue)
            {
                if (IsSpecificationRequired.Value)
                {
                    if (SelectedSpecification == null || SelectedSpecification.Id <= 0)
                    {
                        RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet specifikation");

                        return;
                    }
                }
            }
            if (IsVictimRequired.HasValue)
            {
                if (IsVictimRequired.Value)
                {
                    if (SelectedVictim == null || SelectedVictim.Id <= 0)
                    {
                        RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet hvem forseelsen blev begået mod");

                        return;
                    }
                }
            }
            // These two questions are required for every person, player or not.
            if (!QuestionName.HasValue)
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet om personen opgav sit navn");

                return;
            }
            if (!QuestionProvoked.HasValue)
            {
                RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet om personen var blevet provokeret");

                return;
            }
            // Admolition is asked only of non-players: a new person with a non-player type, or any
            // person whose IsPlayer is false. A new player type sets IsPlayer true, so neither
            // half applies then.
            if ((IsNewPerson && !SelectedPersonType.IsPlayer) || (IsPlayer.HasValue && !IsPlayer.Value))
                if (!QuestionAdmolition.HasValue)
                {
                    RxInteraction.Command.ShowAlertDialog("Der mangler at blive angivet om personen havde fået en henstilling");

                    return;
                }

            // Every validation passed; the booking is built from the stored ids, the logged-in
            // user and the current selections.
            IsBusy = true;
            var booking = new Booking();
            booking.MatchId = _matchId;
            booking.PoolId = _poolId;
            booking.TeamId = _teamId;
            booking.UserId = AuthorizationUtils.LocalUser.UserID;
            // A known person has no selected type, so the first type whose IsPlayer matches the
            // person's flag is used; e.g. a known player gets the id of the first player type, or
            // 0 if none matches.
            booking.BookingPersonTypeId = IsNewPerson ? SelectedPersonType.Id : _personTypes.FirstOrDefault(x => x.IsPlayer == IsPlayer)?.Id ?? 0;
            booking.BookingTypeId = SelectedType.Id;
            // Null maps to 0; an empty placeholder from a "not chosen" row passes its own Id
            // through.
            booking.BookingSpecificationId = SelectedSpecification == null ? 0 : SelectedSpecification.Id;
            booking.BookingVictimId = SelectedVictim == null ? 0 : SelectedVictim.Id;
            booking.Minute = Minute.ToInt();
            // New person: typed name and person id 0; known person: name and id from PersonData.
            booking.PersonName = IsNewPerson ? Name : PersonData.FullName;
            booking.PersonId = IsNewPerson ? 0 : PersonData.Id;
            booking.Comment = Comments;
            // Unanswered questions are sent as false; only substitute or admolition can still be
            // unanswered here, depending on player status.
            booking.QName = QuestionName.GetValueOrDefault();
            booking.QProvoked = QuestionProvoked.GetValueOrDefault();
            booking.QAdmolition = QuestionAdmolition.GetValueOrDefault();
            booking.QIsSubstitute = QuestionIsSubstitute.GetValueOrDefault();
            DBReturnStatus result = await BookingAPI.InsertBooking(booking);
            // Busy is cleared before the outcome is inspected, so the indicator ends for success
            // and failure alike.
            IsBusy = false;
            // Null means no usable reply and gets the generic server error; a non-success reply
            // shows the server's text or a localized fallback.
            if (result == null)
            {
                ShowAlertDialog(TXT.ServerCommunicationErrorMessage, TXT.Error);
            }
            else if (result.IsSuccess)
            {
                IsCompleted = true;
                // Other listeners subscribed to this name can refresh their booking lists.
                RxMessageBus.SendMessage(true, "RefereeBookingListDirty");
            }
            else
            {
                ShowAlertDialog((result.MessageText ?? TXT.Get("ref_booking_report_request_error_message")));
            }
        }

        public void PickPersonType()
        {
            IList<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            // Row 0 clears the person type and everything that depends on it, including the
            // requirement flags and IsPlayer.
            items.Add(new PickerSheetListItemModel()
            {
                Title = TXT.Get("not_chosen"),
                ItemSelected = obj => { SelectedPersonType = new BookingPerson(); SelectedTypeCategory = new BookingTypeCategory(); SelectedType = new BookingType(); SelectedSpecification = new BookingSpecification(); SelectedVictim = new BookingVictim(); IsSpecificationRequired = false; IsVictimRequired = false; IsPlayer = null; }
            });

            // One row per loaded type, carrying the type as payload so the handler can read it
            // back from the selected row.
            _personTypes?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = obj =>
                    {
                        // The payload is read back from the selected row rather than captured, so
                        // the stored selection is the same instance that is in the list.
                        var selectedItem = (obj as PickerSheetListItemModel).Payload as BookingPerson;
                        if (selectedItem is BookingPerson)
                        {
                            SelectedPersonType = selectedItem;
                            SelectedTypeCategory = new BookingTypeCategory();
                            SelectedType = new BookingType();
                            SelectedSpecification = new BookingSpecification();
                            SelectedVictim = new BookingVictim();
                            IsSpecificationRequired = false;
                            IsVictimRequired = false;
                            // Setting IsPlayer here is what PickBookingType later filters offences
                            // by.
                            IsPlayer = selectedItem.IsPlayer;
                        }
                    }
                });
            });

            // Rows are offset by one for the "not chosen" row: the second type (index 1) opens on
            // row 2; a selection not found in the list gives -1 + 1 = 0.
            RequestPickerSheet(TXT.Get("choose", "person", "type"), items.ToArray(), SelectedPersonType != null && SelectedPersonType.Id > 0 ? _personTypes.IndexOf(SelectedPersonType) + 1 : 0);
        }
        /// <summary>
        /// Choosing a category, or "not chosen", clears the offence, specification, victim and both
        /// requirement flags, since offences are listed per category.
        /// </summary>
        public void PickTypeCategory()
        {
            IList<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            items.Add(new PickerSheetListItemModel()
            {
                Title = TXT.Get("not_chosen"),
                ItemSelected = obj => { SelectedTypeCategory = new BookingTypeCategory(); SelectedType = new BookingType(); SelectedSpecification = new BookingSpecification(); SelectedVictim = new BookingVictim(); IsSpecificationRequired = false; IsVictimRequired = false; }
            });

            _typeCategories?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = obj =>
                    {
                        var selectedItem = (obj as PickerSheetListItemModel).Payload as BookingTypeCategory;
                        if (selectedItem is BookingTypeCategory)
                        {
                            SelectedTypeCategory = selectedItem;
                            SelectedType = new BookingType();
                            SelectedSpecification = new BookingSpecification();
                            SelectedVictim = new BookingVictim();
                            IsSpecificationRequired = false;
                            IsVictimRequired = false;
                        }
                    }
                });
            });

            // Same offset as the other pickers: the category's list index plus one, or row 0 when
            // none is chosen.
            RequestPickerSheet(TXT.Get("choose", "type"), items.ToArray(), SelectedTypeCategory != null && SelectedTypeCategory.Id > 0 ? _typeCategories.IndexOf(SelectedTypeCategory) + 1 : 0);
        }
        /// <summary>
        /// Row 0 clears the offence and what depends on it but keeps the chosen category and person
        /// type.
        /// </summary>
        public void PickBookingType()
        {
            IList<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            items.Add(new PickerSheetListItemModel()
            {
                Title = TXT.Get("not_chosen"),
                ItemSelected = obj => { SelectedType = new BookingType(); SelectedSpecification = new BookingSpecification(); SelectedVictim = new BookingVictim(); IsSpecificationRequired = false; IsVictimRequired = false; }
            });

            // Offences are limited to the current player flag and the chosen category. The
            // comparison uses the backing field, so for a known person it is the flag from the
            // person data; with no category chosen the list is empty.
            var types = _types.Where(x => x.IsPlayer == _isPlayer && SelectedTypeCategory != null && x.Category.Id == SelectedTypeCategory.Id).ToList();
            types?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = obj =>
                    {
                        var selectedItem = (obj as PickerSheetListItemModel).Payload as BookingType;
                        if (selectedItem is BookingType)
                        {
                            SelectedType = selectedItem;
                            SelectedSpecification = new BookingSpecification();
                            SelectedVictim = new BookingVictim();
                            // A specification becomes required when at least one loaded
                            // specification points at this offence; e.g. an offence with two
                            // specifications sets true, one with none sets false.
                            IsSpecificationRequired = _specifications.Any(a => a.BookingTypeId == selectedItem.Id);
                            IsVictimRequired = selectedItem.IsVictimRequired;
                        }
                    }
                });
            });

            // The index is taken in the filtered list that built the rows, not in the full _types
            // list.
            RequestPickerSheet(TXT.Get("choose", "booking", "type"), items.ToArray(), SelectedType != null && SelectedType.Id > 0 ? types.IndexOf(SelectedType) + 1 : 0);
        }
        /// <summary>
        /// Row 0 clears only the specification; nothing further depends on it.
        /// </summary>
        public void PickBookingSpecification()
        {
            IList<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            items.Add(new PickerSheetListItemModel()
            {
                Title = TXT.Get("not_chosen"),
                ItemSelected = obj => { SelectedSpecification = new BookingSpecification(); }
            });

            // Only specifications belonging to the currently selected offence are offered;
            // with no offence selected the list is empty.
            var specifications = _specifications.Where(x => SelectedType != null && x.BookingTypeId == SelectedType.Id).ToList();
            specifications?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = obj =>
                    {
                        var selectedItem = (obj as PickerSheetListItemModel).Payload as BookingSpecification;
                        if (selectedItem is BookingSpecification)
                        {
                            SelectedSpecification = selectedItem;
                        }
                    }
                });
            });

            // The opening row is found in the filtered list plus one for the "not chosen" row.
            RequestPickerSheet("Vælg specifikation", items.ToArray(), SelectedSpecification != null && SelectedSpecification.Id > 0 ? specifications.IndexOf(SelectedSpecification) + 1 : 0);
        }
        /// <summary>
        /// Row 0 clears only the victim.
        /// </summary>
        public void PickBookingVictim()
        {
            IList<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            items.Add(new PickerSheetListItemModel()
            {
                Title = TXT.Get("not_chosen"),
                ItemSelected = obj => { SelectedVictim = new BookingVictim(); }
            });

            // Victims are offered unfiltered, whatever offence is selected.
            _victims?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = obj =>
                    {
                        var selectedItem = (obj as PickerSheetListItemModel).Payload as BookingVictim;
                        if (selectedItem is BookingVictim)
                        {
                            SelectedVictim = selectedItem;
                        }
                    }
                });
            });

            // The opening row is the victim's index in the full list plus one, or 0 when none is
            // chosen.
            RequestPickerSheet("Vælg hvem forseelsen blev begået mod", items.ToArray(), SelectedVictim != null && SelectedVictim.Id > 0 ? _victims.IndexOf(SelectedVictim) + 1 : 0);
        }
    }
}
