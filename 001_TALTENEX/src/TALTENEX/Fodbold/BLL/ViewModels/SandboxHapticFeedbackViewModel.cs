/*
 * Lists a fixed set of haptic feedback types as tappable rows and keeps only the rows whose
 * platform version check passes. On the first resume the slim header is built, and building the
 * header also builds the menu, so the list is created once. Each row's payload is either a
 * HapticFeedbackTypes value or the type's name as a string. When no row remains, a no-data message
 * is shown instead.
 */
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.Model;
using System.Reactive.Subjects;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SandboxHapticFeedbackViewModel : ViewModelBase
    {
        List<ListItemModel> items;
        public List<ListItemModel> Items
        {
            get => items;
            set => this.RaiseAndSetIfChanged(ref items, value);
        }

        public SandboxHapticFeedbackViewModel()
            : base()
        {
            ViewTitle = "Haptic feedback test";
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // The header and the menu are built on the first resume only, before the base resume
            // handling runs.
            if (firstResume)
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            PageHeaderItems = new List<TileModel>()
            {
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                    Extras = new SlimPageHeaderConfiguration
                    {
                        Title = this.ViewTitle
                    }
                }
            };

            // Building the menu here ties creation of the list to creation of the header.
            this.BuildMenu();
        }

        void BuildMenu()
        {
            // Returns null when the Android SDK check for requiredSdk fails, so that entry is
            // removed by the null filter below.
            ListItemModel GetItem(string title, object itemPayload, int requiredSdk)
            {
                if (!AlreTor.BLL.CurrentPlatform.Utilities.VersionUtils.AndroidSdk.Check(requiredSdk))
                {
                    return null;
                }

                return new ListItemModel()
                {
                    Title = title,
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    ShowChevron = false,
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = true
                    },
                    Payload = itemPayload
                };
            }

            // Example: if the check fails for 30 and passes for every lower value, Success, Error,
            // GESTURE_START, GESTURE_END, REJECT and CONFIRM are dropped, while Warning, the
            // keyboard entries, LONG_PRESS, CONTEXT_CLICK and the virtual key entries stay.
            var list = new List<ListItemModel>()
            {

                GetItem("Success", AlreTor.BLL.HapticFeedbackTypes.Success, 30),
                GetItem("Warning", AlreTor.BLL.HapticFeedbackTypes.Warning, 3),
                GetItem("Error", AlreTor.BLL.HapticFeedbackTypes.Error, 30),
                GetItem("GESTURE_START", "GESTURE_START", 30),
                GetItem("GESTURE_END","GESTURE_END", 30),
                GetItem("KEYBOARD_PRESS","KEYBOARD_PRESS", 27),
                GetItem("KEYBOARD_RELEASE", "KEYBOARD_RELEASE",  27),
                GetItem("KEYBOARD_TAP", "KEYBOARD_TAP", 8),
                GetItem("LONG_PRESS", "LONG_PRESS", 3),
                GetItem("REJECT", "REJECT",  30),
                GetItem("CONFIRM", "CONFIRM", 30),
                GetItem("CONTEXT_CLICK", "CONTEXT_CLICK",  23),
                GetItem("VIRTUAL_KEY_PRESS", "VIRTUAL_KEY_PRESS",  5),
                GetItem("VIRTUAL_KEY_RELEASE", "VIRTUAL_KEY_RELEASE",  27)
            }.Where(x => x != null).ToList();


            // If no entry is left, a no-data message takes the place of the list.
            if (list.NotNullAndAny())
            {
                FlatListItems = list;
            }
            else
            {
                FlatListItems = TALTENEX.Fodbold.BLL.Model.ListItemModelFactory.NoDataDescription.List("Enheden understøtter ingen af de definerede feedback typer");
            }
        }

    }
}
