/*
 * Code-behind for the ficha view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ImportacoesAbcFarma.Views
{
    public partial class ImportacaoAbcFarmaFichaView : UserControl
    {
        public ImportacaoAbcFarmaFichaView()
        {
            InitializeComponent();
        }
    }
}
