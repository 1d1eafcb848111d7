/*
 * Saves and reads back two local SQLite entities. InitDB creates both tables in the shared test
 * database and waits on DidInitialize. Each test then clears its own table so earlier runs cannot
 * change the results.
 */
using AlreTor.LocalDB.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    [Collection("LocalDB")]
    public class LocalStoreEntityTests
    {
        static async Task InitDB()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents"));
            var initialized = new TaskCompletionSource();
            DB.DidInitialize = () => initialized.TrySetResult();
            DB.SetDbFileName("alretor-tests.sqlite");
            DB.Init(typeof(Tutorial), typeof(SeenPoolInfo));
            await initialized.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }

        [Fact]
        public async Task A_shown_tutorial_is_saved_and_found_by_its_id()
        {
            await InitDB();
            new Tutorial().ClearTable();

            await new Tutorial { TutorialId = 7 }.Save();

            // Only the saved id 7 is found, and an id never saved gives an empty list.
            Assert.Single(Tutorial.SelectByTutorialId(7));
            Assert.Empty(Tutorial.SelectByTutorialId(8));
        }

        [Fact]
        public async Task An_unseen_pool_notice_gives_an_empty_record_not_null()
        {
            await InitDB();
            new SeenPoolInfo().ClearTable();

            await new SeenPoolInfo { poolInfoId = 42, comment = "seen" }.Save();

            // For a stored id the saved record comes back. For an unknown id the result is a new
            // empty record with poolInfoId 0 rather than null.
            Assert.Equal("seen", SeenPoolInfo.CheckIfStored(42, null).comment);
            var unseen = SeenPoolInfo.CheckIfStored(43, null);
            Assert.NotNull(unseen);
            Assert.Equal(0, unseen.poolInfoId);
        }
    }
}
