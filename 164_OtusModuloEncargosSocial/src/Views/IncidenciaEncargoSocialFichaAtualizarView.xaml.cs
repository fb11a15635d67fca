/*
 * Code-behind for the update-incidência view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.EncargosSocial.Views
{
    public partial class IncidenciaEncargoSocialFichaAtualizarView : UserControl
    {
        #region Public Constructors

        public IncidenciaEncargoSocialFichaAtualizarView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
