/*
 * WPF UserControl code-behind whose constructor just calls InitializeComponent to build the
 * elements declared in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Domain.Helpers;

namespace Otus.Infraestrutura.Views.Recorrencia
{
    /// <summary>
    /// Interaction logic for RecorrenciaView.xaml
    /// </summary>
    public partial class RecorrenciaView : UserControl
    {
        public RecorrenciaView()
        {
            InitializeComponent();            
        }        
    }
}
