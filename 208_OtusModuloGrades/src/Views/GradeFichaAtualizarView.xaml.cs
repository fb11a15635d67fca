namespace Otus.Modulo.Grades.Views
{
    /// <summary>
    /// Interaction logic for GradeFichaAtualizarView.xaml
    /// </summary>
    public partial class GradeFichaAtualizarView
    {
        /// <summary>
        /// The form content comes entirely from the shared persist form in the XAML.
        /// </summary>
        public GradeFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
