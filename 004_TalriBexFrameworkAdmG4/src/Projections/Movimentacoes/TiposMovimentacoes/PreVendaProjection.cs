/*
 * Converts a Movimentacao into a PreVendaConversao. CriarPreVenda applies the movimentacao
 * projection and calls SetarPreVenda with 0. It then copies the salesperson through the private
 * SetarPreVendaVendedorHistorico.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class PreVendaProjection
    {
        public static PreVendaConversao CriarPreVenda(this Movimentacao movimentacao)
        {
            var preVendaConversao = new PreVendaConversao();
            preVendaConversao.ProjetarMovimentacao(movimentacao);
            preVendaConversao.SetarPreVenda(0);
            preVendaConversao.SetarPreVendaVendedorHistorico(movimentacao);
            return preVendaConversao;
        }

        private static void SetarPreVendaVendedorHistorico(this PreVendaConversao preVendaConversao,
            Movimentacao movimentacao)
        {
            // When there is no Vendedor, the method returns early and leaves the seller unset.
            // Otherwise it passes on the code, the name and the enum name of Classificacao.
            if (movimentacao.Vendedor.IsNull())
                return;
            preVendaConversao.SetarVendedor(movimentacao.Vendedor.CodigoPessoa,
                movimentacao.Vendedor.Nome,
                movimentacao.Vendedor.Classificacao.GetNameEnum());
        }
    }
}
