using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Sngpcs.Views
{
    /// <summary>
    /// Interaction logic for SngpcsView.xaml
    /// </summary>
    public partial class SngpcsView
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view has no markup of its own.
        /// </summary>
        public SngpcsView()
        {
            InitializeComponent();
        }
    }
}
