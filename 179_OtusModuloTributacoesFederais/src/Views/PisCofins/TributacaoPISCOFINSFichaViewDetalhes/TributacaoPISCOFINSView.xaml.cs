/*
 * PIS/COFINS detail view built on a plain UserControl; it is not registered for navigation in the
 * module.
 */
namespace Otus.Modulo.TributacoesFederais.Views.PisCofins.TributacaoPISCOFINSFichaViewDetalhes
{
    using System.Windows.Controls;

    public partial class TributacaoPISCOFINSView : UserControl
    {
        public TributacaoPISCOFINSView()
        {
            InitializeComponent();
        }
    }
}
