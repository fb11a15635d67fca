/*
 * Turns the duplicate (Dup) entries of an imported CT-e into financial Parcela instances. There
 * are two parallel overload pairs: one for the Dup of the standard CT-e model and one for the Dup
 * of the other-services model. Each Morfar builds one Parcela through the fluent ParcelaFactory.
 * It takes only the due date and value from the Dup; cost center, account plan, account, user,
 * issue date, supplier and company all come from the shared ImportacaoXmlCTe. MorfarCollection
 * numbers the resulting parcels sequentially from 1.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe
{
    public static class ParcelaProjection
    {
        /// <summary>
        /// The CT-e number is used twice, once in the description text and once as the document
        /// string, so every parcel of one import carries the same document. Payment species is
        /// always looked up by code 1, regardless of the Dup.
        /// </summary>
        public static Parcela Morfar(this Dup dup, ImportacaoXmlCTe importacaoXmlCTe, int ordem)
        {
            return FluentFactory<ParcelaFactory>.Init()
                        .SetarOrdem(ordem)
                        .SetarCentroCusto(importacaoXmlCTe.CentroCusto)
                        .SetarPlanoConta(importacaoXmlCTe.PlanoConta)
                        .SetarDescricao($"Gerado pelo sistema - nº {importacaoXmlCTe.NumeroConhecimentoTransporteEletronico}")
                        .SetarConta(importacaoXmlCTe.Conta)
                        .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1))
                        .SetarNomeUsuario(importacaoXmlCTe.NomeUsuario)
                        .SetarVencimento(dup.dVenc)
                        .SetarDataEmissao(importacaoXmlCTe.DataHoraEmissao)
                        .SetarValor(dup.vDup)
                        .SetarPagamento()
                        .SetarDocumento(importacaoXmlCTe.NumeroConhecimentoTransporteEletronico.ToString())
                        .SetarPessoa(importacaoXmlCTe.Fornecedor)
                        .SetarEmpresa(importacaoXmlCTe.Empresa)
                    .Criar();
        }

        public static IEnumerable<Parcela> MorfarCollection(this List<Dup> dups, ImportacaoXmlCTe importacaoXmlCTe)
        {
            // The lambda captures ordem and increments it once per element in list order, so three
            // dups get ordens 1, 2 and 3. ToArray runs the Select exactly once. A lazy sequence
            // would keep the shared counter and renumber 4, 5, 6 on a second enumeration.
            var ordem = 1;

            if (!dups.IsEmpty())
            {
                return dups.Select(v => v.Morfar(importacaoXmlCTe, ordem++)).ToArray();
            }

            // An empty list yields null, not an empty sequence, so callers must check for null
            // before iterating.
            return null;
        }

        /// <summary>
        /// This overload is the same mapping as the one above, for the Dup type of the
        /// other-services CT-e model; the two must be changed together to keep parcels consistent.
        /// </summary>
        public static Parcela Morfar(this global::MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas.Dup dup, ImportacaoXmlCTe importacaoXmlCTe, int ordem)
        {
            return FluentFactory<ParcelaFactory>.Init()
                        .SetarOrdem(ordem)
                        .SetarCentroCusto(importacaoXmlCTe.CentroCusto)
                        .SetarPlanoConta(importacaoXmlCTe.PlanoConta)
                        .SetarDescricao($"Gerado pelo sistema - nº {importacaoXmlCTe.NumeroConhecimentoTransporteEletronico}")
                        .SetarConta(importacaoXmlCTe.Conta)
                        .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1))
                        .SetarNomeUsuario(importacaoXmlCTe.NomeUsuario)
                        .SetarVencimento(dup.dVenc)
                        .SetarDataEmissao(importacaoXmlCTe.DataHoraEmissao)
                        .SetarValor(dup.vDup)
                        .SetarPagamento()
                        .SetarDocumento(importacaoXmlCTe.NumeroConhecimentoTransporteEletronico.ToString())
                        .SetarPessoa(importacaoXmlCTe.Fornecedor)
                        .SetarEmpresa(importacaoXmlCTe.Empresa)
                    .Criar();
        }

        /// <summary>
        /// Numbering, the eager ToArray and the null result on an empty list behave exactly as in
        /// the standard-model MorfarCollection.
        /// </summary>
        public static IEnumerable<Parcela> MorfarCollection(this List<global::MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas.Dup> dups, ImportacaoXmlCTe importacaoXmlCTe)
        {
            var ordem = 1;

            if (!dups.IsEmpty())
            {
                return dups.Select(v => v.Morfar(importacaoXmlCTe, ordem++)).ToArray();
            }

            return null;
        }
    }
}
