/*
 * Checks three pieces of UI state. The first is a multiple-selection sheet that toggles items in
 * and out. The second is a chip cloud whose selection leaves out views that cannot be toggled. The
 * third is the app focus manager, which only treats a reactivation as a return to the app when the
 * gap is longer than the static ActivitySwitchTime.
 */
using System;
using AlreTor.BLL.Application;
using AlreTor.BLL.CurrentPlatform.Chip;
using AlreTor.BLL.Sheets;
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class SheetChipAndFocusTests
    {
        [Fact]
        public void A_pick_in_a_multiple_selection_sheet_toggles_the_item_in_and_out_of_the_selection()
        {
            var a = new PickerSheetListItemModel { Title = "A" };
            var b = new PickerSheetListItemModel { Title = "B", ShowSelected = true };
            // Item b starts out selected, both in the broker's list and through its ShowSelected
            // flag.
            var broker = new SheetBroker { AllowsMultipleSelection = true, SelectedItems = new[] { b } };

            // Picking a, which is not selected yet, adds it to the selection.
            broker.UpdateSelection(a);
            // Picking b again removes it and clears its ShowSelected flag, so only a is left.
            broker.UpdateSelection(b);

            Assert.Equal(new[] { a }, broker.SelectedItems);
            Assert.False(b.ShowSelected);
        }

        [Fact]
        public void The_cloud_selection_holds_the_selected_tags_and_never_a_tag_that_is_not_toggleable()
        {
            var cloud = new SSChipCloud(Android.App.Application.Context);
            var first = new TagModel("First", true, 1);
            var fixedTag = new TagModel("Fixed", true, 2);

            var firstView = cloud.AddItem(cloud.Context, first, null);
            var fixedView = cloud.AddItem(cloud.Context, fixedTag, null);
            // Toggleable is turned off before Selected is set, so the selection that follows is
            // expected to be left out of SelectedChips.
            fixedView.Toggleable = false;
            firstView.Selected = true;
            fixedView.Selected = true;

            Assert.Equal("First", firstView.Text);
            // Only the first tag is expected, even though both views were marked selected.
            Assert.Equal(new SSChip[] { first }, cloud.SelectedChips);
        }

        [Fact]
        public void Going_from_screen_to_screen_is_no_return_to_the_app_a_later_resume_is()
        {
            var focus = new AppFocusManager();
            var returns = 0;
            // Deactivate followed at once by Activate falls inside the switch window, so the
            // callback does not run.
            focus.Activate(() => returns++);
            focus.Deactivate();
            focus.Activate(() => returns++);
            Assert.Equal(0, returns);

            // ActivitySwitchTime is static and shared with other tests, so it is saved here and
            // restored in the finally block even if the steps fail.
            var switchTime = AppFocusManager.ActivitySwitchTime;
            // With a zero switch time, any gap counts as leaving the app, so the next Activate
            // runs its callback once.
            AppFocusManager.ActivitySwitchTime = TimeSpan.Zero;
            try
            {
                focus.Deactivate();
                focus.Activate(() => returns++);
            }
            finally
            {
                AppFocusManager.ActivitySwitchTime = switchTime;
            }
            Assert.Equal(1, returns);
            Assert.True(focus.IsAppInForeground);
        }
    }
}
