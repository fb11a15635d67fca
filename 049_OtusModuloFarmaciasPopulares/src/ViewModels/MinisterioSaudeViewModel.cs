/*
 * Holds the subsidy screen's state: a date range, a list of row view models and a header check.
 * Row selection feeds Total. Each row added to Itens is subscribed to, so any row property change
 * raises Total again, and removal unhooks it. Adicionar replaces the rows with search results, and
 * CriarFormulario builds the form that displays this state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Nls;
using Otus.Infraestrutura.ViewModels;
using Prism.Modularity;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class MinisterioSaudeViewModel : ViewModelDtoBase<MinisterioSaude>, IViewModelPrincipal
    {
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Creates no list, subscriptions or command; only the dto constructor sets these up.
        /// </summary>
        public MinisterioSaudeViewModel() { }
        public MinisterioSaudeViewModel(MinisterioSaude dto) : base(dto)
        {
            Itens = new Lista<ItemMinisterioSaudeViewModel>();
            var composite = new CompositeDisposable();
            // Hooking each added row is what keeps Total current when a single row is toggled.
            composite.Add(Itens.WhenAdicionouItem.Subscribe(item => item.PropertyChanged += ItemOnPropertyChanged));
            // Unhooking on removal stops rows that have been removed from raising Total.
            composite.Add(Itens.WhenRemoveuItem.Subscribe(item => item.PropertyChanged -= ItemOnPropertyChanged));
            _disposable = composite;
            SelecionarTodosCommand = new DelegateCommand(SelecionarTodos);
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Total);
        }

        private void SelecionarTodos()
        {
            // Copies the header check to every row; for example, clearing the header unchecks all
            // rows.
            foreach (var item in Itens.Itens)
                item.Selecionado = Selecionado;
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
        /// <summary>
        /// Zero when the list is empty, otherwise the sum of Valor over selected rows only; rows of
        /// 10, 20 and 5 with the first and third selected give 15.
        /// </summary>
        public decimal Total { get { return Itens.Numero <= 0 ? decimal.Zero : Itens.Itens.Where(a => a.Selecionado).Sum(a => a.Dto.Valor); } }
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }
        public Lista<ItemMinisterioSaudeViewModel> Itens { get; set; }
        public void Limpar()
        {
            Itens.Limpar();
            RaisePropertyChanged(() => Total);
        }
        public override void ProjectedAsViewModel()
        {
            // The default range is the whole current month: day 1 through the month's last day,
            // for example 29 in a leap-year February.
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
        }
        public string ToTituloLista()
        {
            return string.Empty;
        }
        public IFormulario CriarFormulario()
        {
            return new MinisterioSaudeFormulario(Dto);
        }
        public string ToTituloFicha()
        {
            return "Subsídios";
        }
        public ICommand SelecionarTodosCommand { get; set; }

        /// <summary>
        /// Subscriptions are released before the list is disposed, then the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            _disposable.Dispose();
            Itens.Dispose();
            base.Dispose();
        }
        public void Adicionar(IEnumerable<MinisterioSaudeDto> itens)
        {
            Itens.Limpar();
            // The header starts checked whenever there are results, matching the rows, which each
            // start selected.
            Selecionado = itens.Any();
            foreach (var item in itens)
            {
                Itens.Adicionar(new ItemMinisterioSaudeViewModel(item));
            }
            // Positions the list on its first row, then Total is raised once for the whole load.
            Itens.PosicionarNoPrimeiro();
            RaisePropertyChanged(() => Total);
        }
    }
}
