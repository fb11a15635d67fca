/*
 * List screen for Box records with add, activate and deactivate, built on the generic list base
 * with the Box DTO, view model, service and Box types.
 */
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Boxes.Views;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxListaViewModel : ListaEntityAdicionarAtivarDesativar<BoxDto, BoxViewModel, IBoxModuleService, Box>
    {
        public BoxListaViewModel(IWService service, ISessao sessao, IEntityAtivos<BoxDto, IBoxModuleService> ativos, IEntityInativos<BoxDto, IBoxModuleService> inativos)
            : base(service, sessao, typeof(BoxFichaAdicionarView).Name, ativos, inativos)
        {
        }
    }
}
