using System.Windows.Controls;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Interaction logic for Titulo.xaml
    /// </summary>
    public partial class Titulo : UserControl
    {
        /// <summary>
        /// Code-behind for an empty markup control that only loads its markup.
        /// </summary>
        public Titulo()
        {
            InitializeComponent();
        }
    }
}
