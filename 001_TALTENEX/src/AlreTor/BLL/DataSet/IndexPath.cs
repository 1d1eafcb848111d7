namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// The place of an item in a sectioned list: its row inside its section. Two index paths are
    /// equal when row and section are.
    /// </summary>
    public class IndexPath
    {
        public IndexPath(int row, int section)
        {
            Row = row;
            Section = section;
        }

        public int Row { get; }

        public int Section { get; }

        /// <summary>Row 0 of section 0.</summary>
        public static IndexPath Zero => new IndexPath(0, 0);

        /// <summary>A row of the first section.</summary>
        public static IndexPath FromRow(int row) => new IndexPath(row, 0);

        public static IndexPath FromRowSection(int row, int section) => new IndexPath(row, section);

        public override bool Equals(object obj) => obj is IndexPath other && other.Row == Row && other.Section == Section;

        public override int GetHashCode() => (Section * 397) ^ Row;

        public override string ToString() => $"{Section}:{Row}";
    }
}
