/*
 * Declares document model item 38, "Nota Fiscal Fatura de Serviços de Comunicação Eletrônica",
 * with code "62" passed to the base and no marker interface.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    // Item 38 - Nota Fiscal Fatura de Serviços de Comunicação Eletrônica
    public class NotaFiscalFaturaServicosComunicacaoEletronica : ModeloDocumentoFiscal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalFaturaServicosComunicacaoEletronica() : base(38, "Nota Fiscal Fatura de Serviços de Comunicação Eletrônica", "62")
        {
        }
    }
}
