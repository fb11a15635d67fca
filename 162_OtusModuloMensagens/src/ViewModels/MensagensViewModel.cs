/*
 * Hands ModuloBase the injected region manager, the Regioes.ModuloMensagemRegion key, the
 * NotificacaoListaView type name and a new ResolucaoBase; it adds no members of its own.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Mensagens.Views;
using Prism.Regions;

namespace Otus.Modulo.Mensagens.ViewModels
{
    using global::MelriRa.Infrastructure.Crosscutting.Constant;
    using global::MelriRa.Infrastructure.Crosscutting.Mvvm;


    public class MensagensViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(...).Name gives the bare class name without namespace, so renaming
        /// NotificacaoListaView changes the string passed to the base.
        /// </summary>
        public MensagensViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMensagemRegion, typeof(NotificacaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
