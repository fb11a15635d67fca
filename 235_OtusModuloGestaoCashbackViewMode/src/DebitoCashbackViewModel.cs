/*
 * Lists cashback debits for a date range and prints the grid that shows them. The constructor
 * defaults the range to the current calendar month and wires two commands. Searching does not load
 * data here: it passes the range to the injected callback, and the list is replaced through
 * SetarResultado. The remaining read-only properties feed IViewModelImprimirGrid, which supplies
 * the report title, a subtitle built from the current range, the grid name and the layout file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class DebitoCashbackViewModel : ViewModelDtoBase<IEnumerable<ItemCreditoDebitoCashbackDto>>, IViewModelImprimirGrid
    {
        /// <summary>
        /// The owner supplies this callback and does the actual lookup; this view model only
        /// forwards the chosen range.
        /// </summary>
        private readonly Action<DateTime, DateTime> _obterDebitosCashback;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// Leaves the callback, service, dates and both commands unset, so this instance has
        /// nothing to search or print with.
        /// </summary>
        public DebitoCashbackViewModel() { }
        public DebitoCashbackViewModel(
            Action<DateTime, DateTime> obterDebitosCashback,
            IImpressaoRelatorioService impressaoRelatorioService) : base(null)
        {
            _obterDebitosCashback = obterDebitosCashback;
            _impressaoRelatorioService = impressaoRelatorioService;
            // Day 1 of the current month; together with the next line this spans the whole month.
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // DaysInMonth picks the last day, so in a 30-day month the range is day 1 through day
            // 30.
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        private void Imprimir(object obj)
        {
            // The command parameter may be any object; a non-FrameworkElement becomes null and is
            // still passed on.
            var fe = obj as FrameworkElement;
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, fe, null);
        }

        private void Pesquisar()
        {
            // Dates are not checked here, so a start date after the end date is forwarded
            // unchanged.
            _obterDebitosCashback.Invoke(DataInicial, DataFinal);
        }

        #region Propriedades

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public IEnumerable<ItemCreditoDebitoCashbackDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Returns the same text as TagProperty.
        /// </summary>
        public string NomeGridControl
        {
            get { return "SelecaoDebitosCashback"; }
        }

        /// <summary>
        /// Public entry for results; replacing Itens raises the change notification the bound grid
        /// needs.
        /// </summary>
        public void SetarResultado(IEnumerable<ItemCreditoDebitoCashbackDto> debitosCashback)
        {
            Itens = debitosCashback;
        }

        public override void ProjectedAsViewModel()
        {

        }

        #endregion

        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        public string TituloRelatorio
        {
            get { return "Débitos de cashback"; }
        }

        public string SubTituloRelatorio
        {
            // Reads the dates each time it is called, so the printed subtitle always matches the
            // range currently on screen.
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal); }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string TagProperty
        {
            get
            {
                return "SelecaoDebitosCashback";
            }
        }

        public string NomeArquivoLayoutPadrao
        {
            get
            {
                return "Débitos de cashback.xml";
            }
        }
    }
}
