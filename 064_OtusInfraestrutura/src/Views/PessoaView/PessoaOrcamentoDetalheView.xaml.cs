/*
 * Code-behind for a CustomUserControl-based view with no logic of its own: constructing it just
 * loads the XAML-declared elements through InitializeComponent.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using NorteNo.Infraestrutura.UserControl;
using Otus.Domain.Helpers;
using Otus.Global;
using Otus.Infraestrutura.CustomExceptions;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views.PessoaView
{
    /// <summary>
    /// Interaction logic for PessoaOrcamentoDetalheView.xaml
    /// </summary>
    public partial class PessoaOrcamentoDetalheView : CustomUserControl
    {
        public PessoaOrcamentoDetalheView()
        {
            InitializeComponent();            
        }
    }
}
