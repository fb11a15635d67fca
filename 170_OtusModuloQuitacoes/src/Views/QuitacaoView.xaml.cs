namespace Otus.Modulo.Quitacoes.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuitacaoView.xaml
    /// </summary>
    public partial class QuitacaoView : UserControl
    {
        /// <summary>
        /// Code-behind only builds the XAML tree; no logic lives here.
        /// </summary>
        public QuitacaoView()
        {
            InitializeComponent();
        }
    }
}
