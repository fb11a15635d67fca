/*
 * Contract for any type that exposes a read-only Hash string.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public interface IHash
    {
        string Hash { get; }
    }
}
