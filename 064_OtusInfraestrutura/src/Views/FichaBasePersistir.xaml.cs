using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for FichaBasePersistir.xaml
    /// </summary>
    public partial class FichaBasePersistir : UserControl
    {
        public FichaBasePersistir()
        {
            this.InitializeComponent();
        }
    }
}
