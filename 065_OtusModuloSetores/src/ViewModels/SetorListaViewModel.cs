/*
 * Sector list view model; listing, adding, activating and deactivating come from the generic base,
 * which receives the service, session and the injected active and inactive sources.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Setores.Views;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetorListaViewModel : ListaEntityAdicionarAtivarDesativar<SetorDto, SetorViewModel, ISetorModuleService, Setor>
    {
        public SetorListaViewModel(
            IWService service, 
            ISessao sessao,
            IEntityAtivos<SetorDto, ISetorModuleService> ativos, 
            IEntityInativos<SetorDto, ISetorModuleService> inativos)
            : base(service, sessao, typeof(SetorFichaAdicionarView).Name, ativos, inativos)
        {

        }
    }
}
