/*
 * Code-behind for the ficha view, whose constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.Views {
    
    public partial class GeradorArquivoLivroCaixaDigitalProdutorRuralFichaView : UserControl {
        
        public GeradorArquivoLivroCaixaDigitalProdutorRuralFichaView() {
            InitializeComponent();
        }
    }
}
