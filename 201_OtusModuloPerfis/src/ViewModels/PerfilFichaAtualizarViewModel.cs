/*
 * Binds FichaBaseAtualizar to PerfilDto, PerfilViewModel and IPerfilModuleService and passes the
 * injected service through; all behaviour comes from the base.
 */
namespace Otus.Modulo.Perfis.ViewModels
{
    #region using

    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
    using Infraestrutura.ViewModels;
    #endregion

    public class PerfilFichaAtualizarViewModel : FichaBaseAtualizar<PerfilDto, PerfilViewModel, IPerfilModuleService>
    {
        public PerfilFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
