/*
 * Code-behind for HospedagensFinalizadasView; the constructor only calls InitializeComponent to
 * load the XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Hospedagens.Views.HospedagensFinalizadas
{
    /// <summary>
    /// Interaction logic for HospedagensFinalizadasView.xaml
    /// </summary>
    public partial class HospedagensFinalizadasView : UserControl
    {
        public HospedagensFinalizadasView()
        {
            InitializeComponent();
        }
    }
}
