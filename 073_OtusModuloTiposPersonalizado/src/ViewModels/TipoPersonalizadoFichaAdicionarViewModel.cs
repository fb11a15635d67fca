/*
 * Add-record view model whose behaviour comes from the generic base, typed by the DTO, the editing
 * view model and the service contract; it only forwards the injected IWService.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoPersonalizadoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<TipoPersonalizadoDto, TipoPersonalizadoViewModel, ITipoPersonalizadoModuleService>
    {
        public TipoPersonalizadoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
