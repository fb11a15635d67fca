// Stand-in for FastDBF's DbfHeader (package not served): the header of a dBase table, read from
// its first 32 bytes and the field descriptors that follow, up to the 0x0D terminator.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfHeader
    {
        private readonly List<DbfColumn> _columns = new List<DbfColumn>();

        public long RecordCount { get; private set; }
        public int HeaderLength { get; private set; }
        public int RecordLength { get; private set; }
        public IList<DbfColumn> Columns => _columns;

        internal static DbfHeader Read(BinaryReader reader, Encoding encoding)
        {
            var header = new DbfHeader();
            var fixo = reader.ReadBytes(32);

            header.RecordCount = System.BitConverter.ToUInt32(fixo, 4);
            header.HeaderLength = System.BitConverter.ToUInt16(fixo, 8);
            header.RecordLength = System.BitConverter.ToUInt16(fixo, 10);

            var address = 1;
            while (reader.PeekChar() != 0x0D)
            {
                var descritor = reader.ReadBytes(32);
                var name = encoding.GetString(descritor, 0, 11).TrimEnd('\0', ' ');
                var column = new DbfColumn(name, descritor[16], address);

                header._columns.Add(column);
                address += column.Length;
            }

            return header;
        }
    }
}
