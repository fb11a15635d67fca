// Stand-in for FastDBF's DbfFile (package not served): opens a dBase table and reads its records.
using System.IO;
using System.Text;

namespace SocialExplorer.IO.FastDBF
{
    public class DbfFile
    {
        private readonly Encoding _encoding;
        private FileStream _stream;

        public DbfFile(Encoding encoding)
        {
            _encoding = encoding;
        }

        public DbfHeader Header { get; private set; }

        public void Open(string path, FileMode mode)
        {
            _stream = new FileStream(path, mode, FileAccess.Read);
            using (var reader = new BinaryReader(_stream, Encoding.ASCII, true))
                Header = DbfHeader.Read(reader, _encoding);
        }

        /// <summary>
        /// Reads record number index (from 0) into record; false when there is no such record.
        /// </summary>
        public bool Read(long index, DbfRecord record)
        {
            if (index < 0 || index >= Header.RecordCount)
                return false;

            _stream.Seek(Header.HeaderLength + index * Header.RecordLength, SeekOrigin.Begin);

            var data = new byte[Header.RecordLength];
            if (_stream.Read(data, 0, data.Length) < data.Length)
                return false;

            record.Load(data, _encoding);
            return true;
        }

        public void Close()
        {
            _stream?.Dispose();
            _stream = null;
        }
    }
}
