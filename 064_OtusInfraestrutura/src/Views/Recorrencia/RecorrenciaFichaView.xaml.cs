/*
 * Minimal WPF UserControl code-behind; constructing it only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.Recorrencia
{
    /// <summary>
    /// Interaction logic for RecorrenciaFichaView.xaml
    /// </summary>
    public partial class RecorrenciaFichaView : UserControl
    {
        public RecorrenciaFichaView()
        {
            InitializeComponent();            
        }
    }
}
