/*
 * Code-behind for the import declaration form view. Its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    /// <summary>
    /// Interação lógica para DeclaracaoImportacaoFichaView.xaml
    /// </summary>
    public partial class DeclaracaoImportacaoFichaView : UserControl   
    {
        public DeclaracaoImportacaoFichaView()
        {
            InitializeComponent();
        }
    }
}
