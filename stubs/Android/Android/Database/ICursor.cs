// Plain Android stand-in (stubs/): rows answered by a content provider.
namespace Android.Database
{
    public partial interface ICursor : Java.IO.ICloseable
    {
        int Count { get; }

        int GetColumnIndex(string columnName);

        bool MoveToFirst();

        bool MoveToNext();

        string GetString(int columnIndex);
    }
}
