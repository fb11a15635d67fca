/*
 * List screen for RacaAnimalDto records with add, activate and deactivate actions, fed by the
 * injected active and inactive sources, which opens RacaAnimalFichaAdicionarView when adding.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Animais.Views.RacaAnimal;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacaAnimalListaViewModel : ListaEntityAdicionarAtivarDesativar<RacaAnimalDto, RacaAnimalViewModel, IRacaAnimalModuleService, MelriRa.Infrastructure.Crosscutting.Module.RacaAnimal>
    {
        public RacaAnimalListaViewModel(IWService service, ISessao sessao, IEntityAtivos<RacaAnimalDto, IRacaAnimalModuleService> ativos, IEntityInativos<RacaAnimalDto, IRacaAnimalModuleService> inativos)
            : base(service, sessao, typeof(RacaAnimalFichaAdicionarView).Name, ativos, inativos)
        {
            // Pesquisa is cast to PesquisaPaginacao and set to 30 records per page, which relies
            // on the base class having created a paginated search.
            Pesquisa.To<PesquisaPaginacao>().SetarRegistrosPorPagina(30);
        }
    }
}
