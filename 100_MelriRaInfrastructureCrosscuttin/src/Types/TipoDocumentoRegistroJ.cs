/*
 * Lists J record document kinds, numbered from 1 so that 0 matches no member. Each has a readable
 * Descricao label instead of a short code.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum TipoDocumentoRegistroJ
    {
        [Descricao("Nota manual")]
        NotaManual = 1,
        [Descricao("Nota fiscal eletrônica")]
        NotaFiscalEletronica = 2,
        [Descricao("Nota fiscal de consumidor eletrônica")]
        NotaFiscalConsumidorEletronica = 3
    }
}
