/*
 * Code-behind for the add-mode romaneio ficha view; it only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RomaneiosCarga.Views
{
    /// <summary>
    /// Interação lógica para RomaneioCargaFichaAdicionarView.xaml
    /// </summary>
    public partial class RomaneioCargaFichaAdicionarView : UserControl
    {
        public RomaneioCargaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
