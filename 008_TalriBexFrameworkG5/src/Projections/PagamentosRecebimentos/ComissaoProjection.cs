using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Comissoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do G5 de comissao para o G4
    /// </summary>
    public static class ComissaoProjection
    {
        /// <summary>
        /// Obtem uma movimentacao salva na lista global <see cref="InformacaoPropriedade"/>
        /// </summary>
        /// <param name="idMovimentacao"></param>
        /// <returns></returns>
        private static MovimentacaoDb ObterMovimentacaoSalva(int idMovimentacao)
        {
            InformacaoPropriedade.Movimentacoes.TryGetValue(idMovimentacao, out var movimentacao);
            return movimentacao;
        }

        /// <summary>
        /// Retorna uma lista de ComissaoConversao com todos os dados convertidos do G5
        /// </summary>
        /// <param name="comissoes"> IEnumerable de Comissao</param>
        /// <returns> IEnumerable de ComissaoConversao </returns>
        public static IEnumerable<ComissaoConversao> ProjectListModelAsConversao(this IEnumerable<Comissao> comissoes)
            => comissoes
                .Where(c => ObterMovimentacaoSalva(c.MovimentacaoId).IsNotNull())
                .Select(ProjectModelAsConversao)
                .ToList();

        /// <summary>
        /// Converte Comissao do G5 para o ComissaoConversao do G4
        /// </summary>
        /// <param name="comissao">Comissao</param>
        /// <returns> ComissaoConversao </returns>
        private static ComissaoConversao ProjectModelAsConversao(Comissao comissao)
        {
            var comissaoConversao = new ComissaoConversao();

            try
            {
                // Always marked active, whatever the source status.
                comissaoConversao.SetarComissao(comissao.Id, true,
                    comissao.DataInclusao,
                    comissao.MovimentacaoId,
                    comissao.BaseCalculo,
                    comissao.PercentualComissao,
                    comissao.PessoaId,
                    ObterSituacaoComissao(comissao.Status));
            }
            catch (Exception e)
            {
                // Logs the offending commission and rethrows with its Id so a failing record can
                // be traced in the batch.
                ErrorInfo.GerarLog(comissao);
                throw new Exception($"{e.Message} - Id Comissão - {comissao.Id}", e.InnerException);
            }

            return comissaoConversao;
        }

        /// <summary>
        /// Retorna o numero conforme e converte para o valor do banco
        /// </summary>
        /// <param name="situacaoPagarReceber">SituacaoPagarReceber</param>
        /// <returns>Situacao do Pagar Reeber</returns>
        private static int ObterSituacaoComissao(SituacaoPagarReceber situacaoPagarReceber)
        {
            switch (situacaoPagarReceber)
            {
                case SituacaoPagarReceber.EfetivadoRecebidoPago:
                    return 1;
                case SituacaoPagarReceber.Cancelado:
                    return 0;
                default:
                    return 2;

            }
        }
    }
}
