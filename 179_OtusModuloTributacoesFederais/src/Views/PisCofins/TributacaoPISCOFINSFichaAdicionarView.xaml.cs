/*
 * Code-behind for the PIS/COFINS add form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views.PisCofins
{
    using System.Windows.Controls;

    public partial class TributacaoPISCOFINSFichaAdicionarView : UserControl
    {
        public TributacaoPISCOFINSFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
