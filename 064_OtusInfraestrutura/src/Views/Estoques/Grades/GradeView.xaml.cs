/*
 * Code-behind for a CustomUserControl subclass; the constructor only loads the control's
 * XAML-defined content.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views.Estoques.Grades
{
    public partial class GradeView : CustomUserControl
    {
        #region Construtor
        public GradeView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
