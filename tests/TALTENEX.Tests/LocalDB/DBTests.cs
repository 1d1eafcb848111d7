/*
 * Runs the SQLite entity layer end to end. It initialises the database with a test entity type,
 * waits for the DidInitialize callback, and then saves, reads, updates and deletes one entity.
 */
using AlreTor.LocalDB.SQLite;
using Xunit;

namespace TALTENEX.Tests.LocalDB
{
    /// <summary>
    /// Tests in the LocalDB collection share the static DB state, so they do not run in parallel.
    /// </summary>
    [Collection("LocalDB")]
    public class DBTests
    {
        public class TestNote : Entity
        {
            public string Text { get; set; }
        }

        [Fact]
        public async Task A_saved_entity_is_read_back_updated_and_deleted()
        {
            // On a device the app's documents folder always exists; here it is made as the device would.
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents"));
            var initialized = new TaskCompletionSource();
            // Init finishes asynchronously and signals through DidInitialize, so the test waits on
            // this completion source before touching the database.
            DB.DidInitialize = () => initialized.TrySetResult();
            DB.SetDbFileName("alretor-tests.sqlite");
            // The entity types to create tables for are passed to Init.
            DB.Init(typeof(TestNote));
            await initialized.Task.WaitAsync(TimeSpan.FromSeconds(20));

            var note = new TestNote { Text = "first" };
            // Saving a new entity assigns it an Id greater than 0.
            await note.Save();
            Assert.True(note.Id > 0);
            Assert.Equal("first", Entity.SelectById<TestNote>(note.Id).Text);

            note.Text = "second";
            // Saving again updates the same row, and SelectLatest returns the new text.
            await note.Save();
            Assert.Equal("second", Entity.SelectLatest<TestNote>().Text);

            note.Delete();
            // After Delete, selecting by the same Id gives null.
            Assert.Null(Entity.SelectById<TestNote>(note.Id));
        }
    }
}
