/*
 * Interaction item over a list of Recebimento entries that the user can select. OrigemDaBusca and
 * Totalizacao hold two related interaction items. SelecionarTodos sets the selection of every
 * entry at once. SpaceCommand toggles only the highlighted entry. MaxHeight is worked out from the
 * main window's height when the item is built.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaRecebimento : ItemInteracaoBase<ItemInteracaoListaRecebimento, Lista<Recebimento>>
    {
        public ItemInteracaoListaRecebimento()
        {
        }


        public ItemInteracaoListaRecebimento(string descricao, Lista<Recebimento> valor, IItemInteracao origemDaBusca, IItemInteracao totalizacao)
            : base(descricao, valor)
        {
            OrigemDaBusca = origemDaBusca;
            Totalizacao = totalizacao;
            SpaceCommand = new DelegateCommand(Selecionar);
            // Needs Application.Current.MainWindow to exist. The value is computed once. For
            // example, a window 900 high gives a MaxHeight of 402, and resizing the window later
            // does not change it.
            MaxHeight = Application.Current.MainWindow.ActualHeight - 498f;
        }

        public double MaxHeight { get; set; }
      
        public IItemInteracao OrigemDaBusca
        {
            get { return GetProperty(() => OrigemDaBusca); }
            set { SetProperty(() => OrigemDaBusca, value); }
        }

        public ItemInteracaoListaRecebimento ComOrigemDaBusca(IItemInteracao origemDaBusca)
        {
            OrigemDaBusca = origemDaBusca;
            return this;
        }

        public IItemInteracao Totalizacao
        {
            get { return GetProperty(() => Totalizacao); }
            set { SetProperty(() => Totalizacao, value); }
        }

        public ItemInteracaoListaRecebimento ComTotalizacao(IItemInteracao totalizacao)
        {
            Totalizacao = totalizacao;
            return this;
        }

        public ICommand SpaceCommand { get; set; }

        public bool SelecionarTodos
        {
            get { return GetProperty(() => SelecionarTodos); }
            // The change callback applies the new value to every entry in the list.
            set { SetProperty(() => SelecionarTodos, value, () => OnSelecionarTodos(value)); }
        }

        private void OnSelecionarTodos(bool value)
        {
            foreach (var recebimento in Valor.Itens) recebimento.Selecionar(value);
        }

        /// <summary>
        /// Flips Selecionado on the highlighted entry. If no entry is highlighted, nothing happens.
        /// </summary>
        public void Selecionar()
        {
            if (Valor.ItemSelecionado.IsNotNull())
            {
                Valor.ItemSelecionado.Selecionar(!Valor.ItemSelecionado.Selecionado);
            }
        }

        /// <summary>
        /// Limpar does nothing when Valor is null.
        /// </summary>
        public override void Limpar() => Valor?.Limpar();

        /// <summary>
        /// The new item gets a fresh SpaceCommand, and its MaxHeight is taken again from the
        /// current window height.
        /// </summary>
        public override ItemInteracaoListaRecebimento Build()
        {
            return new ItemInteracaoListaRecebimento(Descricao, Valor, OrigemDaBusca, Totalizacao);
        }
    }
}
