/*
 * Registers the module's four views with the Unity container so Prism region navigation can
 * resolve them. The module is marked on demand, so Prism loads it only when it is requested. Prism
 * injects the container through the constructor, and Initialize uses it afterwards.
 */
#region Usings
using Microsoft.Practices.Unity;
using Otus.Modulo.MensagensWhatsappModelo.ViewModels;
using Otus.Modulo.MensagensWhatsappModelo.Views;
using Prism.Modularity;
using Prism.Unity;
#endregion
namespace Otus.Modulo.MensagensWhatsappModelo
{
    [Module(ModuleName = "MensagemWhatsappModeloModulo", OnDemand = true)]
    public class MensagemWhatsappModeloModulo : IModule
    {
        private readonly IUnityContainer _container;
        public MensagemWhatsappModeloModulo(IUnityContainer container)
        {
            _container = container;
        }
        public void Initialize()
        {
            // RegisterTypeForNavigation registers each view under its type name, which is the
            // string the view models pass through nameof.
            _container.RegisterTypeForNavigation<MensagensWhatsappModeloView>();
            _container.RegisterTypeForNavigation<MensagemWhatsappModeloListaView>();
            _container.RegisterTypeForNavigation<MensagemWhatsappModeloFichaAtualizarView>();
            _container.RegisterTypeForNavigation<MensagemWhatsappModeloFichaAdicionarView>();
        }
    }
}
