/*
 * Holds the shared state and commands of the add-ons panel. That state is the current menu item,
 * its available add-ons, the add-ons chosen so far, and an F2 command whose action is left to
 * subclasses. A subclass calls SelecionouItemCardapio to switch items. That call clears earlier
 * choices and exposes the new item's add-on list. AdicionarItemCommand appends chosen entries, and
 * the confirm button label follows whether any are chosen. Load, UnLoad and FecharMethod do
 * nothing, and PodeVoltar always refuses.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public abstract class PainelAdicionaisBase : UpdateViewBindableBase, IPainel
    {
        protected readonly Seletor<IPainel> Seletor;
        protected readonly IEventPublisher EventPublisher;        

        protected PainelAdicionaisBase(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            EventPublisher = eventPublisher;

            // The can-execute predicate blocks a null item, so Adicionar never receives null
            // through this command.
            AdicionarItemCommand = new DelegateCommand<ItemAdicionalViewModel>(Adicionar, item => item.IsNotNull());
            RemoverAdicionalCommand = new DelegateCommand<ItemAdicionalSelecionadoViewModel>(item => {  Selecionados.Remover(item); }, item => item.IsNotNull());
            F2Command = new DelegateCommand(Confirmar);

            // The command lambdas read Selecionados only when executed, so it can be created after
            // them.
            Selecionados = new Lista<ItemAdicionalSelecionadoViewModel>();
        }

        #region P R O P R I E D A D E S

        public Lista<ItemAdicionalViewModel> Adicionais { get; set; }
        public Lista<ItemAdicionalSelecionadoViewModel> Selecionados { get; set; }
        public ItemCardapioViewModel ItemCardapioViewModel { get; protected set; }

        public ICommand<ItemAdicionalViewModel> AdicionarItemCommand { get; set; }
        public ICommand F2Command { get; set; }
        public ICommand<ItemAdicionalSelecionadoViewModel> RemoverAdicionalCommand { get; set; }
        #endregion

        #region M É T O D O S

        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// Always returns false, so this panel never reports that the user can go back.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }

        protected void SelecionouItemCardapio(ItemCardapioViewModel itemCardapioViewModel)
        {
            // Clears choices from the previous menu item so they do not carry over to the new one.
            Selecionados.Limpar();

            ItemCardapioViewModel = itemCardapioViewModel;

            // Shares the menu item's own list instance, so resetting its position here also moves
            // the item's list.
            Adicionais = itemCardapioViewModel.Adicionais;            
            Adicionais.PosicionarNoPrimeiro();
        }

        private void Adicionar(ItemAdicionalViewModel itemAdicionalViewModel)
        {
            // Each call creates a new wrapper with quantity 1 from the given add-on.
            Selecionados.Adicionar(new ItemAdicionalSelecionadoViewModel(itemAdicionalViewModel));

            // The confirm label depends on whether anything is selected, so bindings are told to
            // re-read it after each addition.
            RaisePropertyChanged(() => DescricaoBotaoConfirmar);
        }

        /// <summary>
        /// Shows "Confirmar" once at least one add-on is chosen, and "Pular" while none is.
        /// </summary>
        public string DescricaoBotaoConfirmar => Selecionados.Itens.Any() ? "Confirmar" : "Pular";

        protected abstract void Confirmar();
        #endregion        
    }
}
