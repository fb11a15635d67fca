/*
 * Main delivery form window: it keeps the services it receives, builds the delivery editing form
 * from an empty EntregaDeliveryDto, and offers a minimize that navigates the work region back to
 * the initial view, while maximize is never enabled. Its colour comes from the saved colour
 * settings, with a fixed fallback code when none are loaded. Closing skips the close confirmation,
 * and disposal publishes an event about the logo before base cleanup.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows.Input;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class EntregasDeliveryFichaPrincipalViewModel : FichaBase<EntregaDeliveryDto, EntregaViewModel>
    {
        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IEventPublisher _eventPublisher;
        private readonly INotificacao _notificacao;

        public EntregasDeliveryFichaPrincipalViewModel(IWService service,
                                                       ISessaoService sessaoService,
                                                       IImpressoraNaoFiscalService impressoraNaoFiscalService,
                                                       IEventPublisher eventPublisher,
                                                       INotificacao notificacao)
            : base("Entregas Delivery")
        {
            _service = service;
            _sessaoService = sessaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _eventPublisher = eventPublisher;
            _notificacao = notificacao;

            // Runs after all fields are assigned, because CriarFormulario passes them into the new
            // EntregaViewModel.
            CriarFormulario(new EntregaDeliveryDto());

            MinimizarCommand = new DelegateCommand(Minimizar);
            // The can-execute check always returns false, so this command never runs.
            MaximizarCommand = new DelegateCommand(null, canExecuteMethod: () => false);

            var configCores = ConfiguracaoCores.Carregar();

            // The chosen code goes through CorSaida, and its Codigo is the value that gets bound.
            Cor = new CorSaida(configCores.IsNull() ? "#015e81" : configCores.CodigoCorSaidas).Codigo;
        }

        public string Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        private void Minimizar()
        {
            // Uses the shared navigation parameters; the navigation result callback ignores the
            // outcome.
            NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate("IniciaisView", result => { }, Parameters);
        }

        public override void Dispose()
        {
            _eventPublisher.Publish(new OcultarLogo(false));
            base.Dispose();
        }

        public override void FecharView()
        {
            DisableConfirmOnClose();

            base.FecharView();
        }

        private void CriarFormulario(EntregaDeliveryDto dto)
        {
            // The form starts with the DTO's deliverer and an empty person list; the value kept is
            // what EntregaViewModel.CriarFormulario returns.
            Formulario = new EntregaViewModel(_service, _sessaoService, _impressoraNaoFiscalService, dto, dto.Entregador, new List<PessoaDto>(), _eventPublisher,_notificacao).CriarFormulario();
        }

        public ICommand MinimizarCommand { get; set; }
        public ICommand MaximizarCommand { get; set; }
    }
}
