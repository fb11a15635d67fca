using Otus.Modulo.Cardapios.Views;

namespace Otus.Modulo.Cardapios.Views
{
  /// <summary>
  /// Interaction logic for CardapioFichaAtualizarView.xaml
  /// </summary>
  public partial class CardapioFichaAtualizarView
  {
    /// <summary>
    /// Same layout as the add form: the shared FichaBasePersistir declared in the XAML.
    /// </summary>
    public CardapioFichaAtualizarView()
    {
      InitializeComponent();
    }
  }
}
