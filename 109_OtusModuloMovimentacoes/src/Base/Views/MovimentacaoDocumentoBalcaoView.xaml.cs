/*
 * Code-behind for a control derived from CustomUserControl; the constructor only builds the
 * elements declared in its XAML and adds no logic.
 */
using System.Windows.Controls;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    /// <summary>
    /// Interação lógica para MovimentacaoDocumentoBalcaoView.xaml
    /// </summary>
    public partial class MovimentacaoDocumentoBalcaoView : CustomUserControl
    {
        public MovimentacaoDocumentoBalcaoView()
        {
            InitializeComponent();
        }
    }
}
