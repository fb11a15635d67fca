/*
 * Builds the Conversor's IPI tax records from AdmG4 federal tax records, merging those whose entry
 * and exit IPI share a CST code and percentage. A static list gathers the distinct records during
 * one call, and the lookup helper searches it. Through SetarId, each source TributacaoIpi gets the
 * id of the record it maps to: either a new sequential id or the id of an earlier match.
 * Descriptions are assembled from the CST codes and the nonzero percentages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class TributacaoIpiProjection
    {
        /// <summary>
        /// ProjectListIpiModelAsConversao replaces this with a new list at each call, and
        /// VerificaTributacaoIpiExistente reads it, so the helper depends on that reset having
        /// happened.
        /// </summary>
        private static IList<TributacaoIpiConversao> _tributacoesIpiConversao;

        public static IEnumerable<TributacaoIpiConversao> ProjectListIpiModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            int id = 0;

            _tributacoesIpiConversao = new List<TributacaoIpiConversao>();
            foreach (TributacaoFederal tributacaoFederal in tributacoesFederais)
            {
                TributacaoIpi tributacaoIpi = tributacaoFederal.TributacaoIpi;
                var tributacaoIpiConversao = ProjectModelAsConversao(tributacaoIpi);

                TributacaoIpiConversao tributacaoIpiExistente = VerificaTributacaoIpiExistente(tributacaoIpiConversao);

                // On a match the record is not emitted; the source TributacaoIpi takes the
                // existing id and the loop moves on.
                if ( tributacaoIpiExistente.IsNotNull() )
                {
                    tributacaoIpi.SetarId(tributacaoIpiExistente.Id);
                    continue;
                }

                // Ids are assigned only to new combinations, so they run 1, 2, 3 in first-seen
                // order without gaps.
                ++id;
                tributacaoIpi.SetarId(id);
                string descricao = GerarDescricao(ipiEntrada: tributacaoIpiConversao.IpiEntrada, ipiSaida: tributacaoIpiConversao.IpiSaida);

                tributacaoIpiConversao.SetarTributacaoIpi(id: tributacaoIpi.Id, statusCadastro: tributacaoIpi.Ativo, descricao: descricao);
                _tributacoesIpiConversao.Add(tributacaoIpiConversao);
            }

            return _tributacoesIpiConversao;
        }

        #region Métodos Privados

        /// <summary>
        /// Projeta a tributação ipi do AdmG4 para o Conversor.
        /// </summary>
        private static TributacaoIpiConversao ProjectModelAsConversao(TributacaoIpi tributacaoIpi)
        {
            try
            {
                var tributacaoIpiConversao = new TributacaoIpiConversao();

                // Entry and exit are copied field by field: CST, base percentage, percentage,
                // per-unit value and enquadramento code.
                tributacaoIpiConversao.SetarIpiEntrada(cst: tributacaoIpi.IpiEntrada.Cst,
                                                       percentualBaseCalculo: tributacaoIpi.IpiEntrada.PercentualBaseCalculo,
                                                       percentual: tributacaoIpi.IpiEntrada.Percentual,
                                                       valorUnidade: tributacaoIpi.IpiEntrada.ValorUnidade,
                                                       codigoEnquadramento: tributacaoIpi.IpiEntrada.CodigoEnquadramento);

                tributacaoIpiConversao.SetarIpiSaida(cst: tributacaoIpi.IpiSaida.Cst,
                                                     percentualBaseCalculo: tributacaoIpi.IpiSaida.PercentualBaseCalculo,
                                                     percentual: tributacaoIpi.IpiSaida.Percentual,
                                                     valorUnidade: tributacaoIpi.IpiSaida.ValorUnidade,
                                                     codigoEnquadramento: tributacaoIpi.IpiSaida.CodigoEnquadramento);
                return tributacaoIpiConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoIpi);
                // A failure is logged with the source IPI and rethrown with its Id in the message;
                // the outer loop has no catch, so the whole call stops.
                throw new Exception($"{ex.Message} - Id Tributação Ipi - {tributacaoIpi.Id}", ex.InnerException);
            }
        }

        /// <summary>
        /// Verifica se já existe uma tributação ipi igual para o conversor.
        /// </summary>
        private static TributacaoIpiConversao VerificaTributacaoIpiExistente(TributacaoIpiConversao tributacaoIpiConversao)
        {
            Ipi ipiEntrada = tributacaoIpiConversao.IpiEntrada;
            Ipi ipiSaida = tributacaoIpiConversao.IpiSaida;

            // Only CodigoCst and Percentual of entry and exit are compared, so records that differ
            // only in base percentage, per-unit value or enquadramento code merge into the first
            // one seen.
            return _tributacoesIpiConversao.FirstOrDefault(f => f.IpiEntrada.CodigoCst == ipiEntrada.CodigoCst &&
                                                                f.IpiEntrada.Percentual == ipiEntrada.Percentual &&
                                                                f.IpiSaida.CodigoCst == ipiSaida.CodigoCst &&
                                                                f.IpiSaida.Percentual == ipiSaida.Percentual);
        }

        /// <summary>
        /// Gera a descrição do Ipi.
        /// </summary>
        private static string GerarDescricao(Ipi ipiEntrada, Ipi ipiSaida)
        {
            // Example: entry CST 0 at 0% and exit CST 50 at 10% give "Tributação Ipi - Cst Entrada
            // - 0 e Cst Saida - 50 - 10%", with the zero percentage dropped.
            return $"Tributação Ipi -" +
                   $"{ObterDescricaoCst(cst: ipiEntrada.CodigoCst, tipoCstIpi: Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Entrada)}" +
                   $"{ObterDescricaoPercentual(percentual: ipiEntrada.Percentual)} e" +
                   $"{ObterDescricaoCst(cst: ipiSaida.CodigoCst, tipoCstIpi: Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Saida)}" +
                   $"{ObterDescricaoPercentual(percentual: ipiSaida.Percentual)}";
        }

        private static string ObterDescricaoCst(int cst, Framework.Models.Enums.TributacoesFederais.TipoCstIpi tipoCstIpi)
        {
            // The enum is written by its member name, Entrada or Saida.
            return $" Cst {tipoCstIpi} - {cst}";
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Zero or negative percentages add nothing to the description.
            if ( percentual <= 0 )
                return string.Empty;

            return $" - {percentual}%";
        }

        #endregion
    }
}
