/*
 * Code-behind for the view; it only loads its XAML markup.
 */
namespace Otus.Modulo.LivrosMovimentacaoCombustivel.Views
{
    public partial class VolumeInicialFichaView
    {
        public VolumeInicialFichaView()
        {
            InitializeComponent();
        }
    }
}
