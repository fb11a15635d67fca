/*
 * Code-behind for ImagemView that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.Imagens
{
    public partial class ImagemView : UserControl
    {
        public ImagemView()
        {
            InitializeComponent();
        }
    }
}
