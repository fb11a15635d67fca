namespace Otus.Modulo.MaosObra.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MaoObraFichaView.xaml
    /// </summary>
    public partial class MaoObraFichaView : UserControl
    {
        /// <summary>
        /// Hosts the shared persisting form control declared in XAML.
        /// </summary>
        public MaoObraFichaView()
        {
            InitializeComponent();
        }
    }
}
