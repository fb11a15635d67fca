/*
 * Screen-level view model that owns a BalanceteFormulario with one tab per balance type and
 * exposes a print command for the selected tab. CriarFormulario builds the form from the injected
 * session and service. Printing passes the selected tab's view model to the injected report
 * service, which produces the report from it.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Input;

using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;

namespace Otus.Modulo.Balancetes.ViewModels
{
    public class BalanceteFichaViewModel : FichaBase<BalanceteBaseDto, BalanceteViewModel>
    {
        private readonly ISessao _sessao;
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;


        public BalanceteFichaViewModel(ISessao sessao, IWService service, IImpressaoRelatorioService impressaoRelatorioService)
            : base("Balancetes")
        {
            this._sessao = sessao;
            this._service = service;
            this._impressaoRelatorioService = impressaoRelatorioService;

            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// Enabled only when a form exists and its selected tab's view model can produce a report.
        /// A null Formulario makes the is-test false rather than throwing.
        /// </summary>
        private bool PodeImprimir()
        {
            return (Formulario?.To<Formulario>().ViewModelAbaSelecionada is IViewModelItemImprimirRelatorio);
        }

        /// <summary>
        /// Relies on PodeImprimir having passed, so Formulario is not null-checked here and the
        /// cast yields a report-capable tab.
        /// </summary>
        private void Imprimir()
        {
            var abaSelecionada = Formulario.To<Formulario>().ViewModelAbaSelecionada;
            _impressaoRelatorioService.ImprimirRelatorio(abaSelecionada as IViewModelItemImprimirRelatorio);
        }

        public ICommand ImprimirCommand { get; set; }

        protected override void CriarFormulario()
        {
            Formulario = new BalanceteFormulario(_sessao, _service);
        }
    }
}
