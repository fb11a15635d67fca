/*
 * Builds the payable side of an imported CT-e as an IPagamentoRecebimento marked with
 * SetarIsPagamento(true). Its parcels come from the billing duplicates when a billing group
 * exists, or else from a single parcel made by ObterParcela. That parcel takes its cost center,
 * chart account, account, user, supplier and company from the ImportacaoXmlCTe.
 */
using System.Collections.Generic;
using ConhecCTe = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas;
using ConhecOutrosCTe = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe
{
    public static class PagarReceberProjection
    {
        /// <summary>
        /// Standard CT-e overload. Because it is an extension method, it can be called with a null
        /// cobr. The total argument is used only on the fallback path.
        /// </summary>
        public static IPagamentoRecebimento Morfar(this ConhecCTe.Cobr cobr, ImportacaoXmlCTe importacaoXmlCTe, decimal total)
        {
            // HelperObject.IsNull picks the branch: with a billing group,
            // ParcelaProjection.MorfarCollection converts cobr.Dup; without one, the list holds
            // one parcel. For example, a null group and a total of 150.00 give one parcel of
            // 150.00.
            IEnumerable<Parcela> parcelas = !HelperObject.IsNull(cobr) ? ParcelaProjection.MorfarCollection(cobr.Dup, importacaoXmlCTe) : new List<Parcela> { ObterParcela(importacaoXmlCTe, total) };
            return FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(parcelas).SetarIsPagamento(true).Criar();
        }

        /// <summary>
        /// Creates a single parcel with order 1, whose due date and issue date are both the CT-e
        /// emission date-time. For number 123, the description is "Gerado pelo sistema - nº 123"
        /// and the document is "123".
        /// </summary>
        public static Parcela ObterParcela(ImportacaoXmlCTe importacaoXmlCTe, decimal total)
        {
            return FluentFactory<ParcelaFactory>.Init().SetarOrdem(1)
                                       .SetarCentroCusto(importacaoXmlCTe.CentroCusto)
                                       .SetarPlanoConta(importacaoXmlCTe.PlanoConta)
                                       .SetarDescricao(string.Format("Gerado pelo sistema - nº {0}", importacaoXmlCTe.NumeroConhecimentoTransporteEletronico))
                                       .SetarConta(importacaoXmlCTe.Conta)
                                       .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1))
                                       .SetarNomeUsuario(importacaoXmlCTe.NomeUsuario)
                                       .SetarVencimento(importacaoXmlCTe.DataHoraEmissao)
                                       .SetarDataEmissao(importacaoXmlCTe.DataHoraEmissao)
                                       .SetarValor(total)
                                       .SetarPagamento()
                                       .SetarDocumento(importacaoXmlCTe.NumeroConhecimentoTransporteEletronico.ToString())
                                       .SetarPessoa(importacaoXmlCTe.Fornecedor)
                                       .SetarEmpresa(importacaoXmlCTe.Empresa)
                                       .Criar();
        }

        /// <summary>
        /// Other-services overload with the same branching, except that the duplicates are read
        /// from cobr.Duplicatas.
        /// </summary>
        public static IPagamentoRecebimento Morfar(this ConhecOutrosCTe.Cobr cobr, ImportacaoXmlCTe importacaoXmlCTe, decimal total)
        {
            IEnumerable<Parcela> parcelas = !HelperObject.IsNull(cobr) ? ParcelaProjection.MorfarCollection(cobr.Duplicatas, importacaoXmlCTe) : new List<Parcela> { ObterParcela(importacaoXmlCTe, total) };
            return FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(parcelas).SetarIsPagamento(true).Criar();
        }
    }
}
