/*
 * Department list view model. The generic base supplies the behaviour, and the constructor only
 * forwards the service, the session, the active and inactive sources, and the name of the add
 * view.
 */
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Departamentos.Views;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentoListaViewModel :
        ListaEntityAdicionarAtivarDesativar<
            DepartamentoDto,
            DepartamentoViewModel,
            IDepartamentoModuleService,
            MelriRa.Infrastructure.Crosscutting.Module.Departamento>
    {
        /// <summary>
        /// The add view is named by its class name, which matches the key it was registered under
        /// in the module.
        /// </summary>
        public DepartamentoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<DepartamentoDto, IDepartamentoModuleService> ativos, IEntityInativos<DepartamentoDto, IDepartamentoModuleService> inativos)
            : base(service, sessao, nameof(DepartamentoFichaAdicionarView), ativos, inativos)
        {
        }
    }
}
