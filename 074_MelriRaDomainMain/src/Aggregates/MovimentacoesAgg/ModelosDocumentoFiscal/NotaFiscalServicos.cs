/*
 * Declares document model item 35, "Nota Fiscal de Serviços", with code "03" passed to the base,
 * and implements IModeloNfse.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    // Item 35 - Nota Fiscal de Serviços
    public class NotaFiscalServicos : ModeloDocumentoFiscal, IModeloNfse
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscalServicos() : base(35, "Nota Fiscal de Serviços", "03")
        {
        }
    }
}
