/*
 * Code-behind for the add-incidência view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.EncargosSocial.Views
{
    public partial class IncidenciaEncargoSocialFichaAdicionarView : UserControl
    {
        #region Public Constructors

        public IncidenciaEncargoSocialFichaAdicionarView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
