namespace Otus.Modulo.GerenciadorBoletos.Views
{
    /// <summary>
    /// Interação lógica para ResumoView.xaml
    /// </summary>
    public partial class ResumoView
    {
        /// <summary>
        /// Only the generated component setup; the summary list is filled through its bindings.
        /// </summary>
        public ResumoView()
        {
            InitializeComponent();
        }
    }
}
