/*
 * List view model for custom types, built from the generic ListaEntityAdicionarAtivarDesativar
 * base with the DTO, the row view model, the service contract and the Module.TipoPersonalizado
 * type as type arguments.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TiposPersonalizado.Views;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Module;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoPersonalizadoListaViewModel : ListaEntityAdicionarAtivarDesativar<TipoPersonalizadoDto, TipoPersonalizadoViewModel, ITipoPersonalizadoModuleService, MelriRa.Infrastructure.Crosscutting.Module.TipoPersonalizado>
    {
        /// <summary>
        /// The add view's type name is passed as the navigation target, which matches the key that
        /// RegisterTypeForNavigation uses by default, so renaming the view keeps both in step.
        /// </summary>
        public TipoPersonalizadoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<TipoPersonalizadoDto, ITipoPersonalizadoModuleService> ativos, IEntityInativos<TipoPersonalizadoDto, ITipoPersonalizadoModuleService> inativos) : base(service, sessao, typeof(TipoPersonalizadoFichaAdicionarView).Name, ativos, inativos)
        {
        }
    }
}
