/*
 * Plain WPF UserControl whose constructor does nothing but load its XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.Estoques.Lotes
{
    public partial class LoteFichaView : UserControl
    {
        #region Construtor

        public LoteFichaView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
