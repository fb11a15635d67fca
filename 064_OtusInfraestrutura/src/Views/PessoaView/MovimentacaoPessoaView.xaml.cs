/*
 * Code-behind for a view deriving from CustomUserControl rather than plain UserControl; the
 * constructor does nothing beyond loading the content declared in its XAML.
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
    /// Interaction logic for MovimentacaoPessoaView.xaml
    /// </summary>
    public partial class MovimentacaoPessoaView : CustomUserControl
    {
        public MovimentacaoPessoaView()
        {
            InitializeComponent();            
        }        
    }
}
