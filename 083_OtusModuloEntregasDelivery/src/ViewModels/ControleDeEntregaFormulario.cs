/*
 * Builds the delivery control form with a deliveries tab and a maps tab, each wrapping a view
 * model created once in the constructor. CriarViewModels must run before AdicionarAbas, because
 * the tabs are built from _entregas and _mapas. Switching to the maps tab reloads the deliveries
 * it shows, and Dispose removes that tab-change handler.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using MelriRa.Application.Main.Dto.Cadastros.Enderecos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class ControleDeEntregaFormulario : Formulario
    {
        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IEventPublisher _eventPublisher;
        private readonly INotificacao _notificacao;
        private MapasViewModel _mapas;
        private EntregasViewModel _entregas;

        public ControleDeEntregaFormulario(IWService service, ISessaoService sessaoService, IImpressoraNaoFiscalService impressoraNaoFiscalService, 
            IEventPublisher eventPublisher, INotificacao notificacao)
        {
            _service = service;
            _sessaoService = sessaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _eventPublisher = eventPublisher;
            _notificacao = notificacao;

            CriarViewModels();
            AdicionarAbas();
        }

        private void CriarViewModels()
        {
            // The deliveries view model gets every injected service, while the maps view model
            // needs none.
            _entregas = new EntregasViewModel(_service, _impressoraNaoFiscalService, _sessaoService, _eventPublisher, _notificacao);
            _mapas = new MapasViewModel();

            AlterouAbaSelecionadaEvent += OnAlterouAbaSelecionadaEvent;
        }

        /// <summary>
        /// Only the maps tab triggers work here, and its list is reloaded on every visit; this
        /// async void handler runs without being awaited by whoever raised the event.
        /// </summary>
        private async void OnAlterouAbaSelecionadaEvent(object sender, IAbaViewModelBase abaViewModelBase)
        {
            if (abaViewModelBase.Is<MapasAbaViewModel>())
            {
                await _mapas.AtualizarListaEntregas();
            }
        }

        private void AdicionarAbas()
        {
            AdicionarProjetarAbas(new EntregasAbaViewModel(_entregas));
            AdicionarProjetarAbas(new MapasAbaViewModel(_mapas));
        }

        public override void Dispose()
        {
            AlterouAbaSelecionadaEvent -= OnAlterouAbaSelecionadaEvent;

            base.Dispose();
        }
    }
}
