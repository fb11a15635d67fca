/*
 * Makes a receivable installment without a boleto whose waiting history is the manual kind, and it
 * keeps no fields of its own. The full constructor takes the same arguments as the boleto manual
 * variant except nossoNumero and forwards them all, unchanged and in order, to ParcelaRecebimento.
 * The override of CriarParcelaAguardando turns the amount, payment kind, account plan, cost
 * centre, account, user name and company into a HistoricoAguardandoManual.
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
  public class ParcelaRecebimentoManual : ParcelaRecebimento
  {
    /// <summary>
    /// Defaults are ativo true, versao a zero-length TimeSpan and id a default ObjectId. Nothing is
    /// checked or changed before the base constructor gets them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ParcelaRecebimentoManual(int ordem, string descricao, string documento,
                                    Pessoa pessoa, DateTime dataEmissao, DateTime vencimento, decimal valor,
                                    EspeciePagamento especiePagamento, PlanoConta planoConta,
                                    CentroCusto centroCusto, Conta conta, string nomeUsuario, Pessoa empresa,
                                    IJuro juro, Multa multa, long referencia, string observacao,
                                    string contratoReferenciaFaturaFiscal, string movimentacaoReferenciaFaturaFiscal,
                                    string idDePagar, bool ativo = true, TimeSpan versao = new TimeSpan(),
                                    ObjectId id = new ObjectId())
      : base(ordem, descricao, documento, pessoa, dataEmissao, vencimento, valor, especiePagamento,
             planoConta, centroCusto, conta, nomeUsuario, empresa, juro, multa, referencia, observacao,
             contratoReferenciaFaturaFiscal, movimentacaoReferenciaFaturaFiscal, idDePagar, ativo, versao, id)
    {

    }

    /// <summary>
    /// Replaces the base class's choice of waiting history, so wherever ParcelaRecebimento code
    /// calls this hook it receives a HistoricoAguardandoManual.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override HistoricoAguardando CriarParcelaAguardando(decimal valor, EspeciePagamento especiePagamento,
                                                                  PlanoConta planoConta, CentroCusto centroCusto,
                                                                  Conta conta, string nomeUsuario, Pessoa empresa)
    {
      // A new object is built on each call, and the values go straight from the parameters.
      return new HistoricoAguardandoManual(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario,
                                           empresa);
    }

    /// <summary>
    /// Leaves all setup to the base parameterless constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ParcelaRecebimentoManual() : base()
    {
    }
  }
}
