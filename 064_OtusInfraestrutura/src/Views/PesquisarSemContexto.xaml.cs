/*
 * WPF UserControl exposing a bindable string dependency property, ValorCommandParameter, which the
 * constructor sets to "1" after loading its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisarSemContexto : UserControl
    {
        public PesquisarSemContexto()
        {
            InitializeComponent();

            // Set after InitializeComponent, so this local value replaces the registered
            // empty-string default on every new instance.
            this.ValorCommandParameter = "1";
        }

        public static readonly DependencyProperty ValorCommandParameterProperty = DependencyProperty.Register("ValorCommandParameter", typeof(string), typeof(PesquisarSemContexto), new PropertyMetadata(""));
        public string ValorCommandParameter
        {
            get { return (string)GetValue(ValorCommandParameterProperty); }
            set { SetValue(ValorCommandParameterProperty, value); }
        }
    }
}
