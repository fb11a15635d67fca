/*
 * A taskbar entry: its view model, a VisualBrush image of its view, the view name and a selection
 * flag that Marcar and Desmarcar change.
 */
using System.Windows.Media;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IItemBarraTarefa
    {
        object ViewModel { get; }
        VisualBrush View { get; }
        string NomeView { get; }

        bool Selecionado { get;  }

        void Marcar();
        void Desmarcar();
    }
}
