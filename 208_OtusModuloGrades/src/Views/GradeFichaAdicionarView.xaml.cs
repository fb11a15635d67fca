namespace Otus.Modulo.Grades.Views
{
    /// <summary>
    /// Interaction logic for GradeFichaAdicionarView.xaml
    /// </summary>
    public partial class GradeFichaAdicionarView
    {
        /// <summary>
        /// The form content comes entirely from the shared persist form in the XAML.
        /// </summary>
        public GradeFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
