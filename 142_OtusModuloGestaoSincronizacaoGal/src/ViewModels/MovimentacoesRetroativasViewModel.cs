/*
 * Holds the date range for generating retroactive movements and checks it before passing it to the
 * action supplied by the form. The range defaults to the first day of the current month through
 * today.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class MovimentacoesRetroativasViewModel : ViewModelDtoBase<VendaSincronizacaoGalsazaProDto>
    {
        private readonly Action<DateTime, DateTime> _gerarRetroativas;

        /// <summary>
        /// With this constructor no action or command is set.
        /// </summary>
        public MovimentacoesRetroativasViewModel()
        {
        }

        public MovimentacoesRetroativasViewModel(Action<DateTime, DateTime> gerarRetroativas) : base(null)
        {
            _gerarRetroativas = gerarRetroativas;
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DataFinal = DateTime.Now.Date;
            GerarCommand = new DelegateCommand(Gerar);
        }

        void Gerar()
        {
            // Ranges with the end before the start are rejected with a dialog, and the action is
            // not called.
            if (DataFinal.Date < DataInicial.Date)
            {
                DialogoFactory.MostrarDialogoConfirma("A data final não pode ser menor que a data inicial.", false, HorizontalAlignment.Center);
                return;
            }

            // At most one calendar month is allowed: a start on the 15th permits an end up to the
            // 15th of the next month, while the 16th is rejected.
            if (DataInicial.Date.AddMonths(1) < DataFinal.Date)
            {
                DialogoFactory.MostrarDialogoConfirma("O período informado não pode ser maior que 1 mês.", false, HorizontalAlignment.Center);
                return;
            }

            _gerarRetroativas(DataInicial, DataFinal);
        }

        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            set => SetProperty(() => DataInicial, value);
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value);
        }

        public ICommand GerarCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
