// Stands in for android.database.MatrixCursor: a cursor over rows held in memory.
using System.Collections.Generic;

namespace Android.Database
{
    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columnNames;
        private readonly List<object[]> _rows = new List<object[]>();
        private int _position = -1;

        public MatrixCursor(string[] columnNames)
        {
            _columnNames = columnNames;
        }

        public int Count => _rows.Count;

        public void AddRow(object[] columnValues) => _rows.Add(columnValues);

        public int GetColumnIndexOrThrow(string columnName)
        {
            var index = System.Array.IndexOf(_columnNames, columnName);
            return index >= 0 ? index : throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
        }

        public bool MoveToFirst()
        {
            _position = 0;
            return _rows.Count > 0;
        }

        public string GetString(int columnIndex)
        {
            if (_position < 0 || _position >= _rows.Count)
            {
                // Android throws CursorIndexOutOfBoundsException, a subclass of this, with the
                // same message.
                throw new Java.Lang.IndexOutOfBoundsException("Index " + _position + " requested, with a size of " + _rows.Count);
            }

            return _rows[_position][columnIndex]?.ToString();
        }

        public void Close()
        {
        }
    }
}
