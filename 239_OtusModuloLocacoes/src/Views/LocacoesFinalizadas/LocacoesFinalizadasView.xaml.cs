/*
 * Code-behind that only builds the XAML-defined user interface for the finished-rentals view.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Locacoes.Views.LocacoesFinalizadas
{
    /// <summary>
    /// Lógica interna para LocacoesFinalizadasView.xaml
    /// </summary>
    public partial class LocacoesFinalizadasView : UserControl
    {

        public LocacoesFinalizadasView()
        {
            InitializeComponent();
        }

    }
}
