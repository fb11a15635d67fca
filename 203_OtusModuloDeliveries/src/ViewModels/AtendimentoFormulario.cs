/*
 * Wraps an order form as the inner form of a multi-tab record screen and mirrors the inner form's
 * validation result into this wrapper's Valido property. The constructor builds the inner form
 * from the injected services and subscribes to its ValidouEvent. Dispose undoes that link before
 * the inner form and the base are released.
 */
using DevExpress.Mvvm.POCO;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Deliveries.ViewModels.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IdentificacaoChamada;

namespace Otus.Modulo.Deliveries.ViewModels
{
    public class AtendimentoFormulario : FichaMultiAbaFormularioBaseViewModel
    {
        #region Construtores

        public AtendimentoFormulario(IWService service,
                                     NavigationBase navigation,
                                     INotificacao notificacao,
                                     IIdentificadorDeChamadaService identificadorDeChamadaService,
                                     IInteracaoBarraTarrefaService interacaoBarraTarrefaService,
                                     IAutenticacaoService autenticacaoService,
                                     IBalancaService balancaService)
        {            
            // The inner form is always a PedidosFormulario, so the casts below and in Dispose rely
            // on Formulario not being replaced with another type.
            Formulario = new PedidosFormulario(service, navigation, notificacao, identificadorDeChamadaService, interacaoBarraTarrefaService, autenticacaoService, balancaService);
            ((PedidosFormulario)Formulario).ValidouEvent += OnValidouEvent;
        }

        #endregion

        #region Métodos
        
        private void OnValidouEvent(object sender, bool b)
        {
            // Each validation result from the inner form overwrites Valido, so the wrapper's state
            // always matches the latest event.
            Valido = b;
        }
        #endregion

        #region Propriedades
        public override string Titulo
        {
            get { return "ATENDIMENTOS"; }
        }

        public override string Descricao
        {
            get { return "Identificação do cliente/Ligação"; }
        }
        public override string DescricaoAtalho
        {
            get { return "Ctrl+1"; }
        }

        /// <summary>
        /// Overridden so the value goes through the base's GetProperty/SetProperty store, letting
        /// bindings see changes raised by OnValidouEvent.
        /// </summary>
        public override bool Valido
        {
            get => GetProperty(() => Valido);
            set => SetProperty(() => Valido, value);
        }

        #endregion

        #region Destrutores
        
        /// <summary>
        /// Unsubscribing first detaches this wrapper from the inner form's event, so the disposed
        /// inner form no longer holds a delegate pointing back here.
        /// </summary>
        public override void Dispose()
        {
            ((PedidosFormulario)Formulario).ValidouEvent -= OnValidouEvent;
            ((PedidosFormulario)Formulario).Dispose();
            base.Dispose();            
        }

        #endregion
    }
}
