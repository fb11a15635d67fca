/*
 * Converts the XML's duplicata list into numbered payable installments, one per Dup, taking the
 * due date and amount from the duplicata and everything else from the import record.
 * MorfarCollection assigns the running order and calls Morfar for each entry.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class ParcelaProjection
    {
        /// <summary>
        /// Unlike the fallback installment in PagarReceberProjection, the due date here is dVenc
        /// and the value is vDup. The installments therefore add up to whatever the XML's
        /// duplicatas add up to, not to vNF.
        /// </summary>
        public static Parcela Morfar(this Dup dup, ImportacaoXmlNFe importacaoXmlNFe, int ordem) => FluentFactory<ParcelaFactory>.Init()
                                                                                                                                   .SetarOrdem(ordem)
                                                                                                                                   .SetarCentroCusto(importacaoXmlNFe.CentroCusto)
                                                                                                                                   .SetarPlanoConta(importacaoXmlNFe.PlanoConta)
                                                                                                                                   .SetarDescricao($"Gerado pelo sistema - nº {importacaoXmlNFe.NumeroNotaFiscal}")
                                                                                                                                   .SetarConta(importacaoXmlNFe.Conta)
                                                                                                                                   .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1))
                                                                                                                                   .SetarNomeUsuario(importacaoXmlNFe.NomeUsuario)
                                                                                                                                   .SetarVencimento(dup.dVenc)
                                                                                                                                   .SetarDataEmissao(importacaoXmlNFe.DataHoraEmissao)
                                                                                                                                   .SetarValor(dup.vDup)
                                                                                                                                   .SetarPagamento()
                                                                                                                                   .SetarDocumento(importacaoXmlNFe.NumeroNotaFiscal)
                                                                                                                                   .SetarPessoa(importacaoXmlNFe.Fornecedor)
                                                                                                                                   .SetarEmpresa(importacaoXmlNFe.Empresa)
                                                                                                                                   .Criar();

        /// <summary>
        /// Returns null, not an empty sequence, when dups is empty, and
        /// PagarReceberProjection.Morfar passes that straight on to the payment factory.
        /// </summary>
        public static IEnumerable<Parcela> MorfarCollection(this List<Dup> dups, ImportacaoXmlNFe importacaoXmlNFe)
        {
            var ordem = 1;
            // ordem is captured by the lambda and incremented per element, giving 1, 2, 3 in list
            // order. ToArray runs the projection once, immediately. This matters because a lazy
            // sequence enumerated a second time would keep counting and yield 4, 5, 6.
            return !dups.IsEmpty() ? dups.Select(v => v.Morfar(importacaoXmlNFe, ordem++)).ToArray() : null;
        }
    }
}
