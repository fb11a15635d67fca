/*
 * Code-behind for the link edit screen that only loads its XAML layout through
 * InitializeComponent.
 */
#region Using

using System.Windows.Controls;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.Views
{
    public partial class RelacaoVendedorClienteFichaAtualizarView : UserControl
    {
        public RelacaoVendedorClienteFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
