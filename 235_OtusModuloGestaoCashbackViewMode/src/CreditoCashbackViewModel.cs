/*
 * Backs the credits search-and-print screen by holding a date range, the result list and the
 * printing metadata. Pesquisar does not query anything itself: it calls the date-range delegate
 * given at construction, and the caller later pushes the rows back through SetarResultado, which
 * replaces Itens. Imprimir hands this object, as IViewModelImprimirGrid, to the print service,
 * which reads the title, subtitle, orientation, tag and layout file name from the properties
 * below. The commands are only created by the constructor that takes the delegate and the print
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
public class CreditoCashbackViewModel : ViewModelDtoBase<IEnumerable<ItemCreditoDebitoCashbackDto>>, IViewModelImprimirGrid
    {
        #region Atributos
        private readonly Action<DateTime, DateTime> _obterCreditosCashback;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        #endregion

        #region Construtores

        public CreditoCashbackViewModel()
        {
        }

        /// <summary>
        /// The range defaults to the whole current month, from day 1 to the month's last day, so a
        /// 30-day month gives days 1 to 30.
        /// </summary>
        public CreditoCashbackViewModel(Action<DateTime, DateTime> obterCreditosCashback, IImpressaoRelatorioService impressaoRelatorioService) : base(null)
        {
            _obterCreditosCashback = obterCreditosCashback;
            _impressaoRelatorioService = impressaoRelatorioService;
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // DaysInMonth makes the end date follow month length and leap years instead of a fixed
            // day.
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
            PesquisarCommand = new DelegateCommand(Pesquisar);
        }
        #endregion

        #region Métodos

        /// <summary>
        /// The command parameter is cast with "as", so anything that is not a FrameworkElement
        /// reaches the print service as null.
        /// </summary>
        private void Imprimir(object obj)
        {
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as System.Windows.FrameworkElement);
        }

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
        /// Sends the current range as it is, with no check that DataInicial precedes DataFinal.
        /// </summary>
        private void Pesquisar()
        {
            _obterCreditosCashback(DataInicial, DataFinal);
        }

        /// <summary>
        /// Assigning through SetProperty raises change notification, so a bound grid picks up the
        /// new rows.
        /// </summary>
        public void SetarResultado(IEnumerable<ItemCreditoDebitoCashbackDto> creditosCashback)
        {
            Itens = creditosCashback;
        }

        public override void ProjectedAsViewModel()
        {
        }

        public string TituloRelatorio
        {
            get { return "Créditos de cashback"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // The subtitle is computed on each read, so a printed report shows whatever range
                // is set when it is printed.
                return $"Data inicial: {DataInicial:dd/MM/yyyy}  -  Data final: {DataFinal:dd/MM/yyyy}";
            }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string TagProperty
        {
            get { return "SelecaoCreditosCashback"; }
        }

        public string NomeArquivoLayoutPadrao
        {
            get { return "Créditos de cashback.xml"; }
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        #endregion
    }
}
