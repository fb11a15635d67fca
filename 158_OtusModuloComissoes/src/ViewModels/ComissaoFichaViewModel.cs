/*
 * View model for the commission detail screen, with a print command and a command that generates a
 * payable installment. Both commands look up the ComissaoAbaViewModel tab in the current form and
 * hand the work to that tab's ComissaoViewModel. Printing shows a report preview of the selected
 * items. Generating opens the payment screen and subscribes to
 * GravouParcelaPagamentoComissoesEvent, so that a saved payment marks the referenced commissions
 * as paid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Comissoes.Reports;
using Prism.Regions;

namespace Otus.Modulo.Comissoes.ViewModels
{
    public class ComissaoFichaViewModel : FichaBase<ComissaoDto, ComissaoViewModel>
    {
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// The form is built before the commands are created, because their can-execute checks read
        /// Formulario.
        /// </summary>
        public ComissaoFichaViewModel(IWService service, IEventPublisher eventPublisher)
            : base("Manutenção de comissões")
        {
            _service = service;
            _eventPublisher = eventPublisher;
            CriarFormulario(new ComissaoDto());

            GerarParcelaCommand = new DelegateCommand(GerarParcelaPagar, PodeGerarParcelaPagar);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// Enabled only when a form exists and its commission tab's view model reports
        /// PodeImprimir; First throws if the form has no ComissaoAbaViewModel tab.
        /// </summary>
        private bool PodeImprimir()
        {
            if (HelperObject.IsNull(Formulario))
            {
                return false;
            }
            var formulario = Formulario as ComissaoFormulario;
            var aba = formulario.Abas.First(x => x is ComissaoAbaViewModel);
            var viewModel = aba.ViewModel as ComissaoViewModel;
            return HelperObject.IsNotNull(formulario) &&
                HelperObject.IsNotNull(aba) &&
                HelperObject.IsNotNull(viewModel) &&
                viewModel.PodeImprimir;
        }

        private void Imprimir()
        {
            if (HelperObject.IsNull(Formulario))
            {
                return;
            }

            var aba = (Formulario as ComissaoFormulario).Abas.First(x => x is ComissaoAbaViewModel);
            ComissaoViewModel viewModel = aba.ViewModel as ComissaoViewModel;

            // The report gets only the items with Selecionado set, the view model's date range and
            // the key of the selected situation; Processar returns the report, which then opens in
            // a modal preview.
            var relatorio = new RelatorioComissoes(
                viewModel.Comissoes.Itens.Where(x => x.Selecionado),
                viewModel.DataInicial,
                viewModel.DataFinal,
                viewModel.Situacoes.ItemSelecionado.Key).Processar();
            relatorio.ShowPreviewDialog();
        }

        /// <summary>
        /// Uses the same tab lookup as PodeImprimir, gated on PodeGerarParcelaPagar.
        /// </summary>
        private bool PodeGerarParcelaPagar()
        {
            if (HelperObject.IsNull(Formulario))
            {
                return false;
            }

            var formulario = Formulario as ComissaoFormulario;
            var aba = formulario.Abas.First(x => x is ComissaoAbaViewModel);
            var viewModel = aba.ViewModel as ComissaoViewModel;
            return HelperObject.IsNotNull(formulario) &&
                HelperObject.IsNotNull(aba) &&
                HelperObject.IsNotNull(viewModel) &&
                viewModel.PodeGerarParcelaPagar;
        }

        /// <summary>
        /// The commands reach the tab's view model through Formulario.Abas, not this local
        /// instance.
        /// </summary>
        private void CriarFormulario(ComissaoDto dto)
        {
            var viewModel = new ComissaoViewModel(dto, _service);
            Formulario = viewModel.CriarFormulario();
        }

        public ICommand GerarParcelaCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// Holds the event subscription between GerarParcelaPagar and Quitar.
        /// </summary>
        private IDisposable _disposable;

        public void GerarParcelaPagar()
        {
            var aba = (Formulario as ComissaoFormulario).Abas.First(x => x is ComissaoAbaViewModel);
            ComissaoViewModel viewModel = (aba.ViewModel as ComissaoViewModel);
            // The DTO and references come from the same view model that the subscription below
            // captures.
            var pagamentoDto = viewModel.ObterParcelaPagamentoDto();
            var idsComissoes = viewModel.ObterComissoesReferencias();
            NavegarPagamentoFicha(pagamentoDto, idsComissoes);
            
            // Fica no observamento do evento para marcar como quitado
            _disposable = _eventPublisher.GetEvent<GravouParcelaPagamentoComissoesEvent>(x => Quitar(x.ComissoesReferencias, viewModel));
        }

        private void Quitar(IEnumerable<string> comissoesReferencias, ComissaoViewModel viewModel)
        {
            // Releases the subscription taken in GerarParcelaPagar, then marks the commissions
            // named in the event as paid in the captured view model.
            _disposable?.Dispose();
            viewModel.SetarComissoesParaQuitado(comissoesReferencias);
        }

        private void NavegarPagamentoFicha(PagamentoDto dto, IEnumerable<string> idsComissoes)
        {
            // A new GUID is used as ID on every navigation, and the payment DTO and the commission
            // references travel along as parameters.
            var parametros = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "GerarParcelaPagarComissao", dto },
                { "ComissoesReferencias", idsComissoes }
            };
            // The navigation callback ignores its result.
            Navegar("PagamentoFichaAdicionarView", _ =>
            {
                return;
            }, parametros);
        }
    }
}
