/*
 * Supplies the cash-basis financial analysis screen: the view model keeps the report-printing
 * service passed to its constructor and, when CriarFormulario is called, builds a form with one
 * tab whose content is a detail view model given that same service. Dispose releases the form
 * before the base view model's own cleanup.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseFinanceira
{
    public class AnaliseFinanceiraAbaViewModel : AbaViewModelBase
    {
        public AnaliseFinanceiraAbaViewModel(IViewModelBase viewModel)
            : base("ANÁLISE FINANCEIRA", "Regime de caixa", viewModel)
        {
        }
    }

    public class AnaliseFinanceiraViewModel : ViewModelValidationBase, IViewModelDemonstrativoResultado
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        public AnaliseFinanceiraViewModel(IImpressaoRelatorioService impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
        }

        public void CriarFormulario()
        {
            // Each call builds a new form from the stored service and replaces the current value.
            Formulario = new AnaliseFinanceiraFormulario(_impressaoRelatorioService);
        }

        public override void Dispose()
        {
            // The null-conditional skips a form that was never created, and clearing the property
            // afterwards means a second Dispose finds null and does not dispose the same form
            // twice.
            Formulario?.Dispose();
            Formulario = null;

            base.Dispose();
        }
    }

    public class AnaliseFinanceiraFormulario : Formulario
    {
        public AnaliseFinanceiraFormulario(IImpressaoRelatorioService impressaoRelatorioService)
        {
            AdicionarProjetarAbas(
                new AnaliseFinanceiraAbaViewModel(new AnaliseFinanceiraDetalheViewModel(impressaoRelatorioService))
            );
        }
    }
}
