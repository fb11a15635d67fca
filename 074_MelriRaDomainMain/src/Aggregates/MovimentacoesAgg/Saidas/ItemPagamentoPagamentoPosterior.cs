/*
 * Represents a deferred-payment item and turns its stored installment terms into receivable
 * installments for a pre-fiscal document. The full constructor fixes the payment type to the
 * deferred-payment default and keeps the given installments. ObterParcelas then builds one
 * receivable per installment through the parcel factory, mixing installment values with
 * document-wide data.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoPagamentoPosterior : ItemPagamento
    {
        #region Propriedades

        /// <summary>
        /// Filled only by the full constructor; the parameterless constructor leaves it unset.
        /// </summary>
        public virtual IEnumerable<ParcelaPrazo> Parcelas { get; protected set; }

        #endregion

        #region Construtores

        public ItemPagamentoPagamentoPosterior(decimal valor, decimal valorDigitado, IEnumerable<ParcelaPrazo> parcelas)
            : base((int)TipoPagamentoDefault.PagamentoPosterior, valor, valorDigitado)
        {
            // The reference is stored as passed, so later changes to that sequence show up here.
            Parcelas = parcelas;
        }

        public ItemPagamentoPagamentoPosterior()
        {

        }

        #endregion

        #region Metodos

        public override IEnumerable<ParcelaRecebimento> ObterParcelas(IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
        {
            // Looked up once per call and shared by every installment; its plan of accounts and
            // cost centre win over the document's own, which serve only as fallbacks when they are
            // null.
            var relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(especiePagamento.Codigo, string.Empty);

            // The query is lazy, so the factory runs again on each enumeration, and the as cast
            // yields null for anything not built as ParcelaRecebimento. An installment with
            // GerarBoleto gets a fresh boleto species instead of the given one. A TaxaJuro above
            // zero builds simple interest with the document's grace days, so a rate of 2 with 5
            // grace days gives JuroSimples(2, 5). Otherwise the document's interest is reused.
            return Parcelas.Select(x => FluentFactory<ParcelaFactory>.Init()
                .SetarDescricao("Gerado pelo sistema")
                .SetarOrdem(x.Ordem)
                .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                .SetarPessoa(preDocumentoFiscal.Pessoa)
                .SetarVencimento(x.Vencimento)
                .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarValor(x.Valor)
                .SetarEspeciePagamento(x.GerarBoleto ? new EspeciePagamento(new Boleto(), (int)TipoPagamentoDefault.Boleto, "Boleto", true) : especiePagamento)
                .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                .SetarEmpresa(preDocumentoFiscal.Empresa)
                .SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                .SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                .SetarConta(x.Conta)
                .SetarReferencia(x.Referencia)
                .SetarJuro(x.TaxaJuro > 0 ? new JuroSimples(x.TaxaJuro, preDocumentoFiscal.Juro.DiasCarencia) : preDocumentoFiscal.Juro)
                .SetarMulta(preDocumentoFiscal.Multa)
                .SetarObservacao(x.Observacao)
                .SetarGerarBoleto(x.GerarBoleto)
                .Criar() as ParcelaRecebimento);
        }

        #endregion
    }
}
