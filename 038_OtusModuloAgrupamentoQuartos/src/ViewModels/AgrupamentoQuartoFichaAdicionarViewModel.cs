/*
 * Ficha view model for creating a room grouping. Before the base handler runs, it makes sure the
 * navigation parameters hold an AgrupamentoQuartoViewModel. On save, it sends the form's DTO
 * through the WCF channel to AdicionarAsync. The saved entity then goes to the selection callback
 * and back to the caller.
 */
using System.Threading.Tasks;
using Otus.Infraestrutura.ViewModels.FichaEntity;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentoQuartoFichaAdicionarViewModel : AgrupamentoQuartoFichaViewModel
    {
        private AgrupamentoQuartoViewModel _viewModel;
        private readonly IWService _service;

        public AgrupamentoQuartoFichaAdicionarViewModel(IWService service) : base("Inclusão: ")
        {
            _service = service;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as cast yields null when the value is absent or of another type, and the field
            // keeps that null.
            _viewModel = navigationParameters["AgrupamentoQuartoViewModel"] as AgrupamentoQuartoViewModel;

            if (_viewModel == null)
            {
                // A fresh AgrupamentoQuartoViewModel is added so the base handler always gets one
                // under this key.
                navigationParameters.Add("AgrupamentoQuartoViewModel", new AgrupamentoQuartoViewModel());
            }
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override async Task<AgrupamentoQuartoDto> Persistir(IFormularioEntity formulario)
        {
            var entidade = await _service
                .Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(
                    service => service.AdicionarAsync(formulario?.ToDto<AgrupamentoQuartoDto>()));

            // The callback, when set, gets the saved entity before it is returned.
            SelecaoNavigateParameterCallBack?.CallBack(entidade);
            return entidade;
        }
    }
}
