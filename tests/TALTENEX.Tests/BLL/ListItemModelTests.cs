/*
 * Checks how list rows get their positions: the running Index and the per-section IndexPath set by
 * AlignIndexes, and the last-in-section flag that Wrap sets when it splits a flat list by a
 * property.
 */
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class ListItemModelTests
    {
        [Fact]
        public void Sectioned_rows_count_on_across_sections_while_the_row_restarts_per_section()
        {
            var list = new List<List<ListItemModel>>
            {
                new() { new ListItemModel(), new ListItemModel() },
                new(),
                new() { new ListItemModel() },
            };

            // The sections hold 2, 0 and 1 items. The lone item in the third gets Index 2 and
            // section 2, because the empty section still takes a number.
            ListItemModel.AlignIndexes(list);

            var last = list[2][0];
            Assert.Equal(2, last.Index);
            Assert.Equal((0, 2), (last.IndexPath.Row, last.IndexPath.Section));
            Assert.Equal((1, 0), (list[0][1].IndexPath.Row, list[0][1].IndexPath.Section));
        }

        [Fact]
        public void A_flat_list_wrapped_by_title_flags_the_last_row_of_each_section()
        {
            var rows = new List<System.Tuple<string>> { new("A"), new("A"), new("B"), new("B") };

            // Rows are grouped by Item1 into A and B, and only the second row of each pair ends
            // its section.
            var sections = rows.Wrap<System.Tuple<string>, string>("Item1", TALTENEX.Fodbold.BLL.TileIdentifier.ListItem);

            Assert.Equal(new[] { false, true, false, true }, sections.SelectMany(x => x).Select(x => x.Section.IsLastItem));
        }
    }
}
