/*
 * Contract exposing a single read-only string, Codigo, as its only member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface ICor
    {
        string Codigo { get; }
    }
}
