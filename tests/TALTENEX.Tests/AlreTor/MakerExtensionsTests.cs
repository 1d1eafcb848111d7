/*
 * Checks helper extensions and small services by example: JSON copying, property copying between
 * request and member models, Danish currency text, queue-style list picking, first-sentence
 * cutting, grouping notification settings into rows and sections, and the failure events of the
 * two downloaders. The downloader tests run asynchronously and block on a TaskCompletionSource for
 * up to ten seconds. A missing event therefore shows up as a failed wait, not a hang.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Xunit;

namespace TALTENEX.Tests.AlreTor
{
    public class MakerExtensionsTests
    {
        [Fact]
        public void Json_round_trip_gives_a_new_object_and_a_null_object_throws()
        {
            // The empty array only names the target type. FromJson returns a new array and leaves
            // this one empty, and serializing a null reference must throw ArgumentNullException.
            int[] typeOnly = new int[0];
            int[] back = typeOnly.FromJson(new[] { 3, 5 }.ToJson());

            Assert.Equal(new[] { 3, 5 }, back);
            Assert.Empty(typeOnly);
            Assert.Throws<ArgumentNullException>(() => ((int[])null).ToJson());
        }

        [Fact]
        public void Member_request_copies_onto_the_new_member_by_name_where_the_types_agree()
        {
            var request = new NewMemberRequestModel { FirstName = "Anna", CountryId = 45, BirthDate = new DateTime(2010, 1, 2) };
            // The member's BirthDate is an int, unlike the request's DateTime, so the copy must
            // skip it and keep 7. FirstName and CountryId have the same types on both sides and
            // carry over.
            var member = new KONewMemberModel { BirthDate = 7 };

            request.CopyPropertiesTo(member);

            Assert.Equal("Anna", member.FirstName);
            Assert.Equal(45, member.CountryId);
            Assert.Equal(7, member.BirthDate);
        }

        [Fact]
        public void Danish_amounts_group_with_dots_and_show_ore_only_when_there_are_any()
        {
            // Danish format groups thousands with dots and uses a comma before the øre. A whole
            // amount drops the øre unless true forces two decimals.
            Assert.Equal("1.234,50 kr.", 1234.5m.ToDanishCurrency());
            Assert.Equal("150 kr.", 150m.ToDanishCurrency());
            Assert.Equal("150,00 kr.", 150m.ToDanishCurrency(true));
        }

        [Fact]
        public void PickFirst_takes_the_queued_pages_in_turn()
        {
            var pages = new List<string> { "first", "second" };

            // PickFirst returns the head and removes it from the list, so a second call would give
            // "second".
            Assert.Equal("first", pages.PickFirst());
            Assert.Equal(new[] { "second" }, pages);
        }

        [Fact]
        public void A_text_without_a_period_is_its_own_first_sentence()
        {
            Assert.Equal("Kampen er aflyst", "Kampen er aflyst".FirstSentense());
        }

        [Fact]
        public void Grouped_items_get_their_row_in_the_group_and_the_group_as_section()
        {
            var settings = new List<NotificationSetting>
            {
                new NotificationSetting { CategoryName = "Beskeder" },
                new NotificationSetting { CategoryName = "Beskeder" },
                new NotificationSetting { CategoryName = "Mig" },
            };

            // GroupBy groups by the named property and numbers each item in place. The second
            // "Beskeder" is row 1 of section 0 and "Mig" is row 0 of section 1, so IndexPath takes
            // the row first.
            global::AlreTor.BLL.DAL.Remote.Service.DTO.BaseGroupableDTO.GroupBy(settings, "CategoryName");

            Assert.Equal(new global::AlreTor.BLL.DataSet.IndexPath(1, 0), settings[1].IndexPath);
            Assert.Equal(new global::AlreTor.BLL.DataSet.IndexPath(0, 1), settings[2].IndexPath);
        }

        [Fact]
        public void Each_groups_last_item_is_marked_last_the_final_groups_too()
        {
            var settings = new List<NotificationSetting> { new() { CategoryName = "Beskeder" }, new() { CategoryName = "Mig" } };

            global::AlreTor.BLL.DAL.Remote.Service.DTO.BaseGroupableDTO.GroupBy(settings, "CategoryName");

            // With one item per group, each item is the last of its group, and that includes the
            // final group.
            Assert.True(settings[0].IsLastInGroup && settings[1].IsLastInGroup);
        }

        [Fact]
        public void A_download_that_fails_for_good_raises_OnFailed()
        {
            var failed = new System.Threading.Tasks.TaskCompletionSource<bool>();
            // Port 1 on the loopback address is expected to refuse the connection. TrySetResult
            // keeps a repeated OnFailed from throwing.
            var downloader = new global::AlreTor.BLL.Net.DataDownloader("http://127.0.0.1:1/pin_red.png");
            downloader.OnFailed += (sender, e) => failed.TrySetResult(true);

            downloader.Start();

            Assert.True(failed.Task.Wait(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void A_downloaded_file_that_cannot_be_saved_raises_OnFailed()
        {
            using var server = new ServiceProxyTests.TestServer();
            // A fresh key per run gives a LocalPath that no earlier run has left behind.
            var key = "LocationPinImage_" + Guid.NewGuid().ToString("N");
            var downloader = new global::AlreTor.BLL.Net.FileDownloader(server.Url + "/pin_red.png", key);
            // A directory occupying the file's own path makes the save fail after the download.
            System.IO.Directory.CreateDirectory(downloader.LocalPath);
            var done = new System.Threading.Tasks.TaskCompletionSource<bool>();
            var failed = false;
            downloader.OnFailed += (sender, e) => failed = true;
            // OnFinished is awaited even when the save fails. The asserts then expect Failed set
            // and Finished cleared.
            downloader.OnFinished += (sender, e) => done.TrySetResult(true);
            try
            {
                downloader.Start();

                Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(failed && downloader.Failed && !downloader.Finished);
            }
            finally
            {
                // Removing the directory in finally keeps the path free even when an assertion
                // fails.
                System.IO.Directory.Delete(downloader.LocalPath);
            }
        }
    }
}
