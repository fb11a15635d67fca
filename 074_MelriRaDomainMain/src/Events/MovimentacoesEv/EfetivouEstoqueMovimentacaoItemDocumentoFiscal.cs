/*
 * Event type for an EfetivacaoEstoqueMovimentacao entity; unlike its neighbours its class name has
 * no Event suffix, and it offers the usual entity and parameterless constructors.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouEstoqueMovimentacaoItemDocumentoFiscal : EntityEvent<EfetivacaoEstoqueMovimentacao>
    {
        public EfetivouEstoqueMovimentacaoItemDocumentoFiscal(EfetivacaoEstoqueMovimentacao entity)
            : base(entity)
        {
        }

        public EfetivouEstoqueMovimentacaoItemDocumentoFiscal() : base()
        {
        }
    }
}
