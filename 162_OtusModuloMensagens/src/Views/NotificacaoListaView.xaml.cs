/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML, which the
 * constructor loads.
 */
namespace Otus.Modulo.Mensagens.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interação lógica para NotificacaoListaView.xaml
    /// </summary>
    public partial class NotificacaoListaView : UserControl
    {
        public NotificacaoListaView()
        {
            InitializeComponent();
        }
    }
}
