/*
 * Shows one team task as a list tile with an icon, its name and a selection checkbox. For driving
 * tasks it adds a seat-count row and a checkbox for opening car selection. The constructor copies
 * three callbacks and an initial seat count from the configuration. InitTile builds the views and
 * wires taps to those callbacks, and UpdateTile binds a TeamTasksModel. Tapping the seat count
 * opens a numeric prompt. A value entered there is shown, stored in minCarSeats and reported, and
 * a flag keeps UpdateTile from showing the model's count instead while the tile stays bound to the
 * same task.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using static Android.Views.View;


namespace TALTENEX.Fodbold.Droid.AppUI.HO.Tiles
{
	public class HOEditActivityTaskTileView : ListItemTileView
	{
        private SSConstraintLayout taskView;
        private ImageView taskIcon;
        private FDKLabel taskText;
        private Checkbox taskCheckbox;
        private SSConstraintLayout countView;
        private FDKLabel countText;
        private SSConstraintLayout countNumberView;
        private FDKLabel countNumber;
        private SSConstraintLayout carSelectionView;
        private FDKLabel carSelectionText;
        private Checkbox carSelectionCheckbox;

        /// <summary>
        /// The callbacks may be null and are only invoked through ?.
        /// </summary>
        private Action<int, bool> taskCheckboxChanged;
        private Action<string> countValueChanged;
        private int? minCarSeats;
        /// <summary>
        /// Receives only the checked state, with no task id.
        /// </summary>
        private Action<bool> showSelectionCheckboxChanged;

        /// <summary>
        /// The Id of the task bound last; the task checkbox reports it, and UpdateTile compares
        /// against it.
        /// </summary>
        private int itemId;
        private int _carSeats = 0;
        private bool _didSelectedCarSeatAmount = false;

        public HOEditActivityTaskTileView(Context context, HOEditActivityTaskTileConfiguration configuration) : base(context, configuration)
        {
            taskCheckboxChanged = configuration.TaskCheckboxChanged;
            countValueChanged = configuration.CountValueChanged;
            // This value prefills the prompt only until the first UpdateTile replaces it with the
            // model's MinCarSeats.
            minCarSeats = configuration.InitialCountValue;
            showSelectionCheckboxChanged = configuration.ShowCarSelectionCheckboxChanged;

        }

        protected override void InitTile()
        {
            base.InitTile();

            StackView.SetSpacing(10.Px());

            StackView.AddSpacerView(10);

            taskView = new SSConstraintLayout(Context);
            StackView.AddSubview(taskView);
            taskView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));

            taskIcon = new ImageView(Context);
            taskView.AddSubview(taskIcon);

            taskText = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
            taskView.AddSubview(taskText);

            taskCheckbox = new Checkbox(Context, 30.Px(), false);
            taskView.AddSubview(taskCheckbox);
            // The task checkbox reports itemId, so a reused tile reports the task that UpdateTile
            // bound most recently.
            taskCheckbox.Click += (s, e) =>
            {
                taskCheckboxChanged?.Invoke(itemId, taskCheckbox.Checked);
            };

            // The label may grow in height and keeps 15px from the icon and 10px from the
            // checkbox. The 20px icon and the 30px checkbox stay vertically centred on the label.
            ANLayoutConstraints.Activate(new[]
            {
                taskIcon.ConstrainLeft(),
                taskIcon.ConstrainCenterY(taskText),
                taskIcon.ConstrainSize(20.Px()),

                taskText.Constrain(ConstraintAnchor.Left, taskIcon, ConstraintAnchor.Right, 15.Px()),
                taskText.Constrain(ConstraintAnchor.Right, taskCheckbox, ConstraintAnchor.Left, 10.Px()),
                taskText.ConstrainTop(),
                taskText.ConstrainHeightGreaterThanOrEqualTo(30.Px()),

                taskCheckbox.ConstrainRight(),
                taskCheckbox.ConstrainCenterY(taskText),
                taskCheckbox.ConstrainSize(30.Px())
            });

            countView = new SSConstraintLayout(Context);
            StackView.AddSubview(countView);
            countView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));

            countText = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
            countText.Text = "Antal pladser";
            countView.AddViewWithId(countText);

            countNumberView = new SSConstraintLayout(Context);
            countNumberView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 5.Px());
            // The prompt is prefilled with the current minCarSeats, shown as 0 when that is null,
            // and accepts numeric input.
            countNumberView.Click += (s, e) =>
            {
                DialogUtils.ShowPrompt(Context, 2131558707, 2131362273, "Kørsel", "Angiv antal pladser", minCarSeats.GetValueOrDefault().ToString(), TXT.Ok, TXT.Cancel, false, (alert, input) =>
                {
                    // Empty input keeps the old number on screen and leaves minCarSeats and the
                    // callback untouched.
                    if (string.IsNullOrEmpty(input))
                    {
                        countNumber.Text = minCarSeats.GetValueOrDefault().ToString();
                        return;
                    }
                    else
                    {
                        countNumber.Text = input;
                        // Once set, this flag stops UpdateTile from writing the model's count over
                        // what the user typed. Binding the tile to a different task resets it.
                        _didSelectedCarSeatAmount = true;
                    }

                    // Assigned only for non-empty input, so the next prompt opens with this value.
                    minCarSeats = input.ToInt();
                    // The callback receives the raw text, not the parsed number.
                    countValueChanged?.Invoke(input);

                }, null, Android.Text.InputTypes.ClassNumber);
            };
            countView.AddViewWithId(countNumberView);

            // The prompt handler reads countNumber only when it runs, which is after InitTile has
            // assigned it here.
            countNumber = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size);
            countNumber.Gravity = GravityFlags.Center;
            countNumberView.AddViewWithId(countNumber);

            // The label has a fixed 30px height. The 30px count box sits at the right, centred
            // vertically in the row, and the number fills the box so its centred gravity places
            // the text in the middle.
            ANLayoutConstraints.Activate(new[]
            {
                countText.ConstrainLeft(),
                countText.Constrain(ConstraintAnchor.Right, countNumberView, ConstraintAnchor.Left, 10.Px()),
                countText.ConstrainTop(),
                countText.ConstrainHeight(30.Px()),

                countNumberView.ConstrainRight(),
                countNumberView.ConstrainCenterY(countView),
                countNumberView.ConstrainSize(30.Px()),

                countNumber.ConstrainFilled()
            });

            carSelectionView = new SSConstraintLayout(Context);
            StackView.AddSubview(carSelectionView);
            carSelectionView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));

            carSelectionText = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
            carSelectionText.Text = "Åben for pladsfordeling";
            carSelectionView.AddSubview(carSelectionText);

            carSelectionCheckbox = new Checkbox(Context, 30.Px(), false);
            carSelectionView.AddSubview(carSelectionCheckbox);
            carSelectionCheckbox.Click += (s, e) =>
            {
                // The checkbox's Checked value at click time is passed to the callback.
                showSelectionCheckboxChanged?.Invoke(carSelectionCheckbox.Checked);
            };

            ANLayoutConstraints.Activate(new[]
            {
                carSelectionText.ConstrainLeft(),
                carSelectionText.Constrain(ConstraintAnchor.Right, carSelectionCheckbox, ConstraintAnchor.Left, 10.Px()),
                carSelectionText.ConstrainTop(),
                carSelectionText.ConstrainHeightGreaterThanOrEqualTo(30.Px()),

                carSelectionCheckbox.ConstrainRight(),
                carSelectionCheckbox.ConstrainCenterY(carSelectionText),
                carSelectionCheckbox.ConstrainSize(30.Px())
            });



            StackView.AddSpacerView(10);
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // Data that is not a TeamTasksModel leaves the tile as it was.
            if (data is TeamTasksModel teamTask)
            {
                // For example, if the user typed 3 on task 5 and task 5 is bound again, 3 stays on
                // screen. Binding task 7 clears the flag and shows task 7's count.
                if (itemId != teamTask.Id)
                    _didSelectedCarSeatAmount = false;
                itemId = teamTask.Id;
                // This is overwritten even when the flag is set. After rebinding the same task,
                // the next prompt therefore opens with the model's count while the label still
                // shows the typed one.
                minCarSeats = teamTask.MinCarSeats;

                taskIcon.SetImage(teamTask.ImagePath.ToUri());
                taskText.Text = teamTask.Name;

                // Only a value of true checks the box.
                taskCheckbox.Checked = teamTask.IsSelected == true;

                // VisibleOrGone hides the row entirely for non-driving tasks, so it takes no space
                // in the stack.
                countView.VisibleOrGone(teamTask.IsDrivingTask);

                if (_didSelectedCarSeatAmount == false)
                {
                    // A null MinCarSeats shows as 0.
                    countNumber.Text = minCarSeats.GetValueOrDefault().ToString();
                }

                carSelectionView.VisibleOrGone(teamTask.IsDrivingTask);
                carSelectionCheckbox.Checked = teamTask.OpenForCarSelection;
            }
        }
       
    }
}
