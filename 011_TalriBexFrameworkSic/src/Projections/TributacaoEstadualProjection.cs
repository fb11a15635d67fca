/*
 * Converts state tax records into TributacaoEstadualConversao models. Each one is named from its
 * rate, and that same rate fills all four rate fields. A record whose conversion throws is logged
 * and becomes null.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Enums.Cadastros.TributacoesEstaduais;
using TalriBex.ServicesSic.Objects.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    public static class TributacaoEstadualProjection
    {
        /// <summary>
        /// Retorna a lista de tributacoes estaduais convertidas para o modelo JSON.
        /// </summary>
        /// <param name="tributacaoEstaduais"></param>
        /// <returns></returns>
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoEstadual> tributacaoEstaduais)
        {
            // Unlike the person and payment lists, no null filter follows this Select. A failed
            // conversion therefore leaves a null entry at its position in the materialized list.
            return tributacaoEstaduais.Select(tributacaoEstadual => ProjectModelAsConversao(tributacaoEstadual)).ToList();
        }

        /// <summary>
        /// Retorna a tributcao estadual convertida para o modelo JSON.
        /// </summary>
        /// <param name="tributacaoEstadual"></param>
        /// <returns></returns>
        private static TributacaoEstadualConversao ProjectModelAsConversao(TributacaoEstadual tributacaoEstadual)
        {
            try
            {
                TributacaoEstadualConversao tributacaoEstadualConversao = new TributacaoEstadualConversao();
                // The description is built by string concatenation; for example, Aliquota 18 gives
                // 'ICMS - 18%'. A fractional rate appears as its ToString output under the current
                // culture. The calculation type is fixed to Destacar and the fourth argument to 0.
                tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id,
                                                                    "ICMS - " + tributacaoEstadual.Aliquota + "%",
                                                                    TipoCalculoTributacaoEstadual.Destacar,
                                                                    0,
                                                                    tributacaoEstadual.Aliquota,
                                                                    tributacaoEstadual.Aliquota,
                                                                    tributacaoEstadual.Aliquota,
                                                                    tributacaoEstadual.Aliquota,
                                                                    tributacaoEstadual.Codigo);

                return tributacaoEstadualConversao;
            }
            catch (Exception ex)
            {
                // Logs the type name, the message and the record, then returns null.
                ErrorInfo.AdicionarLog(nameof(TributacaoEstadual), ex.Message, tributacaoEstadual);
                return null;
            }
        }
    }
}
