/*
 * Declares document model item 30, "Conhecimento Aéreo", with code "10" passed to the base, and
 * implements IModeloCtrc.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    // Item 30 - Conhecimento Aéreo
    public class ConhecimentoAereo : ModeloDocumentoFiscal, IModeloCtrc
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoAereo() : base(30, "Conhecimento Aéreo", "10")
        {
        }
    }
}
