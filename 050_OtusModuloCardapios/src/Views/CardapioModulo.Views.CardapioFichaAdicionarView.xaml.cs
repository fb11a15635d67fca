/*
 * Code-behind for a XAML view; its constructor builds the markup-defined content.
 */
using Otus.Modulo.Cardapios.Views;

namespace Otus.Modulo.Cardapios.Views
{
  public partial class CardapioFichaAdicionarView
  {
    public CardapioFichaAdicionarView()
    {
      InitializeComponent();
    }
  }
}
