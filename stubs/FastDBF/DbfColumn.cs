// Stand-in for FastDBF's DbfColumn (package not served): one field of a dBase table.
namespace SocialExplorer.IO.FastDBF
{
    public class DbfColumn
    {
        public DbfColumn(string name, int length, int dataAddress)
        {
            Name = name;
            Length = length;
            DataAddress = dataAddress;
        }

        public string Name { get; }
        public int Length { get; }

        /// <summary>
        /// Where the field starts in a record, the deletion flag being byte 0.
        /// </summary>
        public int DataAddress { get; }
    }
}
