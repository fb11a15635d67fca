/*
 * Contracts for an iFood endpoint string and for a method returning a version string.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.IFood.Interfaces
{
    public interface IIfoodEndpoint
    {
        string Endpoint { get; }
    }

    public interface IIfoodEndpointVersao
    {
        string GetVersao();
    }
}
