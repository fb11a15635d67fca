/*
 * List view model over NCMNBSDto rows whose items are wrapped as NCMNBSViewModel and served
 * through INBSModuleService. It passes the session, the active-entity source and the
 * NCMNBSFichaAtualizarView name to ListaHybridObject.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using Infraestrutura.Interfaces;
    using Infraestrutura.ViewModels;
    using Infraestrutura.ViewModels.Options;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using Views;

    public class NBSListaViewModel : ListaHybridObject<NCMNBSDto, NCMNBSViewModel, INBSModuleService, NCMNBS>
    {
        /// <summary>
        /// typeof(...).Name yields "NCMNBSFichaAtualizarView", the same name under which the module
        /// registers that view.
        /// </summary>
        public NBSListaViewModel(ISessao sessao, IEntityAtivos<NCMNBSDto, INBSModuleService> ativos) : base(sessao, typeof(NCMNBSFichaAtualizarView).Name, ativos)
        {
        }
    }
}
