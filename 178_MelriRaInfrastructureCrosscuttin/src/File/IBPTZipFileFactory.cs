/*
 * Gives callers of the factory interface a new IBPTZipFile on each call.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class IBPTZipFileFactory : IIBPTFileFactory
    {
        public IIBPTFile Create()
        {
            return new IBPTZipFile();
        }
    }
}
