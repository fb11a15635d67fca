/*
 * Makes a boleto receivable installment whose waiting history is the manual kind, and adds no
 * state of its own. The full constructor passes every argument, nossoNumero first, unchanged and
 * in the same order to ParcelaRecebimentoBoleto. The override of CriarParcelaAguardando is the
 * only change in behaviour: it hands its seven values to a HistoricoAguardandoManual instead of
 * the history type chosen higher up.
 */
#region Usings
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
#endregion

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
  public class ParcelaRecebimentoBoletoManual : ParcelaRecebimentoBoleto
  {
    /// <summary>
    /// The optional ativo, versao and id arguments default to true, a zero-length TimeSpan and a
    /// default ObjectId, and they are passed on as given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ParcelaRecebimentoBoletoManual(string nossoNumero, int ordem, string descricao, string documento,
                                          Pessoa pessoa, DateTime dataEmissao, DateTime vencimento, decimal valor,
                                          EspeciePagamento especiePagamento, PlanoConta planoConta,
                                          CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa,
                                          IJuro juro, Multa multa, long referencia, string observacao,
                                          string contratoReferenciaFaturaFiscal, string movimentacaoReferenciaFaturaFiscal,
                                          string idDePagar, bool ativo = true, TimeSpan versao = new TimeSpan(),
                                          ObjectId id = new ObjectId())
      : base(nossoNumero, ordem, descricao, documento, pessoa, dataEmissao, vencimento, valor, especiePagamento,
             planoConta, centroCusto, conta, nomeUsuario, empresa, juro, multa, referencia, observacao,
             contratoReferenciaFaturaFiscal, movimentacaoReferenciaFaturaFiscal, idDePagar, ativo, versao, id)
    {

    }

    /// <summary>
    /// Overrides the base class's hook for building the waiting history entry, so any base code
    /// that calls it gets the manual variant for this installment type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override HistoricoAguardando CriarParcelaAguardando(decimal valor, EspeciePagamento especiePagamento,
                                                                  PlanoConta planoConta, CentroCusto centroCusto,
                                                                  Conta conta, string nomeUsuario, Pessoa empresa)
    {
      // Passes the arguments through unchanged and in the order received. It reads no field of
      // this instance.
      return new HistoricoAguardandoManual(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario,
                                           empresa);
    }

    /// <summary>
    /// Chains to the base parameterless constructor and sets nothing here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ParcelaRecebimentoBoletoManual() : base()
    {
    }
  }
}
