/*
 * Code-behind for the notification-option edit view; it only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.OpcoesNotificacao.Views
{
    /// <summary>
    /// Interaction logic for OpcaoNotificacaoFichaView.xaml
    /// </summary>
    public partial class OpcaoNotificacaoFichaView : UserControl
    {
        public OpcaoNotificacaoFichaView()
        {
            InitializeComponent();
        }
    }
}
