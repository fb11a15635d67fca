using System.Windows.Controls;

namespace LordeTia.Modulos.Iniciais.Views
{
    /// <summary>
    /// Interaction logic for IniciaisView.xaml
    /// </summary>
    public partial class IniciaisView : UserControl
    {
        /// <summary>
        /// The view has no code-behind logic; its content is supplied by the bound view model.
        /// </summary>
        public IniciaisView()
        {
            InitializeComponent();
        }
    }
}
