/*
 * Declares document model item 36, "Nota Fiscal de Energia Elétrica Eletrônica", with code "66"
 * passed to the base and no extra marker interface.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    // Item 36 - Nota Fiscal de Energia Elétrica Eletrônica
    public class NotaFiscalEnergiaEletricaEletronica : ModeloDocumentoFiscal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalEnergiaEletricaEletronica() : base(36, "Nota Fiscal de Energia Elétrica Eletrônica", "66")
        {
        }
    }
}
