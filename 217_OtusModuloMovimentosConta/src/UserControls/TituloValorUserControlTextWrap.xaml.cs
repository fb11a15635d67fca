/*
 * Code-behind for a WPF user control that exposes two string dependency properties, a title and a
 * value, for its XAML and for callers to bind to; both start as empty strings rather than null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.MovimentosConta.UserControls
{
    /// <summary>
    /// Interaction logic for TituloValorUserControlTextWrap.xaml
    /// </summary>
    public partial class TituloValorUserControlTextWrap : UserControl
    {
        #region Construtores

        public TituloValorUserControlTextWrap()
        {
            InitializeComponent();
        }

        #endregion

        #region Propriedades de Dependência

        public string Titulo
        {
            get { return (string)GetValue(TituloProperty); }
            set { SetValue(TituloProperty, value); }
        }

        public string Valor
        {
            get { return (string)GetValue(ValorProperty); }
            set { SetValue(ValorProperty, value); }
        }

        /// <summary>
        /// Registered with an empty-string default, so reading Titulo before any assignment or
        /// binding gives an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty TituloProperty =
            DependencyProperty.Register("Titulo", typeof(string), typeof(TituloValorUserControlTextWrap), new PropertyMetadata(""));

        public static readonly DependencyProperty ValorProperty =
            DependencyProperty.Register("Valor", typeof(string), typeof(TituloValorUserControlTextWrap), new PropertyMetadata(""));

        #endregion
    }
}
