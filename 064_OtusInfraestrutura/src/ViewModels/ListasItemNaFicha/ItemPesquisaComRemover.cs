/*
 * Adds to the row wrapper a remove command that passes its command parameter to the action the
 * derived constructor supplies.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.ListasItemNaFicha
{
    public abstract class ItemPesquisaComRemover<T> : ItemPesquisa<T>
    {
        protected ItemPesquisaComRemover(T item, Action<object> removerCommand) : base(item)
        {
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
