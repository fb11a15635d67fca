/*
 * Code-behind for the add screen; the constructor loads its XAML markup.
 */
namespace Otus.Modulo.MensagensWhatsappModelo.Views
{
    public partial class MensagemWhatsappModeloFichaAdicionarView
    {
        public MensagemWhatsappModeloFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
