namespace Otus.Modulo.AlteracoesRapidas.Views
{
    /// <summary>
    /// Interaction logic for AlteracoesRapidasView.xaml
    /// </summary>
    public partial class AlteracoesRapidasView
    {
        /// <summary>
        /// Layout is defined in the paired XAML file.
        /// </summary>
        public AlteracoesRapidasView()
        {
            InitializeComponent();
        }
    }
}
