/*
 * Backs a panel where extra items (adicionais) are picked for one menu item before it is
 * confirmed. A subclass calls SelecionouItemCardapio to bind that item's Adicionais and reset the
 * picks. AdicionarItemCommand and RemoverAdicionalCommand then add or remove entries in
 * Selecionados, and F2Command runs the subclass's Confirmar. The confirm button label follows
 * whether anything has been picked.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public abstract class PainelCardapioAdicionaisBase : UpdateViewBindableBase, IPainel
    {
        protected readonly Seletor<IPainel> Seletor;
        protected readonly IEventPublisher EventPublisher;

        public ItemCardapioViewModel ItemCardapioViewModel { get; protected set; }
        public ICommand<ItemAdicionalViewModel> AdicionarItemCommand { get; set; }
        public ICommand F2Command { get; set; }
        public ICommand<ItemAdicionalSelecionadoViewModel> RemoverAdicionalCommand { get; set; }

        protected PainelCardapioAdicionaisBase(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            EventPublisher = eventPublisher;
            // Both item commands are disabled for a null argument. The lambdas read Selecionados
            // only when they run, so creating it after them below works.
            AdicionarItemCommand = new DelegateCommand<ItemAdicionalViewModel>(Adicionar, item => HelperObject.IsNotNull(item));
            RemoverAdicionalCommand = new DelegateCommand<ItemAdicionalSelecionadoViewModel>(item => Selecionados.Remover(item), item => HelperObject.IsNotNull(item));
            F2Command = new DelegateCommand(Confirmar);
            Selecionados = new Lista<ItemAdicionalSelecionadoViewModel>();
        }

        protected void SelecionouItemCardapio(ItemCardapioViewModel itemCardapioViewModel)
        {
            // Picks made for a previously shown item are dropped before the new item's Adicionais
            // are bound.
            Selecionados.Limpar();
            this.ItemCardapioViewModel = itemCardapioViewModel;
            Adicionais = itemCardapioViewModel.Adicionais;
            Adicionais.PosicionarNoPrimeiro();
        }

        private void Adicionar(ItemAdicionalViewModel itemAdicionalViewModel)
        {
            Selecionados.Adicionar(new ItemAdicionalSelecionadoViewModel(itemAdicionalViewModel));
            // The label depends on Selecionados, so the view is told to re-read it after each
            // addition.
            RaisePropertyChanged(() => DescricaoBotaoConfirmar);
        }

        protected abstract void Confirmar();

        public string DescricaoBotaoConfirmar
        {
            get
            {
                // With nothing picked the button reads Pular. After one addition it reads
                // Confirmar.
                if (!Selecionados.Itens.Any())
                    return "Pular";

                return "Confirmar";
            }
        }

        public Lista<ItemAdicionalViewModel> Adicionais { get; set; }
        public Lista<ItemAdicionalSelecionadoViewModel> Selecionados { get; set; }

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
            // Reports false, unlike PainelCardapioBase, which returns true.
            return false;
        }
    }
}
