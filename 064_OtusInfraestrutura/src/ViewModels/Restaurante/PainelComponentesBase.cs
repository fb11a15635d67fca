/*
 * Holds shared state for the components panel. SelecionouItemCardapio fills Componentes with new
 * ItemComponenteViewModel wrappers built from each Dto in the chosen item's Componentes, then
 * positions on the first. SelecionarCommand calls Selecionar on a component, and F2Command calls
 * Confirmar, which is empty here and overridden in PainelComponentes<T>.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public abstract class PainelComponentesBase : UpdateViewBindableBase, IPainel
    {
        protected readonly Seletor<IPainel> Seletor;
        protected readonly IEventPublisher EventPublisher;

        public ItemCardapioViewModel ItemCardapioViewModel { get; protected set; }

        public Lista<ItemComponenteViewModel> Componentes
        {
            // Kept behind GetProperty/SetProperty so that replacing the list notifies the view.
            get => GetProperty(() => Componentes);
            set => SetProperty(() => Componentes, value);
        }

        public ICommand<ItemAdicionalSelecionadoViewModel> RemoverAdicionalCommand { get; set; }
        public ICommand F2Command { get; set; }
        public ICommand<ItemComponenteViewModel> SelecionarCommand { get; set; }

        protected PainelComponentesBase(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            EventPublisher = eventPublisher;
            Componentes = new Lista<ItemComponenteViewModel>();
            F2Command = new DelegateCommand(Confirmar);
            // Can-execute comes from PodeSelecionar, so only optional components respond.
            SelecionarCommand = new DelegateCommand<ItemComponenteViewModel>(Selecionar, PodeSelecionar);
        }

        private bool PodeSelecionar(ItemComponenteViewModel arg)
        {
            // Null and non-optional components are rejected, so mandatory components cannot be
            // selected from this panel.
            return HelperObject.IsNotNull(arg) && arg.Opcional;
        }

        private void Selecionar(ItemComponenteViewModel obj)
        {
            obj.Selecionar();
        }

        protected virtual void Confirmar()
        {
        }

        public void SelecionouItemCardapio(ItemCardapioViewModel itemCardapioViewModel)
        {
            this.ItemCardapioViewModel = itemCardapioViewModel;

            Componentes.Limpar();
            // The panel works on fresh wrappers, so marks set here live on these objects and are
            // handed to the item by the subclass's Confirmar.
            Componentes.Adicionar(this.ItemCardapioViewModel.Componentes.Itens.Select(item => new ItemComponenteViewModel(item.Dto)));
            Componentes.PosicionarNoPrimeiro();
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return false;
        }
    }
}
