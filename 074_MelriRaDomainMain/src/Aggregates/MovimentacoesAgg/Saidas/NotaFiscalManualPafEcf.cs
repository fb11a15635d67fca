/*
 * Specialises the manual fiscal note so that it also carries NumeroFabricacao and offers no
 * situations. Its factory setup runs the parent chain first and then adds the fabrication number.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

    public class NotaFiscalManualPafEcf : NotaFiscalManual
    {
        
        public virtual string NumeroFabricacao { get; protected set; }

        
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            // An empty sequence replaces whatever situations the parent chain would list.
            get { return Enumerable.Empty<SituacaoMovimentacao>(); }
        }

        
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // The seller and price table are already set by the parent call, so the fabrication
            // number is the last value added.
            return base.IniciarFactory(nomeUsuario)
                .SetarNumeroFabricacao(NumeroFabricacao);
        }

        
        public NotaFiscalManualPafEcf()
        {
        }
    }
}
