namespace Otus.Modulo.TributacoesEstaduais.Views
{
    /// <summary>
    /// Interação lógica para PercentualFichaView.xaml
    /// </summary>
    public partial class PercentualFichaView
    {
        /// <summary>
        /// Visual content is supplied entirely by the shared FichaBaseCallBackView declared in the
        /// XAML.
        /// </summary>
        public PercentualFichaView()
        {
            InitializeComponent();
        }
    }
}
