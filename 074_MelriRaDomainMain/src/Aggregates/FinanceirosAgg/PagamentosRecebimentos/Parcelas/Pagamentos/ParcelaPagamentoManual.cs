/*
 * Defines a payment installment that differs from ParcelaPagamento only in the waiting-state
 * history it creates. Its constructor hands every argument, unchanged and in order, to the base
 * constructor, and its override of CriarParcelaAguardando returns a HistoricoAguardandoManual.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos
{
    public class ParcelaPagamentoManual : ParcelaPagamento
    {
        /// <summary>
        /// Optional parameters default to null for the boleto line, barcode and Pix strings, true
        /// for ativo, a zero TimeSpan for versao and the default ObjectId for id;
        /// ParcelaFactory.Criar passes every one of them explicitly.
        /// </summary>
        public ParcelaPagamentoManual(int ordem, string descricao, string documento,
                                      Pessoa pessoa, DateTime vencimento, DateTime dataEmissao,
                                      decimal valor, EspeciePagamento especiePagamento,
                                      PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa, string observacao,
                                      long referencia, string linhaDigitavelBoleto = null, string codigoBarrasBoleto = null, string pixCopiaECola = null,
                                      bool ativo = true,TimeSpan versao = new TimeSpan(), 
                                      ObjectId id = new ObjectId())

            : base(ordem, descricao, documento, pessoa, vencimento, dataEmissao,
                   valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa, observacao, referencia, 
                   linhaDigitavelBoleto, codigoBarrasBoleto, pixCopiaECola, ativo, versao, id)
        { }

        /// <summary>
        /// Passes its seven arguments in the same order to HistoricoAguardandoManual, so the manual
        /// history gets the same valor, species, chart account, cost center, account, user and
        /// company that the caller supplied.
        /// </summary>
        protected override HistoricoAguardando CriarParcelaAguardando(decimal valor, EspeciePagamento especiePagamento, PlanoConta planoConta,
                                                                      CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa)
            => new HistoricoAguardandoManual(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa);

        /// <summary>
        /// Sets nothing itself; ParcelaPagamento's parameterless constructor runs implicitly.
        /// </summary>
        public ParcelaPagamentoManual()
        {
        }
    }
}
