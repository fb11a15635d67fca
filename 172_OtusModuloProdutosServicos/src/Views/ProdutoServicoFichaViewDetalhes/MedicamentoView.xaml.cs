/*
 * Code-behind for a view derived from the shared CustomUserControl base. It only loads its markup
 * and adds no behaviour.
 */
using DevExpress.Xpf.Editors;
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;


namespace Otus.Modulo.ProdutosServicos.Views.ProdutoServicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for MedicamentoView.xaml
    /// </summary>
    public partial class MedicamentoView : CustomUserControl
    {
        public MedicamentoView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }

    }
}
