/*
 * Checks two collection and bundle helpers. The first is moving an item inside a Java-backed list,
 * in both directions and with an index out of range. The second is storing an object in an Android
 * bundle as JSON and reading it back.
 */
using Android.OS;
using Android.Runtime;
using AlreTor.BLL.CurrentPlatform;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class CollectionAndBundleTests
    {
        [Fact]
        public void Moving_a_list_item_lands_it_at_the_destination_either_way_and_a_bad_index_gives_null()
        {
            var list = new JavaList<string>(new[] { "a", "b", "c", "d" });

            // Moving index 3 to index 1 pushes b and c one place right, so a,b,c,d becomes
            // a,d,b,c.
            list.MoveItem(3, 1);
            Assert.Equal(new[] { "a", "d", "b", "c" }, list);

            // Moving forward from 0 to 2 pulls d and b one place left, and a lands at index 2.
            list.MoveItem(0, 2);
            Assert.Equal(new[] { "d", "b", "a", "c" }, list);

            // Index 9 is past the end of four items, so the move is expected to return null.
            Assert.Null(list.MoveItem(9, 0));
        }

        public class Card
        {
            public string Name { get; set; }
            public int Number { get; set; }
        }

        [Fact]
        public void An_object_put_into_a_bundle_as_json_comes_back_and_a_missing_key_gives_the_default()
        {
            var bundle = new Bundle();

            Assert.True(bundle.PutJson<Card>("card", new Card { Name = "Spiller", Number = 7 }));
            var card = bundle.GetObjectFromJson<Card>("card");

            Assert.Equal(("Spiller", 7), (card.Name, card.Number));
            // A key that was never put gives the default for a reference type, which is null.
            Assert.Null(bundle.GetObjectFromJson<Card>("other"));
        }
    }
}
