/*
 * Code-behind for an advanced search view. Its constructor only loads the XAML layout, with no
 * further logic in this class.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para PesquisaAvancadaMovimentacaoView.xaml.
    /// </summary>
    public partial class PesquisaAvancadaMovimentacaoView : UserControl
    {
        #region Construtores
        public PesquisaAvancadaMovimentacaoView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
