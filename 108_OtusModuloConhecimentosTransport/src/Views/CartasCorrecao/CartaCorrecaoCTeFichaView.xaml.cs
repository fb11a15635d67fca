/*
 * Code-behind for CartaCorrecaoCTeFichaView; its constructor only runs InitializeComponent to
 * build the control tree declared in XAML.
 */
namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views.CartasCorrecao
{
    /// <summary>
    /// Interaction logic for CartaCorrecaoCTeFichaView.xaml
    /// </summary>
    public partial class CartaCorrecaoCTeFichaView
    {
        public CartaCorrecaoCTeFichaView()
        {
            InitializeComponent();
        }
    }
}
