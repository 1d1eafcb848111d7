/*
 * Checks data-layer rules. Live score events stay in the local SQLite database until marked
 * synced, buttons are ordered by role and orientation, and a notification setting type counts as
 * on under set conditions. The database test is in the LocalDB collection, so it never runs in
 * parallel with the other tests that open the same file.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.LocalDB.SQLite;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Xunit;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Tests.BLL
{
    [Collection("LocalDB")]
    public class DataLayerRulesTests
    {
        [Fact]
        public async Task Live_score_events_stay_queued_until_marked_synced()
        {
            // The Documents folder under HOME is created before the database is opened.
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents"));
            var initialized = new TaskCompletionSource();
            // Init finishes in the background and signals through DidInitialize. The hook is set
            // before Init, so the signal cannot be missed.
            DB.DidInitialize = () => initialized.TrySetResult();
            DB.SetDbFileName("alretor-tests.sqlite");
            DB.Init(typeof(LiveScoreLocalStore));
            await initialized.Task.WaitAsync(TimeSpan.FromSeconds(20));
            // Clearing the table keeps rows from earlier runs against the same file out of the
            // counts below.
            new LiveScoreLocalStore().ClearTable();

            Assert.True(LiveScoreLocalStore.Insert(MatchEventType.LiveScore_Goal, "Mål", 12, 0, DateTime.Now, 900, 5, out var goal));
            Assert.True(LiveScoreLocalStore.Insert(MatchEventType.LiveScore_Penalty, "Straffe", 30, 0, DateTime.Now, 900, 5, out _));
            // Insert starts the save without waiting for it, as the live report does.
            await Until(() => LiveScoreLocalStore.GetNotSynced(900, false).Count == 2);

            // Marking only the goal's GUID as synced leaves the penalty as the one unsynced event.
            Assert.True(LiveScoreLocalStore.UpdateSynced(new List<string> { goal.GUID }));
            var left = LiveScoreLocalStore.GetNotSynced(900, false);
            Assert.Single(left);
            Assert.Equal("Straffe", left[0].EventName);
        }

        /// <summary>
        /// Polls every 20 ms for up to ten seconds. The final assert makes a timeout fail the test
        /// rather than pass silently.
        /// </summary>
        static async Task Until(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < deadline)
                await Task.Delay(20);
            Assert.True(condition());
        }

        [Fact]
        public void Cancel_goes_last_only_in_a_horizontal_button_row()
        {
            var cancel = new ButtonConfiguration().SetButtonRole(ButtonConfiguration.ButtonRole.Cancel);
            var ok = new ButtonConfiguration().SetButtonRole(ButtonConfiguration.ButtonRole.Submit);

            // In a horizontal row Cancel moves after Submit, while vertical keeps the given order.
            Assert.Equal(new[] { ok, cancel }, new[] { cancel, ok }.OrderedByButtonRole(Orientation.Horizontal));
            Assert.Equal(new[] { cancel, ok }, new[] { cancel, ok }.OrderedByButtonRole(Orientation.Vertical));
        }

        [Fact]
        public void A_sign_off_notification_setting_is_on_when_it_has_no_user_setting()
        {
            // A normal type is on when it has a user setting, and a sign-off type is on only while
            // it has none.
            Assert.True(new NotificationSettingTypeDTO { UserSettingId = 3 }.IsOn());
            Assert.True(new NotificationSettingTypeDTO { UserSettingId = 0, SignOff = true }.IsOn());
            Assert.False(new NotificationSettingTypeDTO { UserSettingId = 3, SignOff = true }.IsOn());
        }
    }
}
