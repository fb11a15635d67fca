/*
 * Update-form view model. Before the base handles navigation, it makes sure an ObjetoViewModel
 * parameter exists. If an Identificador string was passed, the object is fetched from the service
 * by reference. Otherwise it wraps the passed ObjetoDto.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoFichaAtualizarViewModel : FichaBaseAtualizar<ObjetoDto, ObjetoViewModel, IObjetoModuleService>
    {
        public readonly IWService _service;

        public ObjetoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
            _service = service;
        }

        #region Commands Bind

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            if (navigationParameters["ObjetoViewModel"] == null)
            {
                // This DTO is used only when no identifier is given, and it may be null if none
                // was passed.
                var objetoDto = navigationParameters["ObjetoDto"] as ObjetoDto;
                var identificador = navigationParameters["Identificador"] as string;

                if (!string.IsNullOrEmpty(identificador))
                {
                    // A non-empty identifier wins over any ObjetoDto passed: the object is
                    // reloaded through the service channel with ObterObjetoPorReferencia.
                    objetoDto = _service.Canal<IObjetoModuleService, ObjetoDto>(service => service.ObterObjetoPorReferencia(identificador));
                   
                    navigationParameters.Add("ObjetoViewModel", new ObjetoViewModel(objetoDto));
                }
                else
                    navigationParameters.Add("ObjetoViewModel", new ObjetoViewModel(objetoDto));
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        #endregion Commands Bind
    }
}
