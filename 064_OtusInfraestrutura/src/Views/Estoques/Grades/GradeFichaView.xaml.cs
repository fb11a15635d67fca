/*
 * Plain WPF UserControl whose constructor only loads its XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.Estoques.Grades
{
    public partial class GradeFichaView : UserControl
    {
        #region Construtor
        public GradeFichaView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
