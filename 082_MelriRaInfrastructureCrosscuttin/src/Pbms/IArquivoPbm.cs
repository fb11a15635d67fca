/*
 * Declares a contract whose implementers expose one read-only Funcao string.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public interface IArquivoPbm
    {
        string Funcao { get; }
    }
}
