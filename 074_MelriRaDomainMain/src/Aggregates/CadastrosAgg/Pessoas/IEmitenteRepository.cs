/*
 * Exposes the issuing Pessoa and its long reference as read-only properties.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public interface IEmitenteRepository
    {
        Pessoa Emitente { get; }
        long EmitenteReferencia { get; }
    }
}
