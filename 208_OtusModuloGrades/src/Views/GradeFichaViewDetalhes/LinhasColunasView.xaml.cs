namespace Otus.Modulo.Grades.Views.GradeFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for LinhasColunasView.xaml
    /// </summary>
    public partial class LinhasColunasView
    {
        /// <summary>
        /// The control holds only a single text editor declared in the XAML.
        /// </summary>
        public LinhasColunasView()
        {
            InitializeComponent();
        }
    }
}
