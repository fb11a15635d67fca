namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// An XML file of the program, named by Arquivo, that objects are saved to and read from.
    /// </summary>
    public interface IXmlFile
    {
        string Arquivo { get; }

        T Read<T>() where T : class;

        void Save<T>(T objeto);

        void Delete();
    }
}
