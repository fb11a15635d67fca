/*
 * Builds the payable side of an imported purchase note as one IPagamentoRecebimento marked as a
 * payment. Its installments come from the XML's duplicatas, or, when the note has no billing
 * group, from a single installment covering the whole note total. Both paths fill the installments
 * from the same import-record fields, so cost centre, account plan, account, user, supplier and
 * company are the same either way.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PagarReceberProjection
    {
        /// <summary>
        /// A present Cobr always goes to ParcelaProjection.MorfarCollection. That method returns
        /// null for an empty dup list, so in that case SetarParcelas receives null rather than the
        /// single fallback installment.
        /// </summary>
        public static IPagamentoRecebimento Morfar(this Cobr cobr, ImportacaoXmlNFe importacaoXmlNFe, Total total)
        {
            var parcelas = !cobr.IsNull() ? cobr.dup.MorfarCollection(importacaoXmlNFe) : new List<Parcela>() { ObterParcela(importacaoXmlNFe, total) };
            return FluentFactory<PagamentoRecebimentoFactory>.Init()
                                                             .SetarParcelas(parcelas)
                                                             .SetarIsPagamento(true)
                                                             .Criar();
        }

        /// <summary>
        /// Fallback installment: order 1, due on the emission date itself, and worth the full vNF,
        /// or 0 when ICMSTot is absent. For example, a note with vNF 250.00 and no Cobr gets one
        /// installment of 250.00 due on the day it was issued. Payment species code 1 and the
        /// description text match the per-duplicata installments.
        /// </summary>
        public static Parcela ObterParcela(ImportacaoXmlNFe importacaoXmlNFe, Total total) => FluentFactory<ParcelaFactory>.Init()
                                                                                                                          .SetarOrdem(1)
                                                                                                                          .SetarCentroCusto(importacaoXmlNFe.CentroCusto)
                                                                                                                          .SetarPlanoConta(importacaoXmlNFe.PlanoConta)
                                                                                                                          .SetarDescricao($"Gerado pelo sistema - nº {importacaoXmlNFe.NumeroNotaFiscal}")
                                                                                                                          .SetarConta(importacaoXmlNFe.Conta)
                                                                                                                          .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1))
                                                                                                                          .SetarNomeUsuario(importacaoXmlNFe.NomeUsuario)
                                                                                                                          .SetarVencimento(importacaoXmlNFe.DataHoraEmissao)
                                                                                                                          .SetarDataEmissao(importacaoXmlNFe.DataHoraEmissao)
                                                                                                                          .SetarValor(total.ICMSTot?.vNF ?? default)
                                                                                                                          .SetarPagamento()
                                                                                                                          .SetarDocumento(importacaoXmlNFe.NumeroNotaFiscal)
                                                                                                                          .SetarPessoa(importacaoXmlNFe.Fornecedor)
                                                                                                                          .SetarEmpresa(importacaoXmlNFe.Empresa)
                                                                                                                          .Criar();
    }
}
