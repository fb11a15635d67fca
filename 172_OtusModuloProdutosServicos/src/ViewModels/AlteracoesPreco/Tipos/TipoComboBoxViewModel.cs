/*
 * Combo box of calculation types that swaps in the matching form. Setting Selecionado builds a new
 * PercentualViewModel or CalculoPrecoVendaViewModel, shares the stored service and callback with
 * it, and exposes it as ViewModel. Selection events from the list feed Selecionado through
 * OnAlterouItemSelecionadoEvent. The constructor fills both options, positions on the first, and
 * applies it directly, so ViewModel already exists before the event is subscribed.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Tipos
{
    public class TipoComboBoxViewModel : Lista<Tipo>
    {
        private readonly IWService _service;
        private readonly Action<ItensViewModel> _callback;

        public TipoComboBoxViewModel(IWService service, Action<ItensViewModel> callback)
        {
            _service = service;
            _callback = callback;
            Adicionar(new Percentual());
            Adicionar(new CalculoPrecoVenda());
            PosicionarNoPrimeiro();
            // Called by hand because the handler is subscribed only on the next line, so the first
            // form is not created through the event.
            OnAlterouItemSelecionadoEvent(this, Itens.FirstOrDefault());
            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }

        private void OnAlterouItemSelecionadoEvent(object sender, Tipo tipo)
        {
            Selecionado = tipo;
        }

        public Tipo Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set
            {
                // The form is rebuilt only from the change callback, so setting the same Tipo
                // again keeps the current form.
                SetProperty(() => Selecionado, value, () =>
                {
                    // A new form is created on each change. Percentual maps to
                    // PercentualViewModel, and every other type maps to
                    // CalculoPrecoVendaViewModel.
                    ViewModel = Selecionado.Is<Percentual>() ? (TipoViewModel)new PercentualViewModel(_service, _callback) : new CalculoPrecoVendaViewModel(_service, _callback);
                });
            }
        }

        public TipoViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void Dispose()
        {
            // Unsubscribes before the base cleanup so that no selection change can rebuild a form
            // during disposal.
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
