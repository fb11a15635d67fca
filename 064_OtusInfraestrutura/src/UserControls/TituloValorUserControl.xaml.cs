/*
 * Code-behind for a control that shows a title with a value and a tooltip for the value. It holds
 * three string dependency properties that its XAML can bind to, and each one starts empty. The
 * constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.UserControls
{
    /// <summary>
    /// Interaction logic for TituloValorUserControl.xaml
    /// </summary>
    public partial class TituloValorUserControl : UserControl
    {
        /// <summary>
        /// Registered with this control as owner, so the same name on other controls does not
        /// clash.
        /// </summary>
        public static readonly DependencyProperty TituloProperty =
            DependencyProperty.Register("Titulo", typeof (string), typeof (TituloValorUserControl), new PropertyMetadata(""));

        public static readonly DependencyProperty ValorProperty =
            DependencyProperty.Register("Valor", typeof(string), typeof(TituloValorUserControl), new PropertyMetadata(""));

        /// <summary>
        /// Holds the tooltip text for the value as a separate property, so it can differ from the
        /// displayed value.
        /// </summary>
        public static readonly DependencyProperty ToolTipValorProperty =
            DependencyProperty.Register("ToolTipValor", typeof(string), typeof(TituloValorUserControl), new PropertyMetadata(""));

        /// <summary>
        /// InitializeComponent loads the XAML; named elements are not available before it runs.
        /// </summary>
        public TituloValorUserControl()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Setters only forward to SetValue, since bindings bypass these wrappers.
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

        public string ToolTipValor
        {
            get
            {
                return (string)GetValue(ToolTipValorProperty);
            }
            set
            {
                SetValue(ToolTipValorProperty, value);
            }
        }
    }
}
