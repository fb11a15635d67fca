using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do G5 de conta movimentacao para o G4
    /// </summary>
    public static class MovimentoContaProjection
    {
        /// <summary>
        /// Retorna uma lista de MovimentoContaConversao com todos os dados convertidos do G5
        /// </summary>
        /// <param name="contasMovimentacoes">IEnumerable de ContaMovimentacao </param>
        /// <returns>IEnumerable de MovimentoContaConversao </returns>
        public static IEnumerable<MovimentoContaConversao> ProjectListModelAsConversao(
            this IEnumerable<ContaMovimentacao> contasMovimentacoes)
            => contasMovimentacoes.Where(c => c.Debito > 0 || c.Credito > 0).Select(ProjectModelAsConversao)
                .ToList();

        /// <summary>
        /// Converte ContaMovimentacao do G5 para o MovimentoContaConversao do G4
        /// </summary>
        /// <param name="contaMovimentacao">ContaMovimentacao</param>
        /// <returns> MovimentoContaConversao </returns>
        private static MovimentoContaConversao ProjectModelAsConversao(ContaMovimentacao contaMovimentacao)
        {
            var movimentoContaConversao = new MovimentoContaConversao();
            // The competence date is used when it is set; otherwise the movement's own date is
            // used.
            movimentoContaConversao.SetarMovimentoConta(contaMovimentacao.Id,
                contaMovimentacao.DataHoraCompetencia > System.DateTime.MinValue
                    ? contaMovimentacao.DataHoraCompetencia
                    : contaMovimentacao.DataHora,
                contaMovimentacao.Descricao,
                contaMovimentacao.Id.ToString(),
                ValidarTipoMovimentoConta(contaMovimentacao.Origem),
                ValidarTipoCreditoDebito(contaMovimentacao.Credito),
                ValidarValor(contaMovimentacao.Credito, contaMovimentacao.Debito),
                contaMovimentacao.ContaId,
                contaMovimentacao.PlanoContaId,
                contaMovimentacao.CentroCustoId);
            return movimentoContaConversao;
        }

        /// <summary>
        /// Retorna o Arquivo Retorno se o OriemContaMovimentacao for um arquivo retorno
        /// </summary>
        /// <param name="origemContaMovimentacao">OrigemContaMovimentacao</param>
        /// <returns>Origem conta movimentacao</returns>
        private static string ValidarTipoMovimentoConta(OrigemContaMovimentacao origemContaMovimentacao) =>
            (origemContaMovimentacao == OrigemContaMovimentacao.ArquivoRetorno) ?
                OrigemContaMovimentacao.BoletoBancario.GetNameEnum() :
                origemContaMovimentacao.GetNameEnum();

        /// <summary>
        /// Converte o Decimal Credito em D=2 ou C = 1
        /// </summary>
        /// <param name="credito">Credito</param>
        /// <returns>1 se credito ou 2 se debto</returns>
        private static int ValidarTipoCreditoDebito(decimal credito) => credito > 0 ? 1 : 2;

        /// <summary>
        /// Se credito maior que 0 pega o valor do credito
        /// </summary>
        /// <param name="credito">Credito</param>
        /// <param name="debito">Debito</param>
        /// <returns> Debito ou Credito</returns>
        private static decimal ValidarValor(decimal credito, decimal debito) => credito > 0 ? credito : debito;
    }
}
