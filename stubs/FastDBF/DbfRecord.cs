// Stand-in for FastDBF's DbfRecord (package not served): one record of a dBase table, its fields
// read as the text they are stored as.
using System;
using System.Linq;
using System.Text;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfRecord
    {
        private readonly DbfHeader _header;
        private byte[] _data;
        private Encoding _encoding = Encoding.ASCII;

        public DbfRecord(DbfHeader header)
        {
            _header = header;
            _data = new byte[header.RecordLength];
        }

        public int ColumnCount => _header.Columns.Count;

        public DbfColumn Column(int index) => _header.Columns[index];

        /// <summary>
        /// The field of that name, whatever its case.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var column = _header.Columns.FirstOrDefault(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                    throw new ArgumentException($"Column {columnName} not found.", nameof(columnName));

                return _encoding.GetString(_data, column.DataAddress, column.Length);
            }
        }

        internal void Load(byte[] data, Encoding encoding)
        {
            _data = data;
            _encoding = encoding;
        }
    }
}
