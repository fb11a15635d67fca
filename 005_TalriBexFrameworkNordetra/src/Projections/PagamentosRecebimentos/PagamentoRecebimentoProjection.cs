/*
 * Converts payable/receivable entries into PagamentoRecebimentoConversao records, filling the main
 * data first and then a history section from the same source entry. Each entry is converted on its
 * own inside a try block. An entry whose conversion throws is logged and comes back as null, and
 * the list method drops those nulls, so one bad entry shortens the result instead of stopping it.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNordetra.Projections.PagamentosRecebimentos
{
    public static class PagamentoRecebimentoProjection
    {
        /// <summary>
        /// ToList converts each entry once, and the result can hold fewer items than the input when
        /// some conversions failed.
        /// </summary>
        public static IEnumerable<PagamentoRecebimentoConversao> ProjectListModelAsConversao(this IEnumerable<PagarReceber> pagamentosRecebimentos) =>
            pagamentosRecebimentos
                .Select(pagamentoRecebimento => ProjectModelAsConversao(pagamentoRecebimento))
                .Where(p => p.IsNotNull())
                .ToList();

        private static PagamentoRecebimentoConversao ProjectModelAsConversao(PagarReceber pagarReceber)
        {
            try
            {
                var pagamentoRecebimento = new PagamentoRecebimentoConversao();

                // Emissao fills two consecutive arguments, and the type goes in as its enum name
                // via GetNameEnum. The remaining slots are defaults or empty strings.
                pagamentoRecebimento.SetarPagamentoRecebimento
                (
                    pagarReceber.Id,
                    true,
                    pagarReceber.Descricao,
                    pagarReceber.Tipo.GetNameEnum(),
                    pagarReceber.Emissao,
                    pagarReceber.Emissao,
                    pagarReceber.Numero,
                    pagarReceber.Ordem,
                    pagarReceber.Vencimento,
                    pagarReceber.Valor,
                    default,
                    default,
                    string.Empty,
                    string.Empty,
                    pagarReceber.CodigoPlanoConta,
                    default,
                    default,
                    pagarReceber.IdPessoa,
                    default,
                    default,
                    default(TipoCalculoJuro),
                    default,
                    default,
                    default
                );

                // The history takes the situation as its enum name,
                // pagarReceber.PagamentoRecebimento, both the original Valor and
                // ValorPagamentoRecebimento, and the account plan code again, with zeros in the
                // last two slots.
                pagamentoRecebimento.SetarHistoricoPagamentoRecebimento
                (
                    pagarReceber.Situacao.GetNameEnum(),
                    pagarReceber.PagamentoRecebimento,
                    pagarReceber.Valor,
                    pagarReceber.ValorPagamentoRecebimento,
                    string.Empty,
                    pagarReceber.CodigoPlanoConta,
                    0,
                    0
                );

                return pagamentoRecebimento;
            }
            catch ( Exception ex )
            {
                // The failing source object is logged with the exception message, and the null
                // return is what the list method filters out.
                ErrorInfo.AdicionarLog(nameof(PagarReceber), ex.Message, pagarReceber);
                return null;
            }
        }
    }
}
