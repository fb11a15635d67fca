/*
 * Registers this module's screens for Prism region navigation in the Unity container when Prism
 * calls Initialize. The module attribute loads it on demand, and the dependency attributes make
 * Prism load PessoaModulo and MovimentacaoModulo first. Most views are registered by type alone.
 * The correction-letter list view model is the exception: its constructor arguments are resolved
 * from the container during Initialize.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao;
using Otus.Modulo.ConhecimentosTransporteEletronico.Views;
using Otus.Modulo.ConhecimentosTransporteEletronico.Views.CartasCorrecao;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Views.ObservacoesDadosAdicionais;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ConhecimentosTransporteEletronico
{
    [Module(ModuleName = "ConhecimentoTransporteEletronicoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("MovimentacaoModulo")]

    public class ConhecimentoTransporteEletronicoModulo : IModule
    {
        /// <summary>
        /// Container received through Prism's constructor injection and kept for use in Initialize.
        /// </summary>
        private readonly IUnityContainer _container;

        public ConhecimentoTransporteEletronicoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            #region REGIÃO NAVEGAÇÃO FICHA

            _container.RegisterTypeForNavigation<InformacaoSeguroFichaView>();
            _container.RegisterTypeForNavigation<InformacaoDocumentoReferenciadoFichaView>();
            _container.RegisterTypeForNavigation<ConhecimentosTransporteEletronicoView>();
            _container.RegisterTypeForNavigation<ConhecimentoTransporteEletronicoListaView>();
            _container.RegisterTypeForNavigation<ConhecimentoTransporteEletronicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ConhecimentoTransporteEletronicoFichaAtualizarView>();

            #region CONHECIMENTO TRANSPORTE ELETRÔNICO CARTA DE CORREÇÃO

            // The four arguments are resolved once, here, so each CartaCorrecaoCTeListaViewModel
            // Unity builds gets these same objects. The two option objects are looked up by the
            // names "EntityAtivosTextoReferencia" and "EntityInativosTextoReferencia". Those named
            // registrations, plus ISessao and IWService, must already be in the container when
            // this runs, or Resolve throws and module initialization fails.
            _container.RegisterType<CartaCorrecaoCTeListaViewModel>(new InjectionConstructor(
                _container.Resolve<ISessao>(),
                _container.Resolve<Infraestrutura.ViewModels.Options.IEntityAtivos<MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico.CartaCorrecaoCTeDto, MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo.IConhecimentoTransporteEletronicoModuleService>>("EntityAtivosTextoReferencia"),
                _container.Resolve<Infraestrutura.ViewModels.Options.IEntityInativos<MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico.CartaCorrecaoCTeDto, MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo.IConhecimentoTransporteEletronicoModuleService>>("EntityInativosTextoReferencia"),
                _container.Resolve<MelriRa.Infrastructure.Crosscutting.Interfaces.IWService>()
                ));

            // Registered after the view model above, so navigating to this view can rely on the
            // constructor setup being in place.
            _container.RegisterTypeForNavigation<CartaCorrecaoCTeListaView>();
            _container.RegisterTypeForNavigation<CartaCorrecaoCTeFichaView>();

            #endregion

            #region REGIÃO OBSERVAÇÕES DADOS ADICIONAIS

            // Registers the shared observation and additional-data screens from the infrastructure
            // library so that this module can navigate to them.
            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalListaView>();
            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalFichaAtualizarView>();

            #endregion
            #endregion
        }
    }
}
