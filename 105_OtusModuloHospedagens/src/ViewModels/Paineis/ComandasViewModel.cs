/*
 * Bindable numbered entry whose RemoverCommand forwards its command parameter to the delegate
 * given to the constructor. The entry itself holds only Numero, which notifies bindings when it
 * changes.
 */
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class ComandasViewModel : BindableBase
    {     
        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public ComandasViewModel(int numero, System.Action<object> removerRedeSelecionada)
        {
            Numero = numero;
            RemoverCommand = new DelegateCommand<object>(removerRedeSelecionada);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
