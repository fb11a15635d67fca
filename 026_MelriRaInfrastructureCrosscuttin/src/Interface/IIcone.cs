/*
 * Contract for an icon that exposes its content as a string in Data.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IIcone
    {
        string Data { get; }
    }
}
