/*
 * Main view model for an order's stage control. It holds the order Dto and the report and service
 * dependencies so it can build the stage-control form. Both titles are empty strings and
 * projection does nothing.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensProducao.ViewModels {
  public class ControleEtapaViewModel : ViewModelDtoBase<OrdemProducaoDto>, IViewModelPrincipal {
    private readonly IImpressaoRelatorioService _impressaoRelatorioService;
    private readonly IWService _service;

    public ControleEtapaViewModel(OrdemProducaoDto dto, IImpressaoRelatorioService impressaoRelatorioService, IWService service) : base(dto) {
      _impressaoRelatorioService = impressaoRelatorioService;
      _service = service;
    }

    public override void ProjectedAsViewModel() {
    }

    public string ToTituloLista() {
      return string.Empty;
    }

    public IFormulario CriarFormulario() {
      // Each call builds a new form from the same Dto and services.
      return new ControleEtapaFormulario(Dto, _impressaoRelatorioService, _service);
    }

    public string ToTituloFicha() {
      return string.Empty;
    }
  }
}
