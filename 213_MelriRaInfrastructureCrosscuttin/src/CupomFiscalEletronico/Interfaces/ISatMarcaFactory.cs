/*
 * Builds an ISat for a given activation code string.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatMarcaFactory
    {
        ISat CriarSat(string codigoAtivacao);
    }
}
