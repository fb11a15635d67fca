namespace Otus.Modulo.AlteracoesRapidas.Views
{
    /// <summary>
    /// Interaction logic for AlteracaoRapidaFichaView.xaml
    /// </summary>
    public partial class AlteracaoRapidaFichaView
    {
        /// <summary>
        /// Layout and bindings are defined in the paired XAML file.
        /// </summary>
        public AlteracaoRapidaFichaView()
        {
            InitializeComponent();
        }
    }
}
