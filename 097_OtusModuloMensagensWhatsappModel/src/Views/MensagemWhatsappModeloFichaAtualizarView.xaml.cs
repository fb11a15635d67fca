/*
 * Code-behind for the edit screen; the constructor loads its XAML markup.
 */
namespace Otus.Modulo.MensagensWhatsappModelo.Views
{
    public partial class MensagemWhatsappModeloFichaAtualizarView
    {
        public MensagemWhatsappModeloFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
