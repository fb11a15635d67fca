/*
 * View model for the form that adds a payment. Prism navigation first calls OnParametroInformado,
 * which can turn a prefilled commission parcel into the form's dto and view model, and stores any
 * commission references it receives. Gravar later runs the base save and publishes a
 * GravouParcelaPagamentoComissoesEvent with those references. When no references were supplied,
 * nothing is published.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Resources.Int;
using MelriRa.Infrastructure.Crosscutting.Resources.String;
using MelriRa.Infrastructure.Crosscutting.ViewModels;
using MelriRa.Infrastructure.Crosscutting.ViewModels.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Visitor.Interfaces;
using MelriRa.Infrastructure.DataTransferObject.Class.FinanceirosModuleDTO;
using MelriRa.Presentation.Mvvm.Windows.Notifications;
using MelriRa.Presentation.Mvvm.Windows.WindowServices;
using MelriRa.Presentation.Mvvm.Windows.WindowServices.Definitions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoFichaAdicionarViewModel : FichaBaseAdicionar<PagamentoDto, PagamentoViewModel, IPagamentoModuleService>
    {
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Set on every navigation; stays null when the parameter is absent or is not a string
        /// sequence.
        /// </summary>
        private IEnumerable<string> _comissoesReferencias;

        public PagamentoFichaAdicionarViewModel(IWService service, IEventPublisher eventPublisher) : base(service)
        {
            _eventPublisher = eventPublisher;
        }

        protected override Task Gravar()
        {
            // The base save task is kept and returned unchanged, and the event below is published
            // without awaiting it.
            var x = base.Gravar();

            // A null or empty reference list publishes no event.
            if (_comissoesReferencias.IsNotNull() && !_comissoesReferencias.IsEmpty())
            {
                _eventPublisher.Publish(new GravouParcelaPagamentoComissoesEvent(_comissoesReferencias));
            }

            return x;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var gerarParcelas = navigationParameters["GerarParcelaPagarComissao"] as PagamentoDto;

            _comissoesReferencias = navigationParameters["ComissoesReferencias"] as IEnumerable<string>;

            var dto = navigationParameters["dto"] as PagamentoDto;

            // The prefilled parcel is used only when the caller sent no explicit dto; a supplied
            // dto takes precedence.
            if (gerarParcelas.IsNotNull() && dto.IsNull())
            {
                navigationParameters.Add("dto", gerarParcelas);

                // Builds the view model with the parcel as its constructor argument; the as-cast
                // leaves null if the result is not a PagamentoViewModel.
                var viewModel = Activator.CreateInstance(typeof(PagamentoViewModel), gerarParcelas) as PagamentoViewModel;

                if (viewModel != null)
                {
                    viewModel.ComissoesReferencias = _comissoesReferencias;

                    // Stored under the key "PagamentoViewModel", the type's name.
                    navigationParameters.Add(typeof(PagamentoViewModel).Name, viewModel);
                }
            }

            // Runs last so the base handler sees the dto and view model entries added above.
            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
