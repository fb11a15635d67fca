/*
 * A MovimentacaoReferenciada subtype typed as IMovimentacaoSaidaReferenciada that adds NumeroEcf
 * and reports PodeGerarDfr as false. Unlike its siblings, it offers only a parameterless
 * constructor.
 */
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class CupomFiscalReferenciado : MovimentacaoReferenciada, IMovimentacaoSaidaReferenciada
    {
        /// <summary>
        /// No constructor sets this, and the setter is protected. Code can therefore assign it only
        /// from this type or a subclass.
        /// </summary>
        public virtual int NumeroEcf { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public override bool PodeGerarDfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CupomFiscalReferenciado()
        {
            
        }
    }
}
