/*
 * Code-behind for the update-mode romaneio ficha view; its constructor only calls
 * InitializeComponent to load the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RomaneiosCarga.Views
{
    /// <summary>
    /// Interação lógica para RomaneioCargaFichaAtualizarView.xaml
    /// </summary>
    public partial class RomaneioCargaFichaAtualizarView : UserControl
    {
        public RomaneioCargaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
