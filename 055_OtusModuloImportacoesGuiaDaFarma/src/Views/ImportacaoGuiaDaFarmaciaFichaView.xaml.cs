/*
 * Code-behind for the view the module registers for navigation. It only loads its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.Views
{
    /// <summary>
    /// Interaction logic for ImportacaoGuiaDaFarmaciaFichaView.xaml
    /// </summary>
    public partial class ImportacaoGuiaDaFarmaciaFichaView : UserControl
    {
        public ImportacaoGuiaDaFarmaciaFichaView()
        {
            InitializeComponent();
        }
    }
}
