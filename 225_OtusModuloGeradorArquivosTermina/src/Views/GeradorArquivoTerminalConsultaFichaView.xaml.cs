/*
 * Code-behind for the generator's ficha view; it only loads the view's markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta.Views
{
    public partial class GeradorArquivoTerminalConsultaFichaView : UserControl
    {
        public GeradorArquivoTerminalConsultaFichaView()
        {
            InitializeComponent();
        }
    }
}
