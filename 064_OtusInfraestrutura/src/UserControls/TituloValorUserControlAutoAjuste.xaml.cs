/*
 * Code-behind for a title and value control with two string dependency properties, Titulo and
 * Valor, which start empty. Unlike TituloValorUserControl it has no tooltip property. The
 * constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.UserControls
{
    /// <summary>
    /// Interaction logic for TituloValorUserControlAutoAjuste.xaml
    /// </summary>
    public partial class TituloValorUserControlAutoAjuste : UserControl
    {
        /// <summary>
        /// Registered with this type as owner, so reusing the name "Titulo" from the other control
        /// causes no conflict.
        /// </summary>
        public static readonly DependencyProperty TituloProperty =
            DependencyProperty.Register("Titulo", typeof(string), typeof(TituloValorUserControlAutoAjuste), new PropertyMetadata(""));

        public static readonly DependencyProperty ValorProperty =
            DependencyProperty.Register("Valor", typeof(string), typeof(TituloValorUserControlAutoAjuste), new PropertyMetadata(""));

        /// <summary>
        /// InitializeComponent loads the XAML; named elements are not available before it runs.
        /// </summary>
        public TituloValorUserControlAutoAjuste()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Wrappers only forward to GetValue and SetValue, because bindings bypass them.
        /// </summary>
        public string Titulo
        {
            get
            {
                return (string)GetValue(TituloProperty);
            }
            set
            {
                SetValue(TituloProperty, value);
            }
        }

        public string Valor
        {
            get
            {
                return (string)GetValue(ValorProperty);
            }
            set
            {
                SetValue(ValorProperty, value);
            }
        }

    }
}
