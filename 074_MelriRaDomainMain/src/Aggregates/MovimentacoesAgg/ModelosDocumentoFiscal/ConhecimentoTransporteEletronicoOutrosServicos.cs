/*
 * Declares document model item 37, the CT-e OS, with code "67" passed to the base, and implements
 * IModeloCtrc like the other transport models.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    // Item 37 - Conhecimento de Transporte Eletrônico Outros Serviços - CT-e OS
    public class ConhecimentoTransporteEletronicoOutrosServicos : ModeloDocumentoFiscal, IModeloCtrc
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoOutrosServicos() : base(37, "Conhecimento de Transporte Eletrônico Outros Serviços - CT-e OS", "67")
        {
        }
    }
}
