/*
 * Builds the stage-control form for a production order, with one tab per stage of the order. Each
 * stage view model gets four callbacks from this form: one adds a stock tab once every stage is
 * finished, one checks raw-material shortages before a stage starts, one prints a single stage,
 * and one names the first stage not yet started. The stage tabs are also read by the save checks,
 * so the callbacks and the checks look at the same stages. Saving is gated first by a
 * zero-quantity warning and then by a confirmation to finish the order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.OrdensProducao.Reports;

namespace Otus.Modulo.OrdensProducao.ViewModels {
  public class ControleEtapaFormulario : FormularioEntity<OrdemProducaoDto> {
    private readonly IEnumerable<ControleEtapaAbaViewModel> _viewModels;
    private readonly IImpressaoRelatorioService _impressaoRelatorioService;
    private readonly IWService _service;

    public ControleEtapaFormulario(OrdemProducaoDto dto, IImpressaoRelatorioService impressaoRelatorioService, IWService service) : base(dto) {
      _impressaoRelatorioService = impressaoRelatorioService;
      _service = service;
      // The stages become tab view models in the order of dto.Etapas, and that order later drives
      // the tab numbering.
      _viewModels = dto.Etapas.Select(etapa =>
        new ControleEtapaAbaViewModel(new EtapaProducaoViewModel(etapa, AlterouDataHoraFim, PodeIniciarEtapa, ImprimirEtapa, CriarAgendamentoProximaEtapa))
      ).ToListEmptyWhenNull();
      CriarAbas(_viewModels);
    }

    private void AlterouDataHoraFim() {
      // With no stages at all, All returns true, so the stock tab would be added on the first
      // call.
      var dadosOk = _viewModels.Select(x => x.ViewModel).OfType<EtapaProducaoViewModel>().All(x => x.Terminado);
      var estoqueOrdemProducao = Abas.FirstOrDefault(x => x is EstoqueOrdemProducaoAbaViewModel);
      // The lookup for an existing stock tab stops repeated end-time edits from inserting a second
      // stock tab.
      if (dadosOk && estoqueOrdemProducao.IsNull()) {
        InserirProjetarAba(new EstoqueOrdemProducaoAbaViewModel(new EstoqueOrdemProducaoViewModel(Dto, false), "Estoque"), true);
      }
    }

    private Dictionary<long, EtapaProducaoViewModel> CriarAgendamentoProximaEtapa() {
      return new Dictionary<long, EtapaProducaoViewModel> {
        {Dto.Numero, _viewModels.Select(x => x.ViewModel).OfType<EtapaProducaoViewModel>().FirstOrDefault(x => !x.Iniciado)}
      };
    }

    private bool PodeIniciarEtapa(EtapaOrdemProducaoDto etapaOrdemProducaoDto) {
      var permitirProducaoSemMateriaPrima = DadosSistema.ConfiguracaoDto.Industria.PermitirProducaoSemMateriaPrima.Valor;
      // When the system setting allows production without raw materials, the shortage check is
      // skipped entirely.
      if (permitirProducaoSemMateriaPrima) return true;

      // Reloads the order from the service instead of using the in-memory Dto, so the shortage
      // figures are the ones the server holds when the stage is started.
      var dto = ObterDto();
      // Example: items with QuantidadeFalta 2 and 0.5 sum to 2.5, which is above zero and blocks
      // the start.
      var faltaItens = dto.Etapas.FirstOrDefault(x => x.FaseProducaoReferencia.Equals(etapaOrdemProducaoDto.FaseProducaoReferencia)).Itens.Sum(i => i.QuantidadeFalta);
      if (faltaItens > 0) {
        var result = DialogoFactory.MostrarDialogoSimNao("Não foi possível iniciar a etapa de produção. Não há matérias-primas suficientes!\nDeseja imprimir relatório de itens em falta?");
        // Printing the shortage report does not unblock the stage, because both answers end in
        // false.
        if (result != MessageBoxResult.Yes) return false;

        var relatorio = new MateriasPrimasFalta(dto);
        _impressaoRelatorioService.ImprimirRelatorio(relatorio);
        return false;
      }

      return true;
    }

    private OrdemProducaoDto ObterDto() {
      // Reading Result blocks the calling thread until the async service call completes.
      return _service.Canal((IOrdemProducaoModuleService service) => service.ObterOrdemProducaoDtoAsync(Dto.Id)).Result;
    }

    private void ImprimirEtapa(EtapaOrdemProducaoDto etapaOrdemProducao) {
      // The report gets a list holding only the one stage, not every stage of the order.
      var model = new ImpressoControleEtapa(Dto, new List<EtapaOrdemProducaoDto> { etapaOrdemProducao });
      _impressaoRelatorioService.ImprimirRelatorio(model);
    }

    private void CriarAbas(IEnumerable<IAbaViewModelBase> viewModels) {
      AdicionarProjetarAbas(viewModels.ToArray());
      // The condition reduces to !Terminado, so this picks the first unfinished stage, whether it
      // has started or not.
      var primeiroNaoIniciado = _viewModels.FirstOrDefault(x => x.ViewModel is EtapaProducaoViewModel etapa &&
                                                                (!etapa.Terminado && etapa.Iniciado || !etapa.Terminado && !etapa.Iniciado));
      AbaSelecionada = Abas.IndexOf(primeiroNaoIniciado);
    }

    public override void AdicionarProjetarAbas(params IAbaViewModelBase[] abas) {
      AdicionarAbas(abas);
      // Numbering starts at 1 on each call and follows the order passed. For example, three stages
      // get 1, 2 and 3.
      for (short i = 0; i < abas.ToListEmptyWhenNull().Count; i++) {
        abas[i].SetarNumero((short)(i + 1));
        abas[i].ViewModel.ProjectedAsViewModel();
      }
    }

    public bool PodeGravar() {
      // The && short-circuits, so the finish-order question appears only after the zero-quantity
      // check has passed.
      return PodeGravarComQuantidadeZero()
        && PodeTerminarOrdemProducao();
    }

    private bool PodeGravarComQuantidadeZero() {
      // Matches stages that are finished on screen but not concluded in their Dto and that have
      // any raw material with quantity zero. The query is lazy, so Any, Select and FirstOrDefault
      // below each evaluate it again.
      var viewModelsIt = _viewModels.Where(x => x.ViewModel is EtapaProducaoViewModel etapaProducao && etapaProducao.Terminado && !etapaProducao.Dto.Concluida && etapaProducao.MateriaPrimaViewModel.Itens.Itens.Any(i => i.Quantidade == 0m));
      if (!viewModelsIt.Any()) return true;

      var mensagem = string.Join(", ", viewModelsIt.Select(x => x.Titulo));
      var result = DialogoFactory.MostrarDialogoSimNao($"As seguintes etapas possuem matérias-primas sem quantidade informada:\n'{mensagem}'\nDeseja continuar?");
      if (result == MessageBoxResult.Yes) return true;
      // When the user refuses, the tab of the first offending stage is selected so the user lands
      // on it.
      AbaSelecionada = Abas.IndexOf(viewModelsIt.FirstOrDefault());
      return false;
    }

    private bool PodeTerminarOrdemProducao() {
      // While any stage is unfinished, saving goes ahead without asking. Only when every stage is
      // finished is the user asked to confirm ending the order.
      return _viewModels.Select(x => x.ViewModel).OfType<EtapaProducaoViewModel>().All(x => x.Terminado) == false ||
             DialogoFactory.MostrarDialogoSimNao("Deseja terminar a ordem de produção?") == MessageBoxResult.Yes;
    }
  }
}
