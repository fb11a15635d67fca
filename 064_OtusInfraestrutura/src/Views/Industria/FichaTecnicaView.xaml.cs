/*
 * Code-behind for a CustomUserControl subclass; its constructor only calls InitializeComponent to
 * load XAML content.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views.Industria
{
    public partial class FichaTecnicaView : CustomUserControl
    {
        #region Construtor

        public FichaTecnicaView()
        {
            InitializeComponent();
        }
        
        #endregion
    }
}
