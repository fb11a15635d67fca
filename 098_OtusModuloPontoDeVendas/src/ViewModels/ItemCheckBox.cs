/*
 * A bindable selectable item with a description, used as a base for checkbox-style list entries.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemCheckBox : BindableBase
    {
        public bool Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public string Descricao { get; set; }

        public void Selecionar()
        {
            // Toggles rather than sets. Calling it twice returns the item to unselected.
            Selecionado = !Selecionado;
        }

        public void Deselecionar()
        {
            // Always forces the unselected state, whatever the current value.
            Selecionado = false;
        }
    }
}
