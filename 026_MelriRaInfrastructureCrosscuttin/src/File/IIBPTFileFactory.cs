/*
 * Creates IIBPTFile instances; IBPTFileFactory.Create forwards to whichever factory SetCurrent
 * registered.
 */
namespace MelriRa.Infrastructure.Crosscutting.File
{
    public interface IIBPTFileFactory
    {
        IIBPTFile Create();
    }
}
