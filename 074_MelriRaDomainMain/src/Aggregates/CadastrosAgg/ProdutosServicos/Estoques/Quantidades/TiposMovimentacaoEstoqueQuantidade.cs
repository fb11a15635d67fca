/*
 * Turns an integer movement type into a short description: the production order code 99 gets a
 * fixed text, and any other value is cast to TipoMovimentacao and described by HelperEnum.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class TiposMovimentacaoEstoqueQuantidade
    {
        public const int OrdemProducao = 99;

        public static string ObterDescricaoTipoMovimentacao(int tipoMovimentacao)
        {
            return tipoMovimentacao.Equals(OrdemProducao) ? "Ordem de produção" : HelperEnum.RetornarDescricaoCurta((TipoMovimentacao)tipoMovimentacao);
        }
    }
}
