/*
 * Holds the search filters (a date range and a PBM type) and the selectable transaction rows for
 * the PBM screen, and computes the sum of the selected rows' transfer amounts. Each row added to
 * Itens gets a PropertyChanged handler that re-raises Total, and that handler is removed when the
 * row leaves the list. ProjectedAsViewModel sets defaults for the current month and fills the type
 * list. Adicionar replaces the rows with search results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class TransacaoPbmViewModel : ViewModelDtoBase<TransacaoPbmDto>, IViewModelPrincipal
    {
        private readonly CompositeDisposable _disposable;

        /// <summary>
        /// Leaves Itens, _disposable and SelecionarTodosCommand unset, so members that use them
        /// need the DTO constructor.
        /// </summary>
        public TransacaoPbmViewModel()
        {
        }

        public TransacaoPbmViewModel(TransacaoPbmDto dto) : base(dto)
        {
            Itens = new Lista<ItemTransacaoPbmViewModel>();

            // The two subscriptions are kept together so that Dispose can end both of them.
            _disposable = new CompositeDisposable
            {
                Itens.WhenAdicionouItem.Subscribe(item => item.PropertyChanged +=ItemOnPropertyChanged),
                Itens.WhenRemoveuItem.Subscribe(item => item.PropertyChanged -= ItemOnPropertyChanged)
            };
            SelecionarTodosCommand = new DelegateCommand(SelecionarTodos);
        }

        /// <summary>
        /// This fires for any property of any row, not only Selecionado, and each time it re-raises
        /// Total.
        /// </summary>
        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Total);
        }

        /// <summary>
        /// Copies the current header flag to every row. Each copy triggers that row's
        /// PropertyChanged, so Total refreshes once per row.
        /// </summary>
        private void SelecionarTodos()
        {
            foreach (var x in Itens.Itens)
            {
                x.Selecionado = Selecionado;
            }
        }
      
        public DateTime DataInicial
        {
            get
            {
                return GetProperty(() => DataInicial);
            }
            set
            {
                SetProperty(() => DataInicial, value);
            }
        }

        public DateTime DataFinal
        {
            get
            {
                return GetProperty(() => DataFinal);
            }
            set
            {
                SetProperty(() => DataFinal, value);
            }
        }

        public Lista<KeyValuePair<string, TipoPbm>> TiposPbm { get; set; }

        public decimal Total
        {
            get
            {
                // An empty list gives zero without walking the rows.
                if (Itens.Numero <= 0) return decimal.Zero;
                // For example, selected rows with ValorRepasse 10.50 and 4.50 give 15.00, and
                // unselected rows add nothing.
                return Itens.Itens.Where(a => a.Selecionado).Sum(a => a.Dto.ValorRepasse);
            }
        }

        public bool Selecionado
        {
            get
            {
                return GetProperty(() => Selecionado);
            }
            set
            {
                SetProperty(() => Selecionado, value);
            }
        }

        public Lista<ItemTransacaoPbmViewModel> Itens { get; set; }
        public void Limpar()
        {
            Itens.Limpar();
            // Raised so that bindings refresh to zero, since Numero is now zero.
            RaisePropertyChanged(() => Total);
        }

        public override void ProjectedAsViewModel()
        {
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // DaysInMonth yields the real last day, for example 30 for a 30-day month or 29 in a
            // leap-year February.
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            var itens = HelperEnum.ObterParDeValores<TipoPbm>();
            TiposPbm = new Lista<KeyValuePair<string, TipoPbm>>();
            TiposPbm.Adicionar(itens);
            // Positions the type list on its first entry so a search has a selected type to read.
            TiposPbm.PosicionarNoPrimeiro();

        }

        public ICommand SelecionarTodosCommand
        {
            get;
            set;
        }

        public override void Dispose()
        {
            _disposable.Dispose();
            Itens.Dispose();
            base.Dispose();
        }

        public void Adicionar(IEnumerable<TransacaoPbmDto> itens)
        {
            Itens.Limpar();
            // The header flag starts true when there are results, which matches the rows since
            // each row starts selected. An empty result gives false.
            Selecionado = itens.Any();
            foreach (TransacaoPbmDto item in itens)
            {
                Itens.Adicionar(new ItemTransacaoPbmViewModel(item));
            }
            Itens.PosicionarNoPrimeiro();
            // Total is raised once after the bulk load so the shown sum matches the new rows.
            RaisePropertyChanged(() => Total);
        }

        public IFormulario CriarFormulario()
        {
            // Builds a new form around the same DTO instance.
            return new TransacaoPbmFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Transações PBM";
        }

        public string ToTituloFicha()
        {
            return "Transação PBM";
        }
    }
}
