/*
 * Code-behind for the PIS/COFINS update form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views.PisCofins
{
    using System.Windows.Controls;

    public partial class TributacaoPISCOFINSFichaAtualizarView : UserControl
    {
        public TributacaoPISCOFINSFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
