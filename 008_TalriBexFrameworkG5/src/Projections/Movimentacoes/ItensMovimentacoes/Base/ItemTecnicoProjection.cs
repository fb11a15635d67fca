/*
 * Sets the technician on a service output item from a movement person. A null person gives Id 0
 * and a null name.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemTecnicoProjection
    {
        public static void ProjetarTecnico(this ItemDocumentoSaidaServico itemDocumentoSaidaServico, MovimentacaoItemPessoa itemPessoa)
        {
            itemDocumentoSaidaServico.SetarTecnico(itemPessoa?.IdPessoa ?? 0, itemPessoa?.Nome);
        }
    }
}
