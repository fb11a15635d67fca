/*
 * Contract for an API object that supplies its endpoint as a string.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoCloud.Interfaces
{
    public interface IObjeto
    {
        string Endpoint { get; }
    }
}
