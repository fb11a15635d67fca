/*
 * Wraps an add-on as a chosen entry with a quantity that starts at 1. Two async commands raise or
 * lower that quantity, and the lower command is enabled only while the quantity is above 1.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class ItemAdicionalSelecionadoViewModel : ItemAdicionalViewModel
    {
        #region Propriedades

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        #endregion

        #region Commands

        public ICommand AumentarQuantidadeCommand { get; protected set; }
        public ICommand DiminuirQuantidadeCommand { get; protected set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Takes only the ItemAdicional from the given view model, so the base constructor rebuilds
        /// the description, photo and printer from it.
        /// </summary>
        public ItemAdicionalSelecionadoViewModel(ItemAdicionalViewModel itemAdicionalViewModel) : base(itemAdicionalViewModel.ItemAdicional)
        {
            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            // The can-execute predicate keeps the quantity from going below 1 through the command.
            // DiminuirQuantidade itself does not check the value.
            DiminuirQuantidadeCommand = new AsyncCommand(
                DiminuirQuantidade, 
                () => Quantidade > 1);
            Quantidade = 1;
        }

        #endregion

        #region Métodos de commands        

        private async Task AumentarQuantidade()
        {
            // The setter runs inside a task started by Task.Factory.StartNew, so the change
            // notification may be raised off the calling thread.
            await Task.Factory.StartNew(() => Quantidade = Quantidade + 1);
        }

        private async Task DiminuirQuantidade()
        {
            await Task.Factory.StartNew(() => Quantidade = Quantidade - 1);
        }
        #endregion
    }
}
