/*
 * View code-behind built on CustomUserControl; construction only runs the generated
 * InitializeComponent, which creates the elements declared in the matching XAML file.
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
    /// Interaction logic for PessoaDetalheView.xaml
    /// </summary>
    public partial class PessoaDetalheView : CustomUserControl
    {
        public PessoaDetalheView()
        {
            InitializeComponent();            
        }
    }
}
