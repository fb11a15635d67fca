/*
 * Turns account movements into a Questor accounting file by mapping each MovimentoConta to one
 * LancamentoContabil with a LancamentoGerencial. The builder and its ArquivoQuestorContabil sit in
 * static fields, so every GetInstance caller shares them until Dispose clears both.
 * ComMovimentosConta must run before Build, which reads MovimentosConta without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.QuestorContabil {
  public class ArquivoQuestorContabilBuilder {
    /// <summary>
    /// Static, so every caller of GetInstance reaches this same file until Dispose sets it to null.
    /// </summary>
    private static ArquivoQuestorContabil _arquivoQuestorContabil;
    private static ArquivoQuestorContabilBuilder _arquivoQuestorContabilBuilder;

    public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
    public virtual IEnumerable<MovimentoConta> MovimentosConta { get; protected set; }

    private ArquivoQuestorContabilBuilder() {
      _arquivoQuestorContabil = ArquivoQuestorContabil.Criar();
    }

    public static ArquivoQuestorContabilBuilder GetInstance() =>
      _arquivoQuestorContabilBuilder ??= new ArquivoQuestorContabilBuilder();

    public virtual ArquivoQuestorContabilBuilder ComParametros(ParametrosArquivoContabilidade parametros) {
      Parametros = parametros;
      return this;
    }

    public virtual ArquivoQuestorContabilBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta) {
      MovimentosConta = movimentosConta;
      return this;
    }

    public virtual ArquivoQuestorContabil Build() {
      // Select is deferred and runs only when ToListEmptyWhenNull materializes it below. A Debito
      // movement puts PlanoConta.CodigoContabil in the debit code and an empty string in the
      // credit code, a Credito the reverse, and any other type leaves both empty. A movement with
      // no Conta passes null to ToStringEmptyWhenNull for the history code.
      var listLancamentos = MovimentosConta
       .Select(
         movimentoConta => LancamentoContabil.Criar()
          .ComData(movimentoConta.DataHoraCompetencia)
          .ComCodigoContabilPlanoContasDebito(
             movimentoConta.CreditoDebito is Debito
               ? movimentoConta.PlanoConta.CodigoContabil
               : string.Empty
           )
          .ComCodigoContabilPlanoContasCredito(
             movimentoConta.CreditoDebito is Credito
               ? movimentoConta.PlanoConta.CodigoContabil
               : string.Empty
           )
          .ComComplemento(movimentoConta.Descricao)
          .ComValor(movimentoConta.CreditoDebito.ValorEditavel)
          .ComCodigoHistorico(movimentoConta.Conta?.CodigoContabil.ToStringEmptyWhenNull())
          .ComLancamentoGerencial(
             LancamentoGerencial.Criar()
              .ComDebito(movimentoConta.CreditoDebito is Debito)
              .ComCentroCusto(movimentoConta.CentroCustoCodigo)
              .ComValor(movimentoConta.CreditoDebito.ValorEditavel)
           )
       );

      return _arquivoQuestorContabil.ComLancamentoContabil(listLancamentos.ToListEmptyWhenNull());
    }

    /// <summary>
    /// The next GetInstance runs the private constructor again and starts from a new
    /// ArquivoQuestorContabil.
    /// </summary>
    public virtual void Dispose() {
      _arquivoQuestorContabil = null;
      _arquivoQuestorContabilBuilder = null;
    }
  }
}
