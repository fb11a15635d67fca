/*
 * Numbers document kinds from 1, so the default value 0 matches no member.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum TipoDeDocumento
    {
        CupomFiscalOuNotaFiscalConsumidorEletronica = 1,
        ComprovanteNaoFiscal = 2,
        NotaFiscal = 3
    }
}
