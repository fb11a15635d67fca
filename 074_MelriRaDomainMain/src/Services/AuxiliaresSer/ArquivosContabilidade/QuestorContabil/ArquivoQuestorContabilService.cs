/*
 * Generates the lines of a Questor accounting file for one company and date range. GerarArquivo
 * loads the movements through GetContaMovimento and passes them, with the parameters, to the
 * shared ArquivoQuestorContabilBuilder. It then builds and saves the file and returns its
 * ConteudoArquivo. Failures are logged and rethrown, and the builder is disposed in every case, so
 * the next call starts from a new builder and file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.QuestorContabil {

  [DoNotVirtualize]
  public class ArquivoQuestorContabilService : IArquivoQuestorContabilService {
    private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
    private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
    private readonly IRepositoryRead<Conta> _contaRepositoryRead;

    public ArquivoQuestorContabilService(
      IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
      IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
      IRepositoryRead<Conta> contaRepositoryRead
    ) {
      _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
      _planoContaRepositoryRead = planoContaRepositoryRead;
      _contaRepositoryRead = contaRepositoryRead;
    }

    public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros) {
      // GetInstance returns the static builder. Without the reset in the finally block, the next
      // call would reuse the file object from this one.
      var arquivoQuestorContabilBuilder = ArquivoQuestorContabilBuilder.GetInstance();

      try {
        var arquivoQuestorContabil = arquivoQuestorContabilBuilder.ComParametros(parametros)
          .ComMovimentosConta(GetContaMovimento(parametros)).Build().Salvar();
        return arquivoQuestorContabil.ConteudoArquivo;
      }
      catch (Exception ex) {
        LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Questor Contábil.", ex);
        throw;
      }
      finally {
        arquivoQuestorContabilBuilder.Dispose();
      }
    }

    /// <summary>
    /// Loads the plans and accounts for all movements in two batch queries, then fills each
    /// movement from those lists. Build reads PlanoConta.CodigoContabil and Conta, so this filling
    /// must finish before the builder runs.
    /// </summary>
    private IEnumerable<MovimentoConta> GetContaMovimento(ParametrosArquivoContabilidade parametros) {
      // Only active movements of the company given by EmpresaReferencia, between DataInicial and
      // DataFinal.
      var listMovimentoConta = _movimentoContaRepositoryRead.Find(
        MovimentoContaSpecificationEx.PorData(
          EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(parametros.EmpresaReferencia),
          parametros.DataInicial, parametros.DataFinal)
      );

      var codigosPlanoContaMovimento = listMovimentoConta.Select(x => x.PlanoContaCodigo)
        .ToListEmptyWhenNull();

      var listPlanoConta = _planoContaRepositoryRead.GetByListCodigoUnico(codigosPlanoContaMovimento);

      var listConta = _contaRepositoryRead.GetIn(
          x => x.Id, listMovimentoConta.Select(x => x.ContaReferencia)
        )
        .ToListEmptyWhenNull();

      foreach (var movimentoConta in listMovimentoConta) {
        movimentoConta.PreencherPlanoConta(listPlanoConta);
        movimentoConta.PreencherConta(listConta);
      }

      return listMovimentoConta.ToListEmptyWhenNull();
    }
  }
}
