/*
 * Supplies the management-statement general analysis screen and a container for the data used to
 * print it. The view model, tab and form follow one pattern: CriarFormulario builds a form with
 * one tab wrapping a detail view model that receives the printing service, and Dispose releases
 * that form. ObjetoImpressaoAnaliseGeral is filled by chaining from Criar through its Com methods.
 * Each of those methods sets one part and returns a fresh copy holding all eight parts set so far.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseGeral
{
    public class AnaliseGeralViewModel : ViewModelValidationBase, IViewModelDemonstrativoResultado
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        public AnaliseGeralViewModel(IImpressaoRelatorioService impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
        }

        public void CriarFormulario()
        {
            // Each call builds a new form from the service kept by the constructor and replaces
            // the current value.
            Formulario = new AnaliseGeralFormulario(_impressaoRelatorioService);
        }

        public override void Dispose()
        {
            // Clearing the property after disposing leaves no disposed form behind in it, so a
            // repeated Dispose skips the form instead of disposing it again.
            Formulario?.Dispose();
            Formulario = null;

            base.Dispose();
        }
    }

    public class AnaliseGeralAbaViewModel : AbaViewModelBase
    {
        public AnaliseGeralAbaViewModel(IViewModelBase viewModel)
            : base("ANÁLISE GERAL", "Demonstrativo gerencial", viewModel)
        {
        }
    }

    public class AnaliseGeralFormulario : Formulario
    {
        public AnaliseGeralFormulario(IImpressaoRelatorioService impressaoRelatorioService)
        {
            AdicionarProjetarAbas(
                new AnaliseGeralAbaViewModel(new AnaliseGeralDetalheViewModel(impressaoRelatorioService))
            );
        }
    }

    /// <summary>
    /// Holds the report's sections: balance-sheet items and account balances, plus summary totals
    /// for costs, operating result, receipts, payments, yearly inventory and total availability.
    /// </summary>
    public class ObjetoImpressaoAnaliseGeral
    {
        public IEnumerable<BalanceteAnualItemDto> BalanceteItens { get; set; }
        public IList<ResumoTotais> CustoLucroMercadorias { get; set; }
        public IList<ResumoTotais> ResultadoOperacional { get; set; }
        public IEnumerable<SaldoContaAnualItemDto> SaldosContas { get; set; }

        public IList<ResumoTotais> Recebimentos { get; set; }
        public IList<ResumoTotais> Pagamentos { get; set; }

        public IList<ResumoTotais> InventarioAnual { get; set; }

        public IList<ResumoTotais> TotalGeralDisponibilidades { get; set; }

        /// <summary>
        /// Because both constructors are private, outside code can only obtain an instance through
        /// Criar.
        /// </summary>
        private ObjetoImpressaoAnaliseGeral()
        {
        }

        /// <summary>
        /// Copies each argument into the matching property; the lists are assigned by reference,
        /// not cloned.
        /// </summary>
        private ObjetoImpressaoAnaliseGeral(IEnumerable<BalanceteAnualItemDto> balanceteItens,
            IList<ResumoTotais> custoLucroMercadorias,
            IList<ResumoTotais> resultadooperacional,
            IEnumerable<SaldoContaAnualItemDto> saldoscontas,
            IList<ResumoTotais> recebimentos,
            IList<ResumoTotais> pagamentos,
            IList<ResumoTotais> inventarioanual,
            IList<ResumoTotais> totalgeraldisponibilidades)
        {
            BalanceteItens = balanceteItens;
            CustoLucroMercadorias = custoLucroMercadorias;
            ResultadoOperacional = resultadooperacional;
            SaldosContas = saldoscontas;
            Recebimentos = recebimentos;
            Pagamentos = pagamentos;
            InventarioAnual = inventarioanual;
            TotalGeralDisponibilidades = totalgeraldisponibilidades;
        }

        /// <summary>
        /// Takes a snapshot of the current eight properties into a new instance, while the
        /// collections stay shared with this one.
        /// </summary>
        protected ObjetoImpressaoAnaliseGeral Build() => new ObjetoImpressaoAnaliseGeral(
            BalanceteItens,
            CustoLucroMercadorias,
            ResultadoOperacional,
            SaldosContas,
            Recebimentos,
            Pagamentos,
            InventarioAnual,
            TotalGeralDisponibilidades);

        /// <summary>
        /// Starts a chain with every part null. For example,
        /// Criar().ComRecebimentos(r).ComPagamentos(p) yields an object with Recebimentos r,
        /// Pagamentos p and the other six parts null.
        /// </summary>
        public static ObjetoImpressaoAnaliseGeral Criar() => new ObjetoImpressaoAnaliseGeral();

        public ObjetoImpressaoAnaliseGeral ComBalanceteItens(IEnumerable<BalanceteAnualItemDto> balanceteItens)
        {
            // Like every Com method, this also sets the value on the instance it is called on, so
            // the previous link in a chain changes too before the Build copy is returned.
            BalanceteItens = balanceteItens;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComCustoLucroMercadorias(IList<ResumoTotais> custoLucroMercadorias)
        {
            CustoLucroMercadorias = custoLucroMercadorias;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComResultadoOperacional(IList<ResumoTotais> resultadoOperacional)
        {
            ResultadoOperacional = resultadoOperacional;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComSaldosContas(IEnumerable<SaldoContaAnualItemDto> saldosContas)
        {
            SaldosContas = saldosContas;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComRecebimentos(IList<ResumoTotais> recebimentos)
        {
            Recebimentos = recebimentos;

            return Build();
        }


        public ObjetoImpressaoAnaliseGeral ComPagamentos(IList<ResumoTotais> pagamentos)
        {
            // Setting a part again later in a chain overwrites it, and only the later value is
            // carried forward.
            Pagamentos = pagamentos;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComInventarioAnual(IList<ResumoTotais> inventarioAnual)
        {
            InventarioAnual = inventarioAnual;

            return Build();
        }

        public ObjetoImpressaoAnaliseGeral ComTotalGeralDisponibilidades(IList<ResumoTotais> totalGeralDisponibilidades)
        {
            // Passing null clears this part, both in this instance and in the returned copy.
            TotalGeralDisponibilidades = totalGeralDisponibilidades;

            return Build();
        }
    }
}
