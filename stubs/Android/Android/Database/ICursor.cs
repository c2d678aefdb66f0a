// Stands in for android.database.Cursor.
namespace Android.Database
{
    /// <summary>
    /// Declares only four of Cursor's methods.
    /// </summary>
    public interface ICursor
    {
        int GetColumnIndexOrThrow(string columnName);

        bool MoveToFirst();

        string GetString(int columnIndex);

        void Close();
    }
}
