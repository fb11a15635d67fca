/*
 * Add-group screen view model that binds GrupoDto, GrupoViewModel and IGrupoModuleService to the
 * shared add base, passing the injected service through unchanged.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using Otus.Infraestrutura.ViewModels;

    public class GrupoFichaAdicionarViewModel : FichaBaseAdicionar<GrupoDto, GrupoViewModel, IGrupoModuleService>
    {
        public GrupoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
