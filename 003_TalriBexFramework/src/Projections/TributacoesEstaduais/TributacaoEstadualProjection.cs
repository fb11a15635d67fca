/*
 * Builds a domain TributacaoEstadual from its conversion model: the description, an ECF taxation
 * built from its type and rate, and one UFTributacao per state percentage row. Failures are logged
 * with the input and rethrown with the record Id appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.TributacoesEstaduais
{
    public static class TributacaoEstadualProjection
    {
        public static TributacaoEstadual RetornaObjetoTributacaoEstadual(this TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            try
            {
                return FluentFactory<TributacaoEstadualFactory>.Init()
                   .SetarDescricao(tributacaoEstadualConversao.Descricao)
                   .SetarTributacaoEcf(ObterTributacaoEcf(tributacaoEstadualConversao.TributacaoEcf, tributacaoEstadualConversao.AliquotaEcf))
                   .AdicionarUfTributacoes(tributacaoEstadualConversao.PercentuaisEstaduais.MorfarCollection(tributacaoEstadualConversao.UfCodigoIbge))
                   .Criar();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoEstadualConversao);
                throw new Exception($"{ex.Message} - Id Tributação Estadual - {tributacaoEstadualConversao.Id}", ex.InnerException);
            }
        }

        /// <summary>
        /// Wraps the taxation type and rate in a TributacaoEcf by calling its builder in the order
        /// Criar, ComTributacao, ComPercentual, Build.
        /// </summary>
        private static TributacaoEcf ObterTributacaoEcf(TipoTributacao tributacao, decimal percentual)
        {
            return TributacaoEcf.Criar()
                    .ComTributacao(tributacao)
                    .ComPercentual(percentual)
                    .Build();
        }
    }
}
