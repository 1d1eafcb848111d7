/*
 * Checks how pulling a list widens its date window and when a backward refresh needs follow-up
 * handling.
 */
using System;
using TALTENEX.Fodbold.BLL.ListRefresh;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class ListRefreshStateTests
    {
        [Fact]
        public void Pulling_widens_the_date_window_by_the_set_steps_in_list_order()
        {
            var state = new ListRefreshState(new DateTime(2026, 3, 1), new DateTime(2026, 3, 10));
            var updates = 0;
            state.OnUpdate += (_, _) => updates++;

            // Starting from 1–10 March, Backwards moves the start one month earlier, to 1
            // February. Forward then moves the end two weeks later, to 24 March, and each step
            // raises OnUpdate once.
            state.Backwards();
            Assert.Equal((ListRefreshState.RefreshDirection.Backward, new DateTime(2026, 2, 1)), (state.Direction, state.StartDateTime));
            state.Forward();
            Assert.Equal((ListRefreshState.RefreshDirection.Forward, new DateTime(2026, 3, 24)), (state.Direction, state.EndDateTime));
            Assert.Equal(2, updates);

            state.ListOrder = global::AlreTor.BLL.SortOrder.Descending;
            // With descending order a backward pull widens the end instead, from 24 March to 7
            // April, and the direction reads as Forward.
            state.Backwards();
            Assert.Equal((ListRefreshState.RefreshDirection.Forward, new DateTime(2026, 4, 7)), (state.Direction, state.EndDateTime));
        }

        [Fact]
        public void Backward_refresh_handling_is_pending_only_when_a_filled_list_grew()
        {
            var state = new ListRefreshState(DateTime.Today, DateTime.Today);
            state.Backwards();
            // A list that grew from 10 to 14 items after a backward pull leaves a diff of 4
            // pending. A list that was empty before needs no handling.
            state.InitRefreshHandling(10, 14);
            Assert.True(state.ListLengthBackwardRefreshHandlingPending);
            Assert.Equal(4, state.ListLengthRefreshDiff);

            state.InitRefreshHandling(0, 14);
            Assert.False(state.ListLengthBackwardRefreshHandlingPending);
        }
    }
}
